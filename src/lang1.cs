/*
 * Puts the localized play and lng texts on the playb and langb buttons when it starts.
 */
using UnityEngine;
using SmartLocalization;

public class lang1 : MonoBehaviour {

	void Start () {
		GameObject.Find("playb").GetComponent<TextMesh>().text = LanguageManager.Instance.GetTextValue("play");
		GameObject.Find("langb").GetComponent<TextMesh>().text = LanguageManager.Instance.GetTextValue("lng");
	}
}
