/*
 * Trigger at a vine's base. A layer 8 object entering it shakes the vine locally and reports
 * Touched to the server, directly when running on the server and by RPC from a client.
 */
using UnityEngine;

public class VineBaseScript : MonoBehaviour 
{
	private VineScript vineScript;
	
	public GameObject p;
	
	void Awake()
	{
		vineScript = (VineScript)p.GetComponent("VineScript");
	}
	void OnTriggerEnter(Collider c)
	{
		if(c.gameObject.layer == 8)
		{
			if(Network.isServer)
			{
				vineScript.Shake();
				p.SendMessage("Touched", c.gameObject.transform.position);
			}
			else
			{
				vineScript.Shake();
				p.GetComponent<NetworkView>().RPC("Touched", RPCMode.Server, c.gameObject.transform.position);
			}
		}
	}
}
