// Stand-in for the ads and analytics plug-ins' manager on the persistent PersistantManager object:
// each request is logged; no ad shows and nothing is granted.
using UnityEngine;

public class PersistantManager : MonoBehaviour
{
	void GALogScreen(string screenName)
	{
		Debug.Log("Analytics: screen " + screenName);
	}

	void InitPlugins()
	{
		Debug.Log("Plug-ins: started");
	}

	void ShowAdColonyVd(int zone)
	{
		Debug.Log("Ads: ShowAdColonyVd(" + zone + ")");
	}

	void ShowAdmobInterstitialAd(bool show)
	{
		Debug.Log("Ads: ShowAdmobInterstitialAd(" + show + ")");
	}
}
