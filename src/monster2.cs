/*
 * Drives one enemy. Start gives it a random size, a spawn point at the right edge, a leftward step
 * of scor per frame (not scaled by frame time) and hit points scaled by spawn's lvl, and it
 * charges those points against spawn's msc budget. Update walks it left until x drops below its
 * random stop point ar. From then on, every second it fires a pulia copy and takes one point off
 * main_casle's stena hp. Once hp falls below zero it becomes a heavy physics body for five
 * seconds, after which its physics parts and this script are removed.
 */
using UnityEngine;

public class monster2 : MonoBehaviour {
	private bool lives = true;
	private bool attak;
	public float hp = 3;
	private float timer;
	private float tim2;
	public Sprite die;
	private Vector3 speed;
	private float ar;
	public float size;
	public float scor;
	public GameObject pulia;



	void Start () {
		float maxSize = Random.Range (0.6f,1.8f);
		size = Random.Range (0.6f, maxSize);
		this.transform.position=new Vector3 (Random.Range(24.3f,25.3f),Random.Range(-1.5f,8.3f),0);
		this.transform.localScale=this.transform.localScale*size;
		speed =new Vector3 (-scor,0,0);

		ar = Random.Range (-11f, 2f);
		// lvl is an int, so lvl/5 truncates: lvl 7 with size 1.2 gives (3+1*3)*1.2 = 7.2.
		hp = (3 + GameObject.Find("spawn").GetComponent<spawn>().lvl/5*3)*size;
		GameObject.Find("spawn").GetComponent<spawn>().msc-= hp;

	}
	

	void Update () {
		if (lives == true) {
			this.transform.position += speed;
		} else {
			timer +=Time.deltaTime;
				if(timer>5){
				Destroy(this.GetComponent<Rigidbody2D>());
				Destroy(this.transform.GetChild(0).GetComponent<BoxCollider2D>());
				Destroy(this.transform.GetChild(2).GetComponent<BoxCollider2D>());

				Destroy(this);
			}
		}

		if (this.transform.position.x <ar&&attak==false&&lives==true) {
			attak=true;
			speed.x=0;
		}
		if (attak == true) {
			tim2+=Time.deltaTime;
				if(tim2>1){
				Instantiate(pulia,this.transform.position+new Vector3(-3,-1,6), Quaternion.Euler(0, 0, 25f));
				tim2=0;

				GameObject.Find("main_casle").GetComponent<stena>().hp--;

			}
		}
		if (hp < 0&&lives==true) {
			GameObject.Find("spawn").GetComponent<spawn>().monst--;

			attak=false;
			this.tag="monster";
			this.transform.GetChild(0).GetComponent<BoxCollider2D>().isTrigger=false;
			this.transform.GetChild(2).GetComponent<BoxCollider2D>().isTrigger=false;

			this.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite=die;
			Destroy(this.GetComponent<Animator>());
			this.gameObject.AddComponent<Rigidbody2D>();
			this.rigidbody2D.mass=1000;
			lives=false;
		}
	}
}
