// Stand-in for the Google Mobile Ads plug-in, which can't be had here. It sends no request anywhere:
// a banner keeps its unit, size and position, and LoadAd, Show and Hide change and print its state.
using UnityEngine;

namespace GoogleMobileAds.Api {

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Top }

	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class BannerView {
		public string adUnitId;
		public AdSize size;
		public AdPosition position;
		public bool loaded, shown;

		public BannerView(string adUnitId, AdSize adSize, AdPosition adPosition) {
			this.adUnitId = adUnitId;
			size = adSize;
			position = adPosition;
		}

		public void LoadAd(AdRequest request) {
			loaded = true;
			Debug.Log("Banner " + adUnitId + " loaded");
		}

		public void Show() {
			shown = true;
			Debug.Log("Banner shown");
		}

		public void Hide() {
			shown = false;
			Debug.Log("Banner hidden");
		}
	}
}
