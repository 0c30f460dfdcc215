/*
 * Counts app launches in the saved "AskForReview" preference and, from the fifth counted launch
 * on, shows a rate-us dialog. The dialog's answer rewrites that counter. A negative value stops
 * both the counting and the prompt.
 */
using UnityEngine;

public class Review_CS : MonoBehaviour {

	private int askForReview;

	/// <summary>
	/// Launch count at which the dialog starts appearing.
	/// </summary>
	private int startForReview = 5;

	private string rateTitle = "Like this game?";
	private string rateText = "If you enjoy Galaxy Wars, please take a moment to rate it. Thanks for your support!";

	private string googlestoreLink = "market://details?id=it.norbero.galaxywars";

	// Use this for initialization
	void Start () {

		CheckReview();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void CheckReview()
	{
		askForReview = PlayerPrefs.GetInt("AskForReview");
		// A missing key reads as 0 and starts the count. Negative values mark a final answer, so
		// they are never incremented and never prompt again.
		if(askForReview>=0)
		{
			askForReview = askForReview + 1;
			PlayerPrefs.SetInt("AskForReview",askForReview);
			PlayerPrefs.Save();
			// Example: the fourth launch stores 4 and shows nothing; the fifth stores 5 and opens
			// the dialog, as does every later launch until an answer is saved.
			if(askForReview>=startForReview)
			{
				AndroidRateUsPopUp rate = AndroidRateUsPopUp.Create(rateTitle,rateText, googlestoreLink);
				rate.OnComplete += OnRatePopUpCloseAndroid;
			}
		}
	}
	
	private void OnRatePopUpCloseIOS(IOSDialogResult result) 
	{
		switch(result) {
		case IOSDialogResult.RATED:
			askForReview = -2;
			PlayerPrefs.SetInt("AskForReview",askForReview);
			PlayerPrefs.Save();
			break;
		case IOSDialogResult.REMIND:
			askForReview = 0;
			PlayerPrefs.SetInt("AskForReview",askForReview);
			PlayerPrefs.Save();
			break;
		case IOSDialogResult.DECLINED:
			askForReview = -1;
			PlayerPrefs.SetInt("AskForReview",askForReview);
			PlayerPrefs.Save();
			break;
		}
	}

	/// <summary>
	/// REMIND resets the counter to 0, so the dialog returns five launches later. RATED and
	/// DECLINED store distinct negatives, which CheckReview skips from then on.
	/// </summary>
	private void OnRatePopUpCloseAndroid(AndroidDialogResult result) 
	{
		switch(result) {
		case AndroidDialogResult.RATED:
			askForReview = -2;
			PlayerPrefs.SetInt("AskForReview",askForReview);
			PlayerPrefs.Save();
			break;
		case AndroidDialogResult.REMIND:
			askForReview = 0;
			PlayerPrefs.SetInt("AskForReview",askForReview);
			PlayerPrefs.Save();
			break;
		case AndroidDialogResult.DECLINED:
			askForReview = -1;
			PlayerPrefs.SetInt("AskForReview",askForReview);
			PlayerPrefs.Save();
			break;
		}
	}
}
