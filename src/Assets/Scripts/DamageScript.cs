/*
 * On entering a trigger with a layer-8 object, sends it each positive amount among damage, frost,
 * burn and poison as TD, FRO, BUR and POI messages.
 */
using UnityEngine;

public class DamageScript : MonoBehaviour
{
	public int damage = 1;
	public int frost;
	public int burn;
	public int poison;

	void OnTriggerEnter(Collider c)
	{
		if(c.gameObject.layer == 8)
		{
			if(damage > 0)
			{
				c.gameObject.SendMessage("TD", damage);
			}
			if(frost > 0)
			{
				c.gameObject.SendMessage("FRO", frost);
			}
			if(burn > 0)
			{
				c.gameObject.SendMessage("BUR", burn);
			}
			if(poison > 0)
			{
				c.gameObject.SendMessage("POI", poison);
			}
		}
	}
}
