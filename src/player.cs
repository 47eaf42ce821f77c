/*
 * Each left click, once reload has run out, instantiates bullet1 at the player turned toward the
 * clicked world point, plus two more 5 degrees either side when multiarrow is set; the next shot
 * waits 1/speedstrel seconds, speedstrel being ddo's stat1, which also sets ruki's animator speed.
 */
using UnityEngine;

public class player : MonoBehaviour {
	public int sposob;
	public float speedstrel;
	public bool multiarrow;
	public GameObject bullet1;
	public int nst;
	private float reload;

	void Start () {
		speedstrel = GameObject.Find ("ddo").GetComponent<ddobj> ().stat1;
		GameObject.Find("ruki").GetComponent<Animator>().speed = speedstrel;
	}

	void Update () {
		reload -= Time.deltaTime;
		if (Input.GetMouseButtonDown (0) && reload <= 0) {
			Vector3 aim = Camera.main.ScreenToWorldPoint (Input.mousePosition) - this.transform.position;
			float angle = Mathf.Atan2 (aim.y, aim.x) * Mathf.Rad2Deg;
			Instantiate(bullet1, this.transform.position, Quaternion.Euler(0, 0, angle));
			if (multiarrow) {
				Instantiate(bullet1, this.transform.position, Quaternion.Euler(0, 0, angle + 5));
				Instantiate(bullet1, this.transform.position, Quaternion.Euler(0, 0, angle - 5));
			}
			reload = 1 / speedstrel;
		}
	}
}
