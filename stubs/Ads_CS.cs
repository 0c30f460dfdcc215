// Stand-in for the ad network behind Ads_CS (no ad service here): one instance for the whole run,
// a banner that can be hidden, and an interstitial that loads at once, opens on the frame after it
// is shown (unless the ads are hidden) and is closed by the user on the frame after that.
using UnityEngine;

public class Ads_CS {
	static Ads_CS instance;
	public static bool IsInterstisialsAdReady;

	bool adsActive = true;
	GuiController_CS listener;

	public static Ads_CS Instance {
		get {
			if (instance == null) {
				instance = new Ads_CS();
			}
			return instance;
		}
	}

	public void HideAds() {
		adsActive = false;
	}

	public void DeHideAds() {
		adsActive = true;
	}

	public bool IsAdsActive() {
		return adsActive;
	}

	public void InitialSet(GuiController_CS guiRec) {
		listener = guiRec;
		ReloadInterstitial();
	}

	public void ReloadInterstitial() {
		if (listener != null) {
			listener.OnInterstisialsLoaded();
		}
	}

	public void ShowInterstitial() {
		if (listener == null || !adsActive) {
			return;
		}
		// As on the phone, the ad reports that it opened on a later frame, and the user closes
		// it on the frame after.
		EngineHost.NextFrame(() => {
			if (listener == null) {
				return;
			}
			Debug.Log("Ads: interstitial open");
			listener.OnInterstisialsOpen();
			EngineHost.NextFrame(() => {
				Debug.Log("Ads: interstitial closed");
				if (listener != null) {
					listener.OnInterstisialsClosed();
				}
			});
		});
	}

	public void RemoveListeners(GuiController_CS guiRec) {
		if (listener == guiRec) {
			listener = null;
		}
	}
}
