/*
 * Destroys its own game object once wait seconds have passed after Start.
 */
using UnityEngine;

public class DestroyScript : MonoBehaviour {

	public float wait;
	void Start () {
		Destroy (this.gameObject, wait);
	}
}
