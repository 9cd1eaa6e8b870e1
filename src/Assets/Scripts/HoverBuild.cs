using UnityEngine;

public class HoverBuild : MonoBehaviour {

	void Update () {
		刷新();
	}

	// onto the ship's cell under the mouse (cell x, y at x*4-62, y*4-62)
	void 刷新 () {
		Vector3 m = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		transform.position = new Vector3((int)(m.x + 64) / 4 * 4 - 62, (int)(m.y + 64) / 4 * 4 - 62, transform.position.z);
	}
}
