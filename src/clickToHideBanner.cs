/*
 * Hides the ad banner when this object is clicked, using the AdmobVNTIS component looked up by
 * object name at start.
 */
using UnityEngine;


public class clickToHideBanner : MonoBehaviour{
    AdmobVNTIS objectToCall;
	
	void Start () {
	    objectToCall = (AdmobVNTIS)GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");	
	}

	void OnMouseDown () {
		objectToCall.hideBanner();
	}
}
