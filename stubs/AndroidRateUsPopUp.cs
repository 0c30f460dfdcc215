// Stand-in for the phone's native rate dialog: Create prints the dialog and keeps it open until
// the host answers it, then OnComplete gets the answer.
using System;
using UnityEngine;

public enum AndroidDialogResult {
	RATED,
	REMIND,
	DECLINED
}

public enum IOSDialogResult {
	RATED,
	REMIND,
	DECLINED
}

public class AndroidRateUsPopUp {
	static AndroidRateUsPopUp openPopUp;

	public event Action<AndroidDialogResult> OnComplete = delegate { };

	public static AndroidRateUsPopUp Create(string title, string message, string url) {
		Debug.Log("Dialog: " + title + " | " + message + " [rated / remind / declined]");
		openPopUp = new AndroidRateUsPopUp();
		return openPopUp;
	}

	/// <summary>Host API: the user's answer to the open dialog; false when none is open.</summary>
	public static bool Answer(AndroidDialogResult result) {
		AndroidRateUsPopUp popUp = openPopUp;
		openPopUp = null;
		if (popUp == null) {
			return false;
		}
		popUp.OnComplete(result);
		return true;
	}
}
