/*
 * Enemy that, on the server, charges its target while the target is within 40 units on x, and
 * otherwise drops the target and zeroes r's velocity. Each charge turns to face the target and
 * moves at speed 8 along a direction fixed when the charge starts. It stops after a random time,
 * and the next charge can start one second later.
 */
using System.Collections;
using UnityEngine;

public class Ancient : EnemyScript {

	public UnityEngine.GameObject face;
	public UnityEngine.Material face1;
	
	private bool attacking;
	private UnityEngine.Vector3 dir;
	private bool moving;
	private float spd;

	void Awake () {
		
		if (GameScript.challengeLevel > 0) {
			face.GetComponent<Renderer>().material = face1;
		}
	
		drops = new int[] {23, 23, 23};
		Initialize(100,6,75,drops,50);
	}
	
	void Update () {
	
		if (Network.isServer) {
			if (target) {
			
				if (Mathf.Abs(target.transform.position.x - t.position.x) < 40) {
					if (!attacking) {
						attacking = true;
						StartCoroutine(Attack());
					}
				}
				else {
					target = null;
					r.velocity = new UnityEngine.Vector3(0,0,0);
				}
			}
			
			if (moving && !knocking) {
				r.velocity = dir*spd;
			}
		}
	}
	
	private IEnumerator Attack () {
	
		if (target.transform.position.x > t.position.x) {
			e.transform.rotation = UnityEngine.Quaternion.Euler(0,180,0);
		}
		else {
			e.transform.rotation = UnityEngine.Quaternion.Euler(0,0,0);
		}
	
		spd = 8;
		
		dir = target.transform.position - t.position;
		dir.Normalize();
		
		moving = true;
		
		// Random.Range(2,5) gives 2 to 4, so charges last 1, 1.5 or 2 seconds.
		yield return new WaitForSeconds(Random.Range(2,5)*0.5f);
		
		spd = 0;
		moving = false;
		
		yield return new WaitForSeconds(1);
		attacking = false;
		yield return new WaitForSeconds(1);
	}
	
}
