/*
 * When clicked, sets the banner margins to 0.3 and 0.3 through the AdmobVNTIS component found at
 * start.
 */
using UnityEngine;

public class clickToShowMargin : MonoBehaviour{
    AdmobVNTIS objectToCall;
	
	void Start () {
	    objectToCall = (AdmobVNTIS)GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");	
	}

	void OnMouseDown () {
		objectToCall.setMargins(0.3f,0.3f);
	}
}
