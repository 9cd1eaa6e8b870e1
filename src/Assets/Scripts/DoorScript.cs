/*
 * Publishes this object's position to the static GameScript.doorPos during Awake.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour {

	void Awake () {
		GameScript.doorPos = transform.position;
	}
}
