/*
 * Runs a temporary turret that fires a fixed burst and then removes itself. The owning peer starts
 * a burst through the Set or SetC RPC. It spawns each projectile locally and sends ShootProjectile
 * to the others with an id that selects the same prefab there. SetC2 supplies the horizontal aim
 * used by the SetC burst. After the burst, Hide is broadcast; two seconds later the buffered RPCs
 * are removed and the object is network-destroyed. The flags isCopter, isPyre and isSilver choose
 * animations, sounds, shot counts and prefabs.
 */
using UnityEngine;
using System.Collections;

public class TurretScript : MonoBehaviour 
{
	public GameObject b;
	public bool isCopter;
	public bool isPyre;
	public bool isSilver;
	Vector3 eyeOffset;
	Vector3 mousePos;
	float angle;
	int dmg;
	
	public GameObject eye;
	void Start () 
	{
		if(isCopter)
		{
			// Layer 2 lets the fire animation play over lower-layer animations.
			b.GetComponent<Animation>()["a"].layer = 2;
		}
		if(isSilver)
		{
			// Silver turrets play their placement sound locally as soon as they start.
			Au();
		}
	}
	
	[RPC]
	void Set(int dmg)
	{
		// Only the instance whose NetworkView this peer owns runs the burst, so a broadcast Set
		// starts shooting on a single peer. The sound is still sent to all peers.
		if(GetComponent<NetworkView>().isMine)
		{
			GetComponent<NetworkView>().RPC("Au", RPCMode.All);
			this.dmg = dmg;
			StartCoroutine(Shoot());
		}
	}
	[RPC]
	void SetC(int dmg)
	{
		if(GetComponent<NetworkView>().isMine)
		{
			GetComponent<NetworkView>().RPC("Au", RPCMode.All);
			this.dmg = dmg;
			StartCoroutine(ShootC());
		}
	}
	float targetX;
	public GameObject e;
	bool facingRight = false;
	[RPC]
	void SetC2(float x)
	{
		// ShootC later uses the stored x to aim each shot level with the turret. The model turns
		// 180 degrees about y to face right.
		targetX = x;
		if(targetX > transform.position.x)
		{
			facingRight = true;
			e.transform.rotation = Quaternion.Euler(0,180,0);
		}
		else
		{
			facingRight = false;
			e.transform.rotation = Quaternion.Euler(0,0,0);
		}
	}
	[RPC]
	void Au()
	{
		if(isSilver)
		{
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/turretS"), Menuu.soundLevel/10);
		}
		else if(isPyre)
		{
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/turretS"), Menuu.soundLevel/10);
		}
		else
		{
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/turret1"), Menuu.soundLevel/10);
		}
	}
	/// <summary>
	/// Fires four shots 0.2 s apart in the order up, right, down, left. Each is built locally and
	/// no ShootProjectile is sent.
	/// </summary>
	IEnumerator Shoot2()
	{
		yield return new WaitForSeconds(0.5f);
		
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/turret"), Menuu.soundLevel/10);
		Vector3 targ = Vector3.up;
		Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
		GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot400"), transform.position, Quaternion.identity);
		proj.SendMessage("Set", pack);
		
		yield return new WaitForSeconds(0.2f);
		
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/turret"), Menuu.soundLevel/10);
		targ = Vector3.right;
		pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
		proj = (GameObject)Instantiate(Resources.Load("proj/shot400"), transform.position, Quaternion.identity);
		proj.SendMessage("Set", pack);
		
		yield return new WaitForSeconds(0.2f);
		
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/turret"), Menuu.soundLevel/10);
		targ = -Vector3.up;
		pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
		proj = (GameObject)Instantiate(Resources.Load("proj/shot400"), transform.position, Quaternion.identity);
		proj.SendMessage("Set", pack);
		
		yield return new WaitForSeconds(0.2f);
		
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/turret"), Menuu.soundLevel/10);
		targ = -Vector3.right;
		pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
		proj = (GameObject)Instantiate(Resources.Load("proj/shot400"), transform.position, Quaternion.identity);
		proj.SendMessage("Set", pack);
		
		yield return new WaitForSeconds(0.2f);
		
		// Clients stop here; the hide and destroy come only from the server.
		if(Network.isServer)
		{
			yield return new WaitForSeconds(0.2f);
			GetComponent<NetworkView>().RPC("Hide", RPCMode.All);
			yield return new WaitForSeconds(2f);
			Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
			Network.Destroy(gameObject);
		}
	}
	
