/*
 * Flies like strela2, but on impact the projectile sticks. It strips its physics, collider, sound
 * and this script, parents itself to what it hit and attaches a fire copy there. Hitting a monster
 * trigger also deals damage and adds 2 to the number in textgold.
 */
using UnityEngine;

public class strela3 : MonoBehaviour {
	float r;
	float q;
	bool povorot=true;
	public GameObject fire;
	GameObject sf;
	
	void Start () {
		r = transform.eulerAngles.z;
		if (r>180) {
			r-=360;
		}
		GetComponent<BoxCollider2D> ().size = new Vector2 ((float)(Random.value*2.05+0.1), GetComponent<BoxCollider2D> ().size.y);//size
		this.rigidbody2D.velocity = new Vector2 (GameObject.Find ("ddo").GetComponent<ddobj> ().stat2 *  Mathf.Cos((float)(r*3.1415/180)),GameObject.Find ("ddo").GetComponent<ddobj> ().stat2 *  Mathf.Sin((float)(r*3.1415/180)));
		q = (this.rigidbody2D.velocity.y != 0) ? r/this.rigidbody2D.velocity.y : (float)(180/3.1415)/GameObject.Find ("ddo").GetComponent<ddobj> ().stat2;
	}
	
	void Update () {
		
		if (povorot) {
			transform.rotation = Quaternion.Euler (0, 0, (float)(this.rigidbody2D.velocity.y * q * 0.9));		
		}
		
		if(this.transform.position.x>25||this.transform.position.y<-25||this.transform.position.y>25||this.transform.position.x<-25)
		{
			Destroy(this.gameObject);
		}
	}	
	
	void OnCollisionEnter2D(Collision2D collision){
		if ((collision.gameObject.tag == "ground")||(collision.gameObject.tag == "monster")) {
			Destroy(this.rigidbody2D);	
			Destroy(this.GetComponent<BoxCollider2D>());
			Destroy(this.GetComponent<AudioSource>());
			// Destroy is deferred to the end of the frame, so the rest of this method still runs
			// after the script is removed.
			Destroy(this);
			transform.parent=collision.collider.gameObject.transform;
			sf = Instantiate(fire, transform.position+new Vector3(0,0,-10), Quaternion.Euler(0, 0, 0)) as GameObject;
			sf.transform.parent=collision.collider.gameObject.transform;
			Destroy(transform.GetChild(0).gameObject);
		}
	}	
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "monster"
		    ) {
			Destroy(this.rigidbody2D);	
			Destroy(this.GetComponent<BoxCollider2D>());
			Destroy(this.GetComponent<AudioSource>());
			Destroy(this);
			transform.parent=other.gameObject.transform;

						// Damage goes to whichever of monster1, monster2 or monster3 is on the hit
						// collider or its parents and is 2*stat2/27. stat2 28 gives about 2.07, so
						// a level-1, size-1 monster with 3 hp dies on the second hit.
						if(other.gameObject.GetComponentInParent<monster1>()!=null){
							other.gameObject.GetComponentInParent<monster1>().hp-=2*GameObject.Find ("ddo").GetComponent<ddobj> ().stat2/27;	
			}
			if(other.gameObject.GetComponentInParent<monster2>()!=null){
							other.gameObject.GetComponentInParent<monster2>().hp-=2*GameObject.Find ("ddo").GetComponent<ddobj> ().stat2/27;	
			}
			if(other.gameObject.GetComponentInParent<monster3>()!=null){
							other.gameObject.GetComponentInParent<monster3>().hp-=2*GameObject.Find ("ddo").GetComponent<ddobj> ().stat2/27;	
			}
			// spawn later adds this text to gold with int.Parse, so it must stay a plain integer.
			GameObject.Find ("textgold").GetComponent<TextMesh> ().text = (int.Parse(GameObject.Find ("textgold").GetComponent<TextMesh> ().text) + 2).ToString ();

			sf = Instantiate(fire, transform.position+new Vector3(0,0,-5), Quaternion.Euler(0, 0, 0)) as GameObject;
			sf.transform.parent=other.gameObject.transform;
			Destroy(transform.GetChild(0).gameObject);
		}
	}
}
