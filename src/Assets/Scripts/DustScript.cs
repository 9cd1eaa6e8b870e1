/*
 * Plays dust particles when the body moves fast along the ground and booster particles on fast
 * moves. Two sampling coroutines compare positions, and Update refreshes the grounded flag.
 */
using UnityEngine;
using System.Collections;

public class DustScript : MonoBehaviour {

	private Transform t;
	private float lastX;
	private float lastY;
	private bool grounded;
	private Rigidbody r;
	private bool on;
	private Ray ray;
	private RaycastHit hit;
	private LayerMask mask = 1 << 11;
	
	public ParticleSystem dust;
	public ParticleSystem booster;
	
	private void Awake () {
		r = GetComponent<Rigidbody>();
		t = transform;
		StartCoroutine(MoveCheck());
		StartCoroutine(BoosterCheck());
	}
	IEnumerator MoveCheck () {
		while(true) {
			lastX = t.position.x;
			yield return new WaitForSeconds(0.2f);
			if(grounded) {
				float dif = Mathf.Abs(lastX - t.position.x);
				// A shift of more than 0.8 in 0.2 s means faster than 4 units per second.
				if(dif > 0.8f && grounded)
					dust.Play();
			}
		}
	}
	IEnumerator BoosterCheck () {
		while(true) {
			float lx = t.position.x;
			float ly = t.position.y;
			yield return new WaitForSeconds(0.1f);
			// Sideways motion counts in either direction, but dify is signed, so only a rise of
			// more than 2 in 0.1 s counts, not a fall.
			float difx = Mathf.Abs(lx - t.position.x);
			float dify = t.position.y - ly;
			if(difx > 2 || dify > 2)
				booster.Play();
		}
	}
	private void Update () {
		ray = new Ray(t.position, Vector3.down);
		// Mask 1 << 11 tests layer 11 only, within 0.9 units below.
		if(Physics.Raycast (ray, out hit, 0.9f, mask)) {
			grounded = true;
		}else {
			grounded = false;
		}
	}
}
