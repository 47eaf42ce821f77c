/*
 * When clicked, places the banner against its parent's left edge and centers it vertically,
 * passing the two rules with their count.
 */
using UnityEngine;

public class clickToShowRules : MonoBehaviour{
    AdmobVNTIS objectToCall;
	
	void Start () {
	    objectToCall = (AdmobVNTIS)GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");	
	}

	void OnMouseDown () {
		AdmobVNTIS.Rules[] rulesTest = new AdmobVNTIS.Rules[2];
		rulesTest[0] = AdmobVNTIS.Rules.ALIGN_PARENT_LEFT;
		rulesTest[1] = AdmobVNTIS.Rules.CENTER_VERTICAL;
		objectToCall.setRules(rulesTest,2);	
	}
}
