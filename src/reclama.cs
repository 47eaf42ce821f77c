/*
 * Stays alive across scene loads and shows one interstitial ad each time the menu_up scene is
 * entered; bol blocks repeats until another scene has loaded.
 */
using UnityEngine;

public class reclama : MonoBehaviour {
	AdmobVNTIS_Interstitial reklama;
	bool bol;

	void Start () {
		reklama = (AdmobVNTIS_Interstitial)GameObject.Find("AdmobVNTISInterstitialObject").GetComponent("AdmobVNTIS_Interstitial");

		DontDestroyOnLoad (this);
	}

	void Update () {
		if (Application.loadedLevelName == "menu_up" && bol == false) {
			bol = true;
			reklama.showInterstitial();
		}
		
		if (Application.loadedLevelName != "menu_up")
		{
			bol= false;
		}
	}
}
