/*
 * Server-side sensor that passes any object on layer 8 or 26 entering it to the parent's
 * SetTarget.
 */
using UnityEngine;

public class TriggerScript : MonoBehaviour 
{
	public GameObject parent;

	void Start () {}
	
	void OnTriggerEnter(Collider c)
	{
		if(Network.isServer)
		{
			if(c.gameObject.layer == 8 || c.gameObject.layer == 26)
			{
				parent.SendMessage("SetTarget", c.gameObject);
			}
		}
	}
}
