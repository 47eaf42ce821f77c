/*
 * An empty behaviour whose Start and Update do nothing.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;


public class NewBehaviourScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
