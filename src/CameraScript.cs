/*
 * Fits the main camera to the screen's width-to-height ratio once at start by setting its
 * orthographic size and, for some ratios, its position; ratios with empty branches keep the
 * camera's scene settings.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
	public Camera myCamera;
	public float screenAspect;

    private void Awake()
    {
       myCamera = Camera.main.GetComponent<Camera>();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Rounds to two decimals so the exact comparisons below can match the listed ratios; 1920
        // by 1080 gives 1.7777, times 100 is 177.78, rounded to 178, so 1.78.
        screenAspect = Mathf.Round((float)Screen.width / Screen.height * 100f) / 100f;
		Debug.Log("Screen Aspect Ratio = " + screenAspect);
        //1 : 1
		if (screenAspect == 1f)
		{
			myCamera.orthographicSize = 6.75f;
			Camera.main.transform.position = new Vector3(0.25f,1.58f,-10f);
		}
        //1.25 : 1
		if (screenAspect == 1.25f)
		{
			myCamera.orthographicSize = 5.35f;
            Camera.main.transform.position = new Vector3(0.25f,0.35f,-10f);
		}
        //1.33 : 1
		if (screenAspect == 1.33f)
		{
			myCamera.orthographicSize = 5f;
		}
        //1.5 : 1
		if (screenAspect == 1.5f)
		{
		}
		//1.56 : 1
		if (screenAspect == 1.56f)
		{

		}
		//1.6 : 1
		if (screenAspect == 1.6f)
		{
			
		}
		//1.67 : 1
		if (screenAspect == 1.67f)
		{
			
		}
		//1.71 : 1
		if (screenAspect == 1.71f)
		{
			
		}
		//1.77 : 1
		if (screenAspect == 1.77f)
		{
			
		}
		//1.78 : 1
		if (screenAspect == 1.78f)
		{
		}

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
