/*
 * When clicked, sets the banner margins to 0.1 and 0, then aligns the banner to its parent's
 * bottom.
 */
using UnityEngine;

public class clickToShowMarginAndThenAlign : MonoBehaviour{
    AdmobVNTIS objectToCall;
	
	void Start () {
	    objectToCall = (AdmobVNTIS)GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");	
	}

	void OnMouseDown () {
		objectToCall.setMargins(0.1f,0.0f);
		AdmobVNTIS.Rules[] rulesTest = new AdmobVNTIS.Rules[1];
		rulesTest[0] = AdmobVNTIS.Rules.ALIGN_PARENT_BOTTOM;
		// The second argument is the rule count, matching the one-element array.
		objectToCall.setRules(rulesTest,1);	
	}
}
