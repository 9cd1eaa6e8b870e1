/*
 * When a locally owned object on layer 8 enters the trigger, the building plays a sound once and
 * asks the server, directly or by RPC, to pick an outcome. The server picks only once. A
 * one-in-three chance raises a networked worm after the building animation; otherwise every peer
 * drops three local loot items. The face material switches when challengeLevel is above zero.
 */
using System.Collections;
using UnityEngine;

public class AncientBuilding : UnityEngine.MonoBehaviour {

	public UnityEngine.GameObject face;
	public UnityEngine.Material face1;
	
	private bool spawning;
	private bool spawned;

	void Awake () {
		if (GameScript.challengeLevel > 0) {
			face.GetComponent<Renderer>().material = face1;
		}
	}
	
	void OnTriggerEnter (UnityEngine.Collider c) {
		if (c.gameObject.layer == 8) {
		if(c.gameObject.GetComponent<NetworkView>().viewID.isMine){
				SpawnWorm();
			}
			
		}
	}
	
	void SpawnWorm () {
		// spawned stops repeat triggers on this peer; spawning separately stops the server from
		// handling more than one request.
		if (!spawned) {
			spawned = true;
			
			if (Network.isServer) {
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/ancientB"), Menuu.soundLevel/10f);
				SpawnW();
			}
			else {
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/ancientB"), Menuu.soundLevel/10f);
				gameObject.GetComponent<NetworkView>().RPC("SpawnW", RPCMode.Server);
				// Animation.Play is local, so the client starts its own copy; the server plays its
				// copy in RaiseWorm or DropLoot.
				GetComponent<Animation>().Play();
			}
		}
	}
	
	[RPC] void SpawnW () {
		if (!spawning) {
		spawning = true;
		// Random.Range(0,3) gives 0, 1 or 2, so the worm appears one time in three.
		int r = Random.Range(0,3);
		if (r == 0) {
 		StartCoroutine(RaiseWorm());
 		}
 		else {
 		StartCoroutine(DropLoot());
 		}
		spawned = true;
		}
	}
	
	private IEnumerator RaiseWorm () {
		GetComponent<Animation>().Play();
		yield return new WaitForSeconds(1);
		Network.Instantiate(Resources.Load("e/ancientWorm"), transform.position, UnityEngine.Quaternion.identity, 0);
		spawned = true;
	}
	
	private IEnumerator DropLoot () {
		GetComponent<Animation>().Play();
		// DropLocal runs on every peer, including this one, and each peer rolls its own
		// quantities.
		GetComponent<NetworkView>().RPC("DropLocal", RPCMode.All);
		spawned = true;
		yield return null;
	}
	
	[RPC] void DropLocal () {
		// Item 57 gets quantity 1 to 4 and exp 5 to 34. For InitL, the array packs the fields in
		// the order id, q, exp, tier, corrupted, three aspects, then three aspect levels.
		Item loot = new Item(57, Random.Range(1,5), Random.Range(5, 35), 0,0, new int[] {0,0,0}, new int[] {0,0,0});
		int[] lootInfo = new int[] {loot.id, loot.q, loot.exp, loot.tier, loot.corrupted, loot.aspect[0], loot.aspect[1], loot.aspect[2], loot.aspectLvl[0], loot.aspectLvl[1], loot.aspectLvl[2]};
		UnityEngine.GameObject lootDrop = Instantiate(Resources.Load("i3"), transform.position, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
		lootDrop.SendMessage("InitL", lootInfo);
		
		Item loot2 = new Item(57, Random.Range(1,5), Random.Range(5, 35), 0,0, new int[] {0,0,0}, new int[] {0,0,0});
		int[] lootInfo2 = new int[] {loot2.id, loot2.q, loot2.exp, loot2.tier, loot2.corrupted, loot2.aspect[0], loot2.aspect[1], loot2.aspect[2], loot2.aspectLvl[0], loot2.aspectLvl[1], loot2.aspectLvl[2]};
		UnityEngine.GameObject lootDrop2 = Instantiate(Resources.Load("i3"), transform.position, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
		lootDrop2.SendMessage("InitL", lootInfo2);
		
		Item loot3 = new Item(57, Random.Range(1,5), Random.Range(5, 35), 0,0, new int[] {0,0,0}, new int[] {0,0,0});
		int[] lootInfo3 = new int[] {loot3.id, loot3.q, loot3.exp, loot3.tier, loot3.corrupted, loot3.aspect[0], loot3.aspect[1], loot3.aspect[2], loot3.aspectLvl[0], loot3.aspectLvl[1], loot3.aspectLvl[2]};
		UnityEngine.GameObject lootDrop3 = Instantiate(Resources.Load("i3"), transform.position, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
		lootDrop3.SendMessage("InitL", lootInfo3);
		
	}
	
}
