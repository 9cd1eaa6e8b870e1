/*
 * On the server, Update starts one Attack coroutine at a time while target is within 80 units on
 * x, and otherwise drops target and zeroes r.velocity. Attack chooses dir and spd, and Update
 * applies them each frame while moving is set and knocking is not.
 */
using UnityEngine;
using System.Collections;

public class Lavablob : EnemyScript {

	private bool attacking;
	private Vector3 dir;
	private bool moving;
	private float spd;	

	void Awake(){
		
		drops = new int[3];
		drops[0] = 25;
		drops[1] = 25;
		drops[2] = 25;
		
		
		Initialize( 200, 10, 150, drops, 150);
	}
		
	void Update(){
		
		if (Network.isServer) {
			if (target) {
				if (Mathf.Abs(target.transform.position.x - t.position.x) < 80) {
					if (!attacking) {
						attacking = true;
						StartCoroutine(Attack());
					} 
				} else {
					target  = null;
					r.velocity = new Vector3(0, 0, 0);
				}
			}
			
			if (moving && !knocking) {
				r.velocity = dir * spd; 
			}
		}
	}

	IEnumerator Attack(){
		if (target.transform.position.x > t.position.x) {
			e.transform.rotation = Quaternion.Euler(0, 180, 0); 
		} else {
			e.transform.rotation = Quaternion.Euler(0, 0, 0);
		}
		
		if(Random.Range(0,4) == 0) {
			spd = 3;
			dir = t.position - target.transform.position;
		} else {
			spd = 6;
			Vector3 newpos = new Vector3(target.transform.position.x, target.transform.position.y + Random.Range(-15, 15), 0);
			dir = newpos - t.position;
		}

		dir.Normalize(); 
		moving = true;
		// Random.Range with int arguments excludes its max, so the burst lasts 0.2 or 0.4 seconds.
		yield return new WaitForSeconds(Random.Range(1, 3) * 0.2f);
		moving = false;
		yield return new WaitForSeconds(0.5f);
		attacking = false;

	}

}
