using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		if(PlayerPrefs.GetInt("CR_IsFirstTime") < 1)
		{
			PlayerPrefs.DeleteAll();		
			ScoreManager.ClearAll();
			
			GameConstants.currBG = 1;
			GameConstants.currChar = 1;
			
			PlayerPrefs.SetInt("CR_IsFirstTime",1);
			PlayerPrefs.Save();
		}
		
		#if UNITY_ANDROID
		EtceteraAndroid.enableImmersiveMode(true);

		#endif
		
		PlayerPrefs.SetInt("CR_Item_21",1); /// MAKE FREE
		PlayerPrefs.SetInt("CR_Item_31",1); /// MAKE FREE

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		StartCoroutine(LoadIntroScreen());
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	private IEnumerator LoadIntroScreen()
	{
		yield return new WaitForSeconds(1.0f);

		GameObject.Find("PersistantManager").SendMessage("InitPlugins");
		
		yield return new WaitForSeconds(5.0f);

#if UNITY_STANDALONE
		GameConstants.IsGPSAuthenticated = true;
#endif
        Social.localUser.Authenticate((bool success) => {
			if (success) {
                GameConstants.IsGPSAuthenticated = true;
			}
			else{
                GameConstants.IsGPSAuthenticated = false;
			}
		});

		yield return new WaitForSeconds(2.0f);
		Application.LoadLevel("02_IntroScreen");
	}
}
