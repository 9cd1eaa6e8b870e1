/*
 * An RPC handler that creates a local copy of a projectile. It builds a Package2 from the target,
 * 5, the id and GameScript.MODS[10], loads the "proj/shot"+id prefab at the shot object's
 * position, and assigns the given view id so the copy shares that network identity. It then hands
 * the package to the projectile's Set. Both RPCs here remove this maker's buffered RPCs, so one
 * spawn call is not replayed to peers that join later.
 */
using System;
using UnityEngine;

public class ProjectileMaker : MonoBehaviour
{
	public GameObject shot;

	[RPC]
	private void Clear()
	{
		Network.RemoveRPCs(base.GetComponent<NetworkView>().viewID);
	}

	[RPC]
	private void SpawnProjectile(NetworkViewID viewID, int id, Vector3 targ, int dmg)
	{
		Package2 package = new Package2(targ, 5f, id, GameScript.MODS[10]);
		GameObject projectile = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(string.Concat("proj/shot", package.id)), this.shot.transform.position, Quaternion.identity);
		projectile.GetComponent<NetworkView>().viewID = viewID;
		projectile.SendMessage("Set", package);
		Network.RemoveRPCs(base.GetComponent<NetworkView>().viewID);
	}
}
