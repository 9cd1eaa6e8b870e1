/*
 * Exists for half a second; any collider on layer 9 or 28 entering its trigger gets a K message
 * with this object's x position.
 */
using UnityEngine;
using System.Collections;

public class Force : MonoBehaviour {

	void OnTriggerEnter(Collider c) {
		if (c.gameObject.layer == 9 || c.gameObject.layer == 28) {
			try {
				c.gameObject.SendMessage("K", transform.position.x,SendMessageOptions.DontRequireReceiver);
			} catch {}
		}
	}

	void Awake() {
		StartCoroutine(Die());
	}

	IEnumerator Die() {
		yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
	}
}
