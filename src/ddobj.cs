/*
 * Holds gold, stats and levels that outlast scenes; Start keeps its object through level loads.
 */
using UnityEngine;

public class ddobj : MonoBehaviour {
	public float gold;
	public float stat1;
	public float stat2;
	public int lvl;
	public int st1;
	public int st2;
	public int sp1;
	public int sp2;
	public bool game;

	void Start () {
		DontDestroyOnLoad (this);
	}
}
