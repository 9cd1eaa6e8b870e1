/*
 * A slime enemy whose movement runs only on the server. Charge repeatedly picks a side toward the
 * target and jumps at it. Update turns a charge into a horizontal speed of 3 and caps falling
 * speed. Both isShroomy branches set the same drops and Initialize values.
 */
using UnityEngine;
using System.Collections;

public class FireSlime : EnemyScript {

	public bool isShroomy;
	private bool charging;
	private int dir = 2;
	
	private void Awake () {
		b.GetComponent<Animation>()["i"].speed = 1;
		
		if(Network.isServer) {
			StartCoroutine(Charge());
		}else {
		}
		
		if(isShroomy) {
			drops = new int[]{70, 70, 70};

			Initialize (100, 5, 35, drops, 35);
		}else {
			drops = new int[]{70, 70, 70};

			Initialize (100, 5, 35, drops, 35);
		}
		networkR2 = (NetworkR2)gameObject.GetComponent("NetworkR2");
	}
	/// <summary>
	/// With a target, each cycle lasts about 1.5 s. It waits 0.5 s, sets charging, and jumps at 20
	/// if the target is higher. It waits 0.5 s more and jumps at 30 if the target is more than 8
	/// units above. After a final 0.5 s, charging is cleared.
	/// </summary>
	IEnumerator Charge () {
		while(true) {
			if(target) {
				yield return new WaitForSeconds(0.5f);
				//Charge at them!
				charging = true;
				float yPower = 20;
				// If the target object is gone, reading its transform throws, and the catch drops
				// the target.
				try {
					if(t.position.y < target.transform.position.y) {
						r.velocity = new Vector3(r.velocity.x, 20, 0);
					}
					if(target.transform.position.x > t.position.x) {
						dir = 1;
					}else {
						dir = 0;
					}
				}catch{
					target = null;
				}
				yield return new WaitForSeconds(0.5f);
				try {
					if(t.position.y + 8 < target.transform.position.y) {
						r.velocity = new Vector3(r.velocity.x, 30, 0);
					}
				}catch{
					target = null;
				}
			}else {
				// dir 2 means no target, so Update applies no horizontal push.
				dir = 2;
			}
			yield return new WaitForSeconds(0.5f);
			charging = false;
		}
	}
	private void Update () {
		if(Network.isServer) {
			if(target && !knocking && !dead) {
				if(dir == 1) {
					if(charging) {
						networkR2.mode = 0;
						e.transform.rotation = Quaternion.Euler(0, 180, 0);
						r.velocity = new Vector3(3, r.velocity.y, 0);
					}else {
						networkR2.mode = 0;
					}
				}else if(dir == 0) {
					if(charging) {
						networkR2.mode = 0;
						e.transform.rotation = Quaternion.Euler(0, 0, 0);
						r.velocity = new Vector3(-3, r.velocity.y, 0);
					}else {
						networkR2.mode = 0;
					}
				}else {
					networkR2.mode = 0;
				}
			}
			
			// A fall faster than 20 is reset to 19.
			if(r.velocity.y < -20) {
				r.velocity = new Vector3(r.velocity.x, -19, 0);
			}
		}
	}
}
