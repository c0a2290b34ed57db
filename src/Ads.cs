using UnityEngine;
using GoogleMobileAds.Api;
public class Ads : MonoBehaviour
{
    public BannerView bannerView;
    public string adUnitId = "ca-app-pub-0000000000000000/0000000000";

  
	public void Awake()
	{
	    

		// Keep a single ad holder alive across scene loads :
		DontDestroyOnLoad(this);
		// The count includes this one, so a later copy destroys itself and the first holder keeps
		// the banner.
		if (FindObjectsOfType(GetType()).Length > 1)
	  {
      Debug.Log(GetType());
			Destroy(gameObject);
	  }
		
      
	}

	void Start(){
		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
		AdRequest request = new AdRequest.Builder().Build();

		bannerView.LoadAd(request);
		bannerView.Show();


	}
    /// <summary>
    /// Level is the build index: 0 shows the banner, 1 and 2 hide it.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        // A later copy is destroyed only at the end of the frame and never made a banner.
        if (bannerView == null)
            return;

        if (level == 0)
        {
           bannerView.Show();
        }
			if (level == 1)
        {
					Debug.Log("Hide BANNER");
				bannerView.Hide();
        }
		if (level == 2)
        {
					Debug.Log("Hide BANNER");
				bannerView.Hide();
        }
			
    }
}