	[RPC]
	void Anim()
	{
		b.GetComponent<Animation>().Play("a");
	}
	IEnumerator ShootC()
	{
		int shots = 15;
		for(int i = 0; i < shots; i++)
		{
			// For each of the 15 shots: wait 1 s, play the sound and broadcast the fire animation,
			// then fire 0.2 s later so the projectile leaves with the animation.
			yield return new WaitForSeconds(1);
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/pirateshot"), Menuu.soundLevel/10);
			GetComponent<NetworkView>().RPC("Anim", RPCMode.All);
			yield return new WaitForSeconds(0.2f);
			// Direction from the turret to the point at targetX on the turret's height; a turret
			// at (10, 2, 0) with targetX 4 gives (-6, 0, 0).
			Vector3 targ = new Vector3(targetX, transform.position.y,0) - transform.position;
			Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
			GameObject proj = (GameObject)Instantiate(Resources.Load("spec/copterP"), b.transform.position, Quaternion.identity);
			proj.SendMessage("Set", pack);
			// The id 4999 makes ShootProjectile on the other peers spawn the copter projectile
			// from the same b position.
			GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, 4999, targ, dmg);
		}
		yield return new WaitForSeconds(1);
		GetComponent<NetworkView>().RPC("Hide", RPCMode.All);
		yield return new WaitForSeconds(2f);
		Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
		Network.Destroy(gameObject);
	}
	
	IEnumerator Shoot()
	{
		// Five shots by default, three for silver and pyre turrets.
		int shots = 5;
		if(isSilver)
		{
			shots = 3;
		}
		else if(isPyre)
		{
			shots = 3;
		}
		for(int i = 0; i < shots; i++)
		{
			yield return new WaitForSeconds(1);
			if(isSilver)
			{
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/turretS2"), Menuu.soundLevel/10);
			}
			else if(isPyre)
			{
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/turretS2"), Menuu.soundLevel/10);
			}
			else
			{
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/turret"), Menuu.soundLevel/10);
			}
			// Aims at the mouse on the peer running the burst; the resulting vector is sent to the
			// others so they fire the same way.
			Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
			Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
			GameObject proj;
			if(isPyre)
			{
				proj = (GameObject)Instantiate(Resources.Load("spec/pyreh"), transform.position, Quaternion.identity);
			}
			else
			{
				// Every non-pyre turret, not only silver ones, uses the silver projectile here.
				proj = (GameObject)Instantiate(Resources.Load("spec/silversh"), transform.position, Quaternion.identity);
			}
			proj.SendMessage("Set", pack);
			// The id 400 makes ShootProjectile choose the same pyre or silver prefab on the other
			// peers.
			GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, 400, targ, dmg);
		}
		
		// One last wait, then the same ending as ShootC: RemoveRPCs clears the buffered calls for
		// this view before Network.Destroy.
		yield return new WaitForSeconds(1);
		GetComponent<NetworkView>().RPC("Hide", RPCMode.All);
		yield return new WaitForSeconds(2f);
		Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
		Network.Destroy(gameObject);
	}
	[RPC]
	void Hide()
	{
		Instantiate(Resources.Load("ex2"), transform.position, Quaternion.identity);
		// Moves the turret far along z, out of sight, and leaves it alive until the delayed
		// Network.Destroy.
		transform.position = new Vector3(0,0,-500);
	}
	[RPC]
	void ShootProjectile(int id, Vector3 targ, int dmg)
	{
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/turret"), Menuu.soundLevel/10);
		if(id == 1001)
		{

		}
		if(id == 900)
		{
			Instantiate(Resources.Load("爆炸"), transform.position, Quaternion.identity);
		}
		GameObject proj;
		if(id == 301)
		{
			proj = (GameObject)Instantiate(Resources.Load("proj/lightning"), transform.position, Quaternion.identity);
		}
		else if(id == 400)
		{
			if(isPyre)
			{
				proj = (GameObject)Instantiate(Resources.Load("spec/pyreh"), transform.position, Quaternion.identity);
			}
			else
			{
				proj = (GameObject)Instantiate(Resources.Load("spec/silversh"), transform.position, Quaternion.identity);
			}
		}
		else if(id == 4999)
		{
			proj = (GameObject)Instantiate(Resources.Load("spec/copterP"), b.transform.position, Quaternion.identity);
		}
		else
		{
			proj = (GameObject)Instantiate(Resources.Load("proj/shot"+id), transform.position, Quaternion.identity);
		}
		Package2 pack = new Package2(targ, dmg, id,GameScript.MODS[10]);
		proj.SendMessage("Set", pack);
	}
	void Update ()
	{
		if(!isSilver)
		{
			// The vector from the mouse to the eye gives the z rotation through atan2. With the
			// mouse straight left of the eye the offset is (d, 0) and the angle is 0; with the
			// mouse straight below it the angle is 90. Silver turrets skip this.
			eyeOffset = eye.transform.position;
			mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			eyeOffset.z = -20;
			eyeOffset.x = eyeOffset.x - mousePos.x;
			eyeOffset.y = eyeOffset.y - mousePos.y;
			
			angle = Mathf.Atan2(eyeOffset.y , (eyeOffset.x)) * Mathf.Rad2Deg;
			
			eye.transform.localRotation = Quaternion.Euler(new Vector3(0,0,angle));
		}
	}
}
