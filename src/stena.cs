/*
 * Holds the hp that monster1 lowers by one per shot.
 */
using UnityEngine;

public class stena : MonoBehaviour {
	public float hp = 100;
}
