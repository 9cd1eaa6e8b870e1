/*
 * Turns e to face the player each frame. When randomTurn is set, it instead flips e between two
 * facings at random intervals, on the server only.
 */
using UnityEngine;
using System.Collections;

public class npcTurnScript : MonoBehaviour {
	public bool randomTurn;
	public Transform e;
	Transform t;
	Transform p;
	// Use this for initialization
	void Awake () {
		t = transform;
		if(randomTurn && Network.isServer) StartCoroutine(RandomTurn());
	}
	
	IEnumerator RandomTurn() {
		while(true) {
			// This is the quaternion's y component, not an angle, so any value other than zero
			// counts as turned.
			if(e.rotation.y != 0) {
				e.rotation = Quaternion.Euler(0, 0, 0);
			} else {
				e.rotation = Quaternion.Euler(0, 180, 0);
			}
			// The integer range gives 2 to 9, so the waits run from 1 to 4.5 seconds.
			yield return new WaitForSeconds(Random.Range(2, 10)*0.5f);
		}
	}
	void Update () {
			if(MenuScript.player) {
				if(randomTurn) {
				} else {
					if(MenuScript.player.transform.position.x > t.position.x) {
						e.rotation = Quaternion.Euler(0, 180, 0);
					} else { 
						e.rotation = Quaternion.Euler(0, 0, 0);
					}
				}
			} else {
			}
	}
}
