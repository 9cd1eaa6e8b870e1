/*
 * Moves the body up and down: a server-only coroutine flips the vertical speed between 5 and -5,
 * and Update applies it every frame.
 */
using UnityEngine;
using System.Collections;

public class Copter : MonoBehaviour {

	private float xspd;
	private float yspd;
	private Rigidbody r;
	public Transform e;
	private bool turned;

	void Start () {
		r = GetComponent<Rigidbody>();
		if (Network.isServer) {
			StartCoroutine(Move());
		}
	}

	IEnumerator Move() {
		yspd = 5;
		yield return new WaitForSeconds(1f);
		while (true) {
			yspd = -5;
			yield return new WaitForSeconds(2f);
			yspd = 5;
			yield return new WaitForSeconds(2f);
		}
	}

	void Update () {
		// Keeps the current horizontal velocity and zeroes depth; on non-server instances yspd
		// stays 0, so vertical motion is held at zero.
		r.velocity = new Vector3 (r.velocity.x,yspd,0);
	}
}
