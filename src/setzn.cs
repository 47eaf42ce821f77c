/*
 * Refreshes a stats screen every frame from the ddobj component on ddo. t1 to t6 show st2, st1,
 * sp1, sp2, stat1 and stat2 as they are, and g1 to g6 show a number derived from each of them.
 * gold shows the gold total, and lvl shows the level followed by " LEVEL".
 */
using UnityEngine;

public class setzn : MonoBehaviour {
	public GameObject t1;
	public GameObject t2;
	public GameObject t3;
	public GameObject t4;
	public GameObject t5;
	public GameObject t6;
	public GameObject g1;
	public GameObject g2;
	public GameObject g3;
	public GameObject g4;
	public GameObject g5;
	public GameObject g6;
	public GameObject gold;
	public GameObject lvl;

	void Start () {
	
	}

	void Update () {
		t1.GetComponent<TextMesh> ().text=GameObject.Find ("ddo").GetComponent<ddobj> ().st2.ToString ();
		t2.GetComponent<TextMesh> ().text=GameObject.Find ("ddo").GetComponent<ddobj> ().st1.ToString ();
		t3.GetComponent<TextMesh> ().text=GameObject.Find ("ddo").GetComponent<ddobj> ().sp1.ToString ();
		t4.GetComponent<TextMesh> ().text=GameObject.Find ("ddo").GetComponent<ddobj> ().sp2.ToString ();
		t5.GetComponent<TextMesh> ().text=GameObject.Find ("ddo").GetComponent<ddobj> ().stat1.ToString ();
		t6.GetComponent<TextMesh> ().text=GameObject.Find ("ddo").GetComponent<ddobj> ().stat2.ToString ();
		
		// Each g value uses spawn's massa formula, 7 + x/5*(60+2x), where x is the stat minus a
		// fixed offset one below its default. At the default st2 of 3, x is 1 and 19.4 truncates
		// to 19.
		g1.GetComponent<TextMesh> ().text=((int)(7+(GameObject.Find ("ddo").GetComponent<ddobj> ().st2-2)/5f*(60+2*(GameObject.Find ("ddo").GetComponent<ddobj> ().st2-2)))).ToString ();
		// The int cast happens before the division, so the /2 here and in g3, g5 and g6, and the
		// /10 in g4, truncate again: st1 at 10 gives 19/2 = 9.
		g2.GetComponent<TextMesh> ().text=((int)(7+(GameObject.Find ("ddo").GetComponent<ddobj> ().st1-9)/5f*(60+2*(GameObject.Find ("ddo").GetComponent<ddobj> ().st1-9)))/2).ToString ();
		g3.GetComponent<TextMesh> ().text=((int)(7+(GameObject.Find ("ddo").GetComponent<ddobj> ().sp1-4)/5f*(60+2*(GameObject.Find ("ddo").GetComponent<ddobj> ().sp1-4)))/2).ToString ();
		g4.GetComponent<TextMesh> ().text=((int)(7+(GameObject.Find ("ddo").GetComponent<ddobj> ().sp2-14)/5f*(60+2*(GameObject.Find ("ddo").GetComponent<ddobj> ().sp2-14)))/10).ToString ();
		// stat1 is scaled by 7.15 first; at the default 0.5, x is 0, so this shows 7/2 = 3.
		g5.GetComponent<TextMesh> ().text=((int)(7+(GameObject.Find ("ddo").GetComponent<ddobj> ().stat1-0.5)*7.15/5f*(60+2*((GameObject.Find ("ddo").GetComponent<ddobj> ().stat1-0.5)*7.15)))/2).ToString ();
		g6.GetComponent<TextMesh> ().text=((int)(7+(GameObject.Find ("ddo").GetComponent<ddobj> ().stat2-27)/5f*(60+2*(GameObject.Find ("ddo").GetComponent<ddobj> ().stat2-27)))/2).ToString ();

		gold.GetComponent<TextMesh> ().text=GameObject.Find ("ddo").GetComponent<ddobj> ().gold.ToString ();
		lvl.GetComponent<TextMesh> ().text=GameObject.Find ("ddo").GetComponent<ddobj> ().lvl.ToString ()+" LEVEL";
	}
}
