/*
 * Stand-in for the AdMob plug-in's AdmobVNTIS (banner) and AdmobVNTIS_Interstitial components:
 * no ad network is reached; each call logs through Debug.Log what it would show.
 */
using System.Linq;
using UnityEngine;

public class AdmobVNTIS : MonoBehaviour {
	public enum Rules { ALIGN_PARENT_BOTTOM, ALIGN_PARENT_LEFT, CENTER_VERTICAL }

	public void showBanner () {
		Debug.Log("banner shown");
	}

	public void hideBanner () {
		Debug.Log("banner hidden");
	}

	public void setMargins (float x, float y) {
		Debug.Log("banner margins: " + x + " " + y);
	}

	public void setRules (Rules[] rules, int count) {
		Debug.Log("banner rules: " + string.Join(" ", rules.Take(count)));
	}
}

public class AdmobVNTIS_Interstitial : MonoBehaviour {
	public void showInterstitial () {
		Debug.Log("interstitial shown");
	}

	public void showInterstitialImmediately () {
		Debug.Log("interstitial shown at once");
	}
}
