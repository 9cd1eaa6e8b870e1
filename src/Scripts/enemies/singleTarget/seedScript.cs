/*
 * Drives a hopping enemy that charges sideways; its movement runs only on the server. Awake sets
 * the animation speed, the drops and the base stats on every peer, but starts the coroutines only
 * on the server. Bounce adds an upward kick every half second. Charge picks a direction toward the
 * target and opens a timed charging window. Update reads the shared dir and charging fields to set
 * horizontal speed, and adds a one-time boost near the ground.
 */
using UnityEngine;
using System.Collections;

public class seedScript : EnemyScript {
	/// <summary>
	/// 1 means the target is to the right and 0 means left; 2 means no target, and Update treats 2
	/// as idle.
	/// </summary>
	int dir = 2;
	bool charging;
	RaycastHit hit;
	/// <summary>
	/// Bounce clears this every half second, so the ground boost in Update fires at most once per
	/// bounce.
	/// </summary>
	bool bursted;
	void Awake() {
		b.GetComponent<Animation>()["i"].speed = 0.5f;
		if(Network.isServer) {
			StartCoroutine(Bounce());
			StartCoroutine(Charge());
		} else {
		}
		drops = new int[] {0, Random.Range(0, 3), Random.Range(12, 15), 0};
		Initialize(40, 1, 7, drops, 5);
		networkR2 = (NetworkR2)gameObject.GetComponent("NetworkR2");
	}
	IEnumerator Bounce() {
		while(true) {
			yield return new WaitForSeconds(0.5f);
			GetComponent<Rigidbody>().velocity = new Vector3(r.velocity.x, r.velocity.y + 15f, 0);
			bursted = false;
		}
	}
	IEnumerator Charge() {
		while(true) {
			if(target) {
				// With a target, the cycle is a 0.5 s wait, 1.5 s plus 0.5 s of charging, then
				// charging turns false, for 2.5 s in all, 2 s of it charging.
				yield return new WaitForSeconds(0.5f);
				charging = true;
				if(target.transform.position.y+2f < t.position.y && t.position.y > -3) {

				} else {
					r.velocity = new Vector3(r.velocity.x, r.velocity.y, 0);
				}
				if(target.transform.position.x > t.position.x) {
					dir = 1;
				} else {
					dir = 0;
				}
				yield return new WaitForSeconds(1.5f);
			}else {
				dir = 2;
			}
			yield return new WaitForSeconds(0.5f);
			charging = false;
		}
	}
	// Update is called once per frame
	void Update () {
			if(Network.isServer) {
				// Casts 2 units straight down against layer 11 only, since 1<<11 is 2048.
				if(Physics.Raycast(t.position, -Vector3.up, out hit, 2, 1<<11)) {
					if(!bursted) {
						bursted = true;
						print("击中地面");
						r.velocity = new Vector3(r.velocity.x, r.velocity.y+10f, 0);
					}
				}
				if(target) {
					if(!knocking && !dead) {
						if(dir == 1) {
							if(charging) {
								e.transform.rotation = Quaternion.Euler(0, 180, 0);
								r.velocity = new Vector3(6, r.velocity.y, 0);
							} else {
					       		networkR2.mode = 0;
							}
						} else if(dir == 0) {
							if(charging) {
								e.transform.rotation = Quaternion.Euler(0, 0, 0);
								r.velocity = new Vector3(-6, r.velocity.y, 0);
							} else {
					       		networkR2.mode = 0;
							}
						} else {
					       networkR2.mode = 0;
						}
					}
				}
				// Caps the fall speed: anything below -20 is set to -19.
				if(r.velocity.y < -20f) {
					r.velocity = new Vector3(r.velocity.x, -19, 0);
				}
			}
	}
}
