/*
 * Moves the menu bar to the camera's bottom edge and fills the four upgrade-level labels from
 * ddo's ddobj, once each time height changes.
 */
using UnityEngine;

public class menu : MonoBehaviour {

	public float height;
	public bool rmk;
	public GameObject sp1;
	public GameObject sp2;
	public GameObject st1;
	public GameObject st2;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update(){
		// 1000 marks the refresh as done, so the default 0 or the size written by camera triggers
		// exactly one pass. The st1 label shows st2 and the st2 label shows st1, matching how
		// buttons 101 and 102 pair money1 with st2 and money2 with st1.
		if (height != 1000)
		{
			transform.position = new Vector3(transform.position.x,-Camera.main.orthographicSize,transform.position.z);
			height = 1000;
			rmk = true;
			sp1.GetComponent<TextMesh>().text = GameObject.Find("ddo").GetComponent<ddobj>().sp1.ToString();
			sp2.GetComponent<TextMesh>().text = GameObject.Find("ddo").GetComponent<ddobj>().sp2.ToString();
			st1.GetComponent<TextMesh>().text = GameObject.Find("ddo").GetComponent<ddobj>().st2.ToString();
			st2.GetComponent<TextMesh>().text = GameObject.Find("ddo").GetComponent<ddobj>().st1.ToString();
		}	
	}
}
