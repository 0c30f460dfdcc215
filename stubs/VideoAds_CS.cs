// Stand-in for the rewarded video ads (no ad service here): a video is always ready, plays when
// asked and ends on the next frame, watched to the end unless the user is set to skip it.
using UnityEngine;

public class VideoAds_CS : MonoBehaviour {
	public GuiController_CS guiController;

	private string playing;
	private int startFrame;
	private bool skips;

	void Update () {
		if (playing != null && EngineHost.frameCount > startFrame) {
			string ended = playing;
			playing = null;
			Debug.Log("Video: " + (skips ? "skipped" : "watched to the end"));
			if (ended == "Upgrade") {
				guiController.VideoEnd(!skips);
			} else if (ended == "MoreTime") {
				guiController.VideoMoreTimeEnd(!skips);
			} else {
				guiController.VideoRemoveAdsEnd(!skips);
			}
		}
	}

	public bool AdsIsReady() {
		return true;
	}

	/// <summary>What the user will do with the next videos: skip them (true) or watch them.</summary>
	public void UserSkips(bool skipsRec) {
		skips = skipsRec;
	}

	public void ShowAds() {
		Play("Upgrade");
	}

	public void ShowAdsMoreTime() {
		Play("MoreTime");
	}

	public void ShowAdsRemoveAds() {
		Play("RemoveAds");
	}

	private void Play(string videoRec) {
		Debug.Log("Video: " + videoRec);
		playing = videoRec;
		startFrame = EngineHost.frameCount;
	}
}
