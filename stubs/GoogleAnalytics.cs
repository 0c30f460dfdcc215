// Stand-in for the analytics plug-in: there is no analytics service here, so each screen is printed.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour {
	public void LogScreen(string title) {
		Debug.Log("Analytics: " + title);
	}
}
