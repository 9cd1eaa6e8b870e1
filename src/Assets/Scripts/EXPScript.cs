/*
 * An experience orb that flies out in a random direction for 0.2 s, then homes at 20 units per
 * second on the first layer 8 object to touch its trigger. It is claimed once, either locally
 * through Request or over the network through Set. Every path that ends it calls Die, which parks
 * it out of view and counts it in Menuu.characterStat[2]. Exile then destroys it 5 s later.
 */
using UnityEngine;
using System.Collections;

public class EXPScript : MonoBehaviour {

	public int exp;
	private Transform t;
	private Rigidbody r;
	private bool bursting;
	private float modifier;
	private bool canPickUp;
	private bool pickedUp;
	private GameObject target;
	private Vector3 vdir;
	
	private void Awake () {
		t = transform;
		r = GetComponent<Rigidbody>();
		StartCoroutine(Dying());
		StartCoroutine(Burst());
	}
	IEnumerator Dying () {
		// An unclaimed orb expires after 20 s by the same Die and Exile path as a pickup.
		yield return new WaitForSeconds(20);
		StartCoroutine(Exile());
		Die ();
	}
	private void Update () {
		if(bursting) {
			t.Translate(vdir * Time.deltaTime);
		}else {
			if(canPickUp && (target != null)) {
				Vector3 v = target.transform.position - t.position;
				v = new Vector3(v.x, v.y, 0);
				v.Normalize();
				t.Translate(v * 20 * Time.deltaTime);
			}
		}
	}
	private void Request () {
		if(!pickedUp) {
			pickedUp = true;
			Camera.main.SendMessage("AddExp", exp);
			StartCoroutine(Exile());
			Die ();
		}
	}
	[RPC]
	private void Set (NetworkPlayer p) {
		if(!pickedUp) {
			pickedUp = true;
			GetComponent<NetworkView>().RPC("Success", p);
			StartCoroutine(Exile());
			GetComponent<NetworkView>().RPC ("Die", RPCMode.AllBuffered);
		}else {
		
		}
	}
	IEnumerator Exile () {
		yield return new WaitForSeconds(5);
		Destroy(gameObject);
	}
	[RPC]
	private void Die () {
		transform.position = new Vector3(-100, -500, 0);
		Menuu.characterStat[2]++;
		GetComponent<Rigidbody>().isKinematic = true;
	}
	[RPC]
	private void Success () {
		Camera.main.gameObject.SendMessage("AddExp", exp);
	}
	private IEnumerator Burst () {
		int dir = Random.Range(0, 2);
		if(dir == 0) {
			modifier = -4;
		}else {
			modifier = 4;
		}
		bursting = true;
		// With modifier 4 and a roll of 2, x is 16; y ranges from -12 to 12 in steps of 2.
		vdir = new Vector3((modifier * Random.Range(-3, 4)) * 2, (Random.Range(-6, 7) * 2), 0);
		yield return new WaitForSeconds(0.2f);
		
		bursting = false;
		canPickUp = true;
		// The collider turns on only after the burst, so nothing can claim the orb mid-flight.
		GetComponent<Collider>().enabled = true;
	}
	private void OnTriggerEnter (Collider c) {
		if(c.gameObject.layer == 8) {
			target = c.gameObject;
		}
	}
}
