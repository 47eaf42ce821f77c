/*
 * Flies one projectile at ddobj's stat2 speed along its spawn rotation and tilts it to follow its
 * vertical velocity. It is removed once it passes 25 units from the origin on either axis. On
 * hitting ground or a monster it spawns exp and destroys itself without dealing damage.
 */
using UnityEngine;

public class strela2 : MonoBehaviour {
	float r;
	float q;
	bool povorot=true;
	public GameObject exp;		

	void Start () {
		r = transform.eulerAngles.z;
		if (r>180) {
			r-=360;
		}
		GetComponent<BoxCollider2D> ().size = new Vector2 ((float)(Random.value*2.05+0.1), GetComponent<BoxCollider2D> ().size.y);//size
		this.rigidbody2D.velocity = new Vector2 (GameObject.Find ("ddo").GetComponent<ddobj> ().stat2 *  Mathf.Cos((float)(r*3.1415/180)),GameObject.Find ("ddo").GetComponent<ddobj> ().stat2 *  Mathf.Sin((float)(r*3.1415/180)));
		// q turns vertical velocity back into degrees, so the sprite starts at 0.9 of its launch
		// angle: r 30 and stat2 28 give vy 14 and q ≈ 2.14. A level shot has vy 0 and uses 180/π
		// over stat2 instead.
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
			Instantiate(exp,transform.position+new Vector3(0,0,-10), Quaternion.Euler(0, 0, 0));			
			Destroy (this.gameObject);
		}

	}
	void OnTriggerEnter2D(Collider2D other){
		if ((other.gameObject.tag == "monster")) {
			Instantiate(exp,transform.position+new Vector3(0,0,-10), Quaternion.Euler(0, 0, 0));	
			Destroy (this.gameObject);		
		}
	}
}
