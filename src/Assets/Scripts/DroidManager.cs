/*
 * Shows or hides up to three droid models from an id list sent by RPC, loading head and body
 * materials for each one shown.
 */
using UnityEngine;

public class DroidManager : MonoBehaviour {

	public GameObject[] droid = new GameObject[6];
	public GameObject[] droidHead = new GameObject[6];
	public GameObject[] droidBody = new GameObject[6];
	
	[RPC]
	private void UA (int[] ids) {
		// Only the first three of the six slots are read, so ids must hold at least three entries.
		for(int i = 0; i < 3; i++) {
			// Only ids from 1000 to 1999 show a droid; 1004, for example, loads droid/d4h and
			// droid/d4b.
			if(ids[i] >= 1000 && ids[i] < 2000) {
				droid[i].transform.parent = null;
				droid[i].SetActive(true);
				droidHead[i].GetComponent<Renderer>().material = (Material)Resources.Load("droid/d" + (ids[i] - 1000) + "h");
				droidBody[i].GetComponent<Renderer>().material = (Material)Resources.Load("droid/d" + (ids[i] - 1000) + "b");
			}else {
				droid[i].SetActive(false);
				droid[i].transform.parent = transform;
			}
		}
	}
}
