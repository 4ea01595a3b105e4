// Stand-in for the Etcetera Android plug-in: each call logs what the device would show.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showAlert(string title, string message, string positiveButton)
	{
		Debug.Log("Alert: " + title + " " + message + " [" + positiveButton + "]");
	}

	public static void enableImmersiveMode(bool shouldEnable)
	{
		Debug.Log("Immersive mode: " + shouldEnable);
	}

	public static void askForReviewSetButtonTitles(string remindMeLaterTitle, string dontAskAgainTitle, string rateItTitle)
	{
		Debug.Log("Review buttons: " + remindMeLaterTitle + " / " + dontAskAgainTitle + " / " + rateItTitle);
	}

	public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
	{
		Debug.Log("Review prompt: " + title + " " + message);
	}
}

public static class EtceteraAndroidManager
{
	/// <summary>Never raised here: no market opens.</summary>
	public static event Action askForReviewWillOpenMarketEvent;
}
