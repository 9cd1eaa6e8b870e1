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
		if (!spawned) {
			spawned = true;
			
			if (Network.isServer) {
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/ancientB"), Menuu.soundLevel/10f);
				SpawnW();
			}
			else {
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/ancientB"), Menuu.soundLevel/10f);
				gameObject.GetComponent<NetworkView>().RPC("SpawnW", RPCMode.Server);
				GetComponent<Animation>().Play();
			}
		}
	}
	
	[RPC] void SpawnW () {
		if (!spawning) {
		spawning = true;
		int r = Random.Range(0,3);
		if (r == 0) {
 		StartCoroutine(F());
 		}
 		else {
 		StartCoroutine(M());
 		}
		spawned = true;
		}
	}
	
	private IEnumerator F () {
		GetComponent<Animation>().Play();
		yield return new WaitForSeconds(1);
		Network.Instantiate(Resources.Load("e/ancientWorm"), transform.position, UnityEngine.Quaternion.identity, 0);
		spawned = true;
	}
	
	private IEnumerator M () {
		GetComponent<Animation>().Play();
		GetComponent<NetworkView>().RPC("DropLocal", RPCMode.All);
		spawned = true;
		yield return null;
	}
	
	[RPC] void DropLocal () {
		Item lootid = new Item(57, Random.Range(1,5), Random.Range(5, 35), 0,0, new int[] {0,0,0}, new int[] {0,0,0});
		int[] loott = new int[] {lootid.id, lootid.q, lootid.exp, lootid.tier, lootid.corrupted, lootid.aspect[0], lootid.aspect[1], lootid.aspect[2], lootid.aspectLvl[0], lootid.aspectLvl[1], lootid.aspectLvl[2]};
		UnityEngine.GameObject newAsset = Instantiate(Resources.Load("i3"), transform.position, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
		newAsset.SendMessage("InitL", loott);
		
		Item lootid2 = new Item(57, Random.Range(1,5), Random.Range(5, 35), 0,0, new int[] {0,0,0}, new int[] {0,0,0});
		int[] loott2 = new int[] {lootid2.id, lootid2.q, lootid2.exp, lootid2.tier, lootid2.corrupted, lootid2.aspect[0], lootid2.aspect[1], lootid2.aspect[2], lootid2.aspectLvl[0], lootid2.aspectLvl[1], lootid2.aspectLvl[2]};
		UnityEngine.GameObject newAsset2 = Instantiate(Resources.Load("i3"), transform.position, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
		newAsset2.SendMessage("InitL", loott2);
		
		Item lootid3 = new Item(57, Random.Range(1,5), Random.Range(5, 35), 0,0, new int[] {0,0,0}, new int[] {0,0,0});
		int[] loott3 = new int[] {lootid3.id, lootid3.q, lootid3.exp, lootid3.tier, lootid3.corrupted, lootid3.aspect[0], lootid3.aspect[1], lootid3.aspect[2], lootid3.aspectLvl[0], lootid3.aspectLvl[1], lootid3.aspectLvl[2]};
		UnityEngine.GameObject newAsset3 = Instantiate(Resources.Load("i3"), transform.position, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
		newAsset3.SendMessage("InitL", loott3);
		
	}
	
}
