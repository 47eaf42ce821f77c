/*
 * When clicked, shows the interstitial ad at once through the AdmobVNTIS_Interstitial component
 * found by object name at start.
 */
using UnityEngine;


public class clicktoloadinterstitial : MonoBehaviour{
    AdmobVNTIS_Interstitial objectToCall;
	
	void Start () {
	    objectToCall = (AdmobVNTIS_Interstitial)GameObject.Find("AdmobVNTISInterstitialObject").GetComponent("AdmobVNTIS_Interstitial");	
	}

	void OnMouseDown () {
        objectToCall.showInterstitialImmediately();
	}
}
