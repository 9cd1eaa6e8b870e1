/*
 * Spawns a burst effect and dies four seconds after Start. Once the Sett RPC has aimed it, it
 * flies along its local left at 30 units per second; before that it stays still.
 */
using UnityEngine;
using System.Collections;

public class DemonSword : MonoBehaviour {

	public GameObject burst;
	private Transform t;
	private bool set;
	
	private void Start () {
		t = transform;
		StartCoroutine(Die());
		Instantiate(burst, transform.position, Quaternion.identity);
	}
	[RPC]
	private void Sett (int facing) {
		if(facing > 0) {
			// Integer Random.Range excludes its upper bound, so this gives 105 to 145 degrees, and
			// the other branch gives 25 to 65.
			transform.rotation = Quaternion.Euler(0, 0, 125 + Random.Range(-20, 21));
		}else {
			transform.rotation = Quaternion.Euler(0, 0, 45 + Random.Range(-20, 21));
		}
		set = true;
	}
	IEnumerator Die () {
		yield return new WaitForSeconds(4);
		Destroy(gameObject);
	}
	private void Update () {
		if(set) {
			t.Translate(Vector3.left * 30 * Time.deltaTime);
		}
	}
}
