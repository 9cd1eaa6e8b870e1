/*
 * An RPC handler that forwards biome and slot to the referenced portal's SE, then calls its
 * Activate. Outside an instance it also records the biome in GameScript.curPlanetTrue.
 */
using UnityEngine;

public class PortalAppearance : MonoBehaviour
{
	public GameObject portal;

	private void Start()
	{
	}

	private void Update()
	{
	}

	[RPC]
	private void Set(int biome, int h, int slot)
	{
		int[] args = new int[] { biome, slot };
		this.portal.SendMessage("SE", args);
		this.portal.SendMessage("Activate");
		if (!GameScript.inInstance)
		{
			GameScript.curPlanetTrue = biome;
		}
	}
}
