/*
 * Moves a networked gas cloud in a random direction at 8 units/s for 4 s and then destroys it, all
 * on the server.
 */
using UnityEngine;
using System.Collections;

public class VineGasScript : MonoBehaviour 
{
	Vector3 dir;
	Transform t;
	bool init = false;
	
	void Start () 
	{
		t = transform;
		if(Network.isServer)
		{
			// Each axis gets an integer from -50 to 50, normalised to length 1; if both are 0 the
			// vector stays zero and the gas does not move.
			float x = Random.Range(-50, 51);
			float y = Random.Range(-50, 51);
			dir = new Vector3(x, y, 0);
			dir.Normalize();
			init = true;
			StartCoroutine(Exile());
		}
	}
	IEnumerator Exile()
	{
		yield return new WaitForSeconds(4);
		Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
		Network.Destroy(gameObject);
	}
	void Update () 
	{
		if(Network.isServer && init)
		{
			t.Translate(dir * 8 * Time.deltaTime);
		}
	}
}
