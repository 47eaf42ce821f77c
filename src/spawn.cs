/*
 * Runs one level's enemy spawning. msc grows by ms per second, and whenever it exceeds mhp and 0.2
 * s have passed since the last spawn, one of o1 to o3 is created and monst goes up. Spawning stops
 * after 120 seconds. Once monst is back to zero, win is shown, and three seconds later textgold's
 * number is added to gold, the level rises and menu_up loads.
 */
using UnityEngine;

public class spawn : MonoBehaviour {
	public int lvl;
	bool spawn1=true;
	public  int monst =0;
	bool wait;
	float massa;
	float ms;
	float mhp;
	float waittime=0;

	public GameObject o1;
	public GameObject o2;
	public GameObject o3;
	
	public float msc;
	float tm;
	float tm2;

	void Start () {
		lvl = GameObject.Find ("ddo").GetComponent<ddobj>().lvl;
		// At lvl 1, massa = 7 + 0.2*62 = 19.4 and ms ≈ 0.32 per second, while mhp = 2 because
		// lvl/5 in mhp is integer division.
		massa = 7 + lvl / 5f *(60+2*lvl);
		  ms = massa/60;
		mhp = 2+ lvl/5*2;
		
	}

	void Update () {
		msc+= Time.deltaTime*ms;
		tm +=Time.deltaTime;
		if (tm > 120) {
			spawn1=false;
		}
		if (wait == true) {
			waittime+=Time.deltaTime;
			if(waittime>0.2){
				wait = false;
			}
		}
		  
		if (msc > mhp && wait==false&&spawn1==true) {
			// The int overload excludes the upper bound, so monstr is 1, 2 or 3; monster2 and
			// monster3 overwrite the zero position in their own Start.
			int monstr = Random.Range (1,4);
			if(monstr==1){
				Instantiate(o1, new Vector3(0,0,0), Quaternion.Euler(0, 0, 0));
			}
			if(monstr==2){
				Instantiate(o2, new Vector3(0,0,0), Quaternion.Euler(0, 0, 0));
			}
			if(monstr==3){
				Instantiate(o3, new Vector3(0,0,0), Quaternion.Euler(0, 0, 0));
			}
			monst++;
			waittime=0;
			wait=true;
		}
		if (spawn1 == false&&monst==0) {
			tm2+=Time.deltaTime;
			GameObject.Find("win").transform.localScale=new Vector3(1,1,1);
			
			if(tm2>3){
				GameObject.Find ("ddo").GetComponent<ddobj> ().gold+=int.Parse(GameObject.Find ("textgold").GetComponent<TextMesh> ().text);
				GameObject.Find("ddo").GetComponent<ddobj> ().lvl = GameObject.Find ("ddo").GetComponent<ddobj> ().lvl+1;
				Application.LoadLevel ("menu_up");
			}
		}
	}
}
