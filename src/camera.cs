/*
 * Zooms the camera so the view width becomes 19/20 of img's width, then hands the new size to the
 * menu. Example: orthographicSize 5 and aspect 1.5 (width 15) with an img 20 wide give 5·19·20/300
 * ≈ 6.33, a view 19 units wide.
 */
using UnityEngine;

public class camera : MonoBehaviour {
	public GameObject img;
	// Use this for initialization
	void Start () {
		float height = 2f * Camera.main.orthographicSize;
		float width = height * Camera.main.aspect;
		float imgWidth;
		imgWidth = img.renderer.bounds.size.x;
		camera.orthographicSize = camera.orthographicSize*19*imgWidth/(20*width);
		// Setting menu.height to any value other than 1000 makes menu.Update move the bar to the
		// new bottom edge once. Without a Menu object, the menu object is placed there directly.
		if (GameObject.Find("Menu") != null)
		{
			GameObject.Find("Menu").GetComponent<menu>().height = camera.orthographicSize;
		}
		else
		{
			GameObject.Find("menu").transform.localPosition = new Vector3(GameObject.Find("menu").transform.localPosition.x, -Camera.main.orthographicSize, GameObject.Find("menu").transform.localPosition.z);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
