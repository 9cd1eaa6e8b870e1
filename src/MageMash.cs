using UnityEngine;

public class MageMash : MonoBehaviour {

	int dmg;
    // Use this for initialization
    void Start () {
	
	}

	[RPC]
	void Set(int damage) {
		// Integer division halves and truncates toward zero, so 7 becomes 3 and 1 becomes 0.
		dmg = damage / 2;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerStay(Collider c) {
		if (c.gameObject.layer == 8) {
			PlayerScript.inmagemash = dmg;
		}
	}

	void OnTriggerExit(Collider c) {
		if (c.gameObject.layer == 8) {
			PlayerScript.inmagemash = 0;
		}
	}

	void OnDestroy() {
		PlayerScript.inmagemash = 0;
	}

}
