using UnityEngine;

public class poletstreli : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		this.transform.position += new Vector3(-15*Time.deltaTime,-4.5f*Time.deltaTime,0);
		if (this.transform.position.x<-22) {
			Destroy(this.gameObject);			
		}
	}
}
