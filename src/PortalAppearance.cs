using UnityEngine;

public class PortalAppearance : MonoBehaviour
{
	public GameObject portal;

	public PortalAppearance()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	[RPC]
	private void Set(int b, int h, int num)
	{
		int[] args = new int[] { b, num };
		this.portal.SendMessage("SE", args);
		this.portal.SendMessage("Activate");
		if (!GameScript.inInstance)
		{
			GameScript.curPlanetTrue = b;
		}
	}
}
