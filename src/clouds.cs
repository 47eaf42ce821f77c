/*
 * Scrolls three equal cloud sprites placed end to end at −iw, 0 and iw (iw being c1's width) at
 * height −7.5. They move 0.1 units right every fourth frame.
 */
using UnityEngine;

public class clouds : MonoBehaviour {
	public GameObject c1;
	public GameObject c2;
	public GameObject c3;
	private float iw;
	private int time;
	// Use this for initialization
	void Start () {
		time = 0;
		iw = c1.renderer.bounds.size.x;
		c1.transform.localPosition = new Vector3(-iw,-7.5f,c1.transform.localPosition.z);
		c2.transform.localPosition = new Vector3(0,-7.5f,c2.transform.localPosition.z);
		c3.transform.localPosition = new Vector3(iw,-7.5f,c3.transform.localPosition.z);
	}
	
	// Update is called once per frame
	void Update () {
		time++;
		// time counts frames, so the speed depends on frame rate. The move runs when time reaches
		// 4, and time is then reset.
		if (time > 3)
		{
			c1.transform.localPosition += new Vector3(0.1f,0,0);
			c2.transform.localPosition += new Vector3(0.1f,0,0);
			c3.transform.localPosition += new Vector3(0.1f,0,0);
			
			// A cloud that passes iw jumps back 3·iw to sit behind the other two, so the three
			// keep tiling without a gap. For example, with iw 10 a cloud at 10.1 moves to −19.9.
			if (c1.transform.localPosition.x > iw)
			{
				c1.transform.localPosition += new Vector3(-3*iw,0,0);
			}
			
			if (c2.transform.localPosition.x > iw)
			{
				c2.transform.localPosition += new Vector3(-3*iw,0,0);
			}
			
			if (c3.transform.localPosition.x > iw)
			{
				c3.transform.localPosition += new Vector3(-3*iw,0,0);
			}	
			
			time = 0;
		}
	}
}
