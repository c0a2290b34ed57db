using UnityEngine;
using UnityEngine.UI;

public class pointsANIM : MonoBehaviour
{
    public Vector3 originalScale;
    public int pointValue;
    public Text pointText;

    void Awake()
    {
        pointText = gameObject.GetComponent<Text>();

        originalScale = gameObject.transform.localScale;
        //sets the parent to the canvas
        gameObject.transform.SetParent(GameObject.Find("Canvas").gameObject.transform);

    }

    void Start()
    {

    }

    void OnEnable()
    {
        // The text must hold a whole number on enable, or int.Parse throws; a value of 0 keeps the
        // previous colour.
        pointValue = int.Parse(pointText.text);

        if (pointValue > 0)// if greater then 0
        {
            pointText.color = new Color(255, 255, 255);  //set points gameobject to white
        }
        if (pointValue < 0) //if less than 0
        {
            pointText.color = new Color(255, 0, 0);     //set points gameobject to red
        }
        // Checked after the white case so 500 and above end up purple.
        if (pointValue >= 500)  //if greater than or equal to 500
        {
            pointText.color = new Color (255, 0, 255);  //seto points gameobject to purple
        }

        // The pending hide is cancelled in OnDisable, so it cannot hide a reused object early.
        Invoke("Destroy", 0.75f);

    }

    void OnDisable()
    {
        gameObject.transform.localScale = originalScale;     //rest the object to its original scale
        CancelInvoke();                                     //cancel any pending invokes
    }

    void Destroy()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        //used these values to create the effect, it might be unnecessary but they work as is
        float yNewPos = transform.position.y - .25f;
        // Grows 0.007 per frame, about 0.3 over the 45 frames of 0.75s at 60 fps.
        float xNewScale = transform.localScale.x + .007f;
        float yNewScale = transform.localScale.y + .007f;
        float zNewScale = transform.localScale.z + .007f;
        transform.position = new Vector3(transform.position.x, yNewPos, transform.position.z); //set a new position
        transform.localScale = new Vector3(xNewScale, yNewScale, zNewScale); //set a new scale
    }

}
