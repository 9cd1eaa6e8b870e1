/*
 * Set stores a faith value and destroys the object one second later; until then, colliders
 * entering on layer 8 (or 26 when networked) get message with that value, sent as an RPC to all
 * when networked.
 */
using UnityEngine;

public class WardScript : MonoBehaviour {

	public string message = "WardHeal";
	public bool networked;

	private int fth;

	void Set (int faith) {
		fth = faith;
		Destroy(gameObject, 1);
	}

	void OnTriggerEnter (Collider c) {
		if (networked && (c.gameObject.layer == 8 || c.gameObject.layer == 26)) {
			c.gameObject.GetComponent<NetworkView>().RPC(message, RPCMode.All, fth);
		}
		else if (c.gameObject.layer == 8) {
			c.gameObject.SendMessage(message, fth);
		}
	}
}
