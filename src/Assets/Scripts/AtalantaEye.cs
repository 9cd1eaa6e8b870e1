/*
 * On the server, removes itself and its buffered RPCs ten seconds after creation. Set stores the
 * damage and spawns an effect; layer 18 colliders entering the trigger receive an Eye message with
 * that damage, which is 0 before Set.
 */
using System.Collections;
using UnityEngine;

public class AtalantaEye : UnityEngine.MonoBehaviour {

	private int dmg;

	void Awake () {
		if (Network.isServer) {
			StartCoroutine(Die());
		}
	}
	
	private IEnumerator Die () {
		yield return new WaitForSeconds(10);
		Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
		Network.Destroy(gameObject);
	}
	
	[RPC] void Set (int damage) {
		dmg = damage;
		Instantiate(Resources.Load("ex1"), transform.position, UnityEngine.Quaternion.identity);
	}
	
	void OnTriggerEnter (UnityEngine.Collider c) {
		if (c.gameObject.layer == 18) {
			c.gameObject.SendMessage("Eye", dmg, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}
}
