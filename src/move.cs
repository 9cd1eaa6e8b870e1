using UnityEngine;

public class move : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
			// Wraps at x -23 back to 2: 25 units at 5/s, a 5 s loop.
			if (transform.position.x < -23f) {
					transform.position = new Vector3(2f, transform.position.y, 0);
			} else {
					transform.Translate(Vector3.left * (5f * Time.deltaTime));
			}
	}
}
