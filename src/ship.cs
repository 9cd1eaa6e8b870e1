using UnityEngine;

public class ship : MonoBehaviour {
	// Use this for initialization
	void Start () {
	    // The cinship clip plays 1.5 times faster; the Animation must hold that clip.
	    GetComponent<Animation>()["cinship"].speed = 1.5f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
