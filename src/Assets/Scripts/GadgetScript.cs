/*
 * A short-lived turret on the server that fires three shots 0.5 s apart and then removes itself
 * from the network. Each shot is spawned locally and repeated on the other peers by RPC. Package5
 * carries the damage and direction to the shot's Set5 handler.
 */
using UnityEngine;
using System.Collections;

public class GadgetScript : MonoBehaviour {

	private void Awake () {
		if(Network.isServer) {
			StartCoroutine(ShootRandom());
		}
	}
	IEnumerator ShootRandom () {
		for(int i = 0; i < 3; i++) {
			yield return new WaitForSeconds(0.5f);
			// Each axis runs from -10 to 20 before normalizing, so shots lean up and to the right.
			Vector3 dir = new Vector3 (Random.Range(-10, 21), Random.Range(-10, 21), 0);
			dir = dir.normalized;
			Package5 pack = new Package5 (5, dir);
			GameObject proj = (GameObject)Instantiate(Resources.Load("proj/gadgetShot"), transform.position, Quaternion.identity);
			proj.SendMessage ("Set5", pack);
			GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, 5, dir);
		}
		// The object is moved far away first so it vanishes at once. Its buffered RPCs are cleared
		// so later joiners do not replay the shots.
		transform.position = new Vector3(500, 500, 500);
		Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
		Network.Destroy(gameObject);
	}
	[RPC]
	private void ShootProjectile (int dmg, Vector3 dir) {
		GameObject proj = (GameObject)Instantiate(Resources.Load("proj/gadgetShot"), transform.position, Quaternion.identity);
		Package5 pack = new Package5 (dmg, dir);
		proj.SendMessage ("Set5", pack);
	}
}
public class Package5 {
	private NetworkPlayer p;
	public float damage;
	private int id;
	public Vector3 dir;
	
	/// <summary>
	/// Only damage and direction are set here.
	/// </summary>
	public Package5 (int dmg, Vector3 dir) {
		damage = dmg;
		this.dir = dir;
	}
}
