/*
 * When clicked, shows the ad banner and writes 30% of the screen width and height into this
 * object's guiText.
 */
using UnityEngine;

public class clickToShowBanner : MonoBehaviour{
    AdmobVNTIS objectToCall;
	
	void Start () {
	    objectToCall = (AdmobVNTIS)GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");	
	}

	void OnMouseDown () {
		objectToCall.showBanner();
        guiText.text = (0.3 * Screen.width) + " " + (0.3 * Screen.height);
	}
}
