/*
 * Holds score, flag and timing fields, but its per-frame Update body is empty.
 */
using UnityEngine;

public class Flag_Manager : MonoBehaviour {
	
	private GameObject[] Flags;
	private int Score;
	private bool ft = true;
	public Rect scoreBox;
	public Rect helpRect;
	
	private float time = 0;
	private float timeForRaceOver = 0;
	
	void Update () {
	}

}
