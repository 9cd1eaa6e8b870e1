/*
 * Controls a demon boss derived from EnemyScript. Only the server runs Behavior, which loops while
 * hp stays above 0. Each round it turns to face the target and randomly picks a move, a sword
 * volley, a bolt or a summon. It starts attacks with RPCs to all peers, so animations, sounds and
 * hazards play everywhere. Update applies the chosen velocity on the server and keeps the body on
 * the z = 0 plane.
 */
using UnityEngine;
using System.Collections;

public class DemonScript : EnemyScript {
	public AudioClip demonswordd, demonprojj;
	public GameObject wing1, wing2;
	public Material wing11, wing21;
	public GameObject head;
	public Material blackHead;
	bool attacking;
	public GameObject[] particle = new GameObject[2];
	float spd = 5;
	Vector3 dir;
	bool moving;
	// Use this for initialization
	void Awake(){
		Camera.main.SendMessage ("Caiusing", SendMessageOptions.DontRequireReceiver);
		// Attack clips sit on layer 1, so they override the idle clip on layer 0 while they play.
		b.GetComponent<Animation>()["i"].layer = 0;
		b.GetComponent<Animation>()["a1"].layer = 1;
		b.GetComponent<Animation>()["a2"].layer = 1;
		drops = new int[3];
		Initialize(35000, 20, 6000, drops, 6000);
		if(GameScript.challengeLevel > 1){
		}
		if(Network.isServer){
			StartCoroutine(Behavior());
		}
	}
	/// <summary>
	/// Applies the same facing rule as the start of each Behavior round.
	/// </summary>
	[RPC]void EE(){
		if(target.transform.position.x > t.position.x){
			e.transform.localRotation = Quaternion.Euler (0, 180, 0);
		}
		else{
			GetComponent<NetworkView>().RPC ("aud", RPCMode.All);
			e.transform.localRotation = Quaternion.Euler(0, 0, 0);
		}
	}
	IEnumerator Behavior(){
		while(hp > 0){
			if(awakened && target != null){
				if(target.transform.position.x > t.position.x){
					e.transform.localRotation = Quaternion.Euler (0, 180, 0);
				}
				else{
					GetComponent<NetworkView>().RPC ("aud", RPCMode.All);
					e.transform.localRotation = Quaternion.Euler(0, 0, 0);
				}
				// Roll ranges from 0 to 11. Values 0–2 (3 in 12) move, 3–6 (4 in 12) fire swords,
				// 7–9 (3 in 12) fire a bolt, and 10–11 (2 in 12) summon.
				int roll = Random.Range (0, 12);
				if(roll < 3){
					yield return new WaitForSeconds(0.5f);
					// One time in four it closes in at speed 3. Otherwise it backs away at speed
					// 8.
					if(Random.Range (0, 4) == 0){
						dir = target.transform.position - t.position;	
						spd = 3;
					}
					else{
						spd = 8;
						dir = t.position - target.transform.position;	
					}
					dir.Normalize();
					moving = true;
				}
				else if(roll < 7){
					int facing = 0;
					if(target.transform.position.x > t.position.x){
						facing = 1;
					}
					else{
						facing = -1;
					}
					GetComponent<NetworkView>().RPC ("Swords", RPCMode.All, facing);
					dir = target.transform.position - t.position;	
					spd = 5;
					dir.Normalize();
					moving = true;
					yield return new WaitForSeconds(2);
				}
				else if(roll < 10){
					int facing = 0;
					if(target.transform.position.x > t.position.x){
						facing = 1;
					}
					else{
						facing = -1;
					}
					dir = target.transform.position - t.position;	
					spd = 8;
					dir.Normalize();
					moving = true;
					GetComponent<NetworkView>().RPC ("Bolt", RPCMode.All, facing);
					yield return new WaitForSeconds(2);
				}
				else{
					int facing = 0;
					if(target.transform.position.x > t.position.x){
						facing = 1;
					}
					else{
						facing = -1;
					}
					r.velocity = new Vector3(0, 0, 0);
					GetComponent<NetworkView>().RPC ("Summon", RPCMode.All, facing);
					yield return new WaitForSeconds(2);
				}
			}
			// Movement lasts through this wait and is then switched off, so each dash or retreat
			// ends after one second plus any attack wait.
			yield return new WaitForSeconds(1);
			moving = false;
		}
	}
	[RPC]void Swords(int f){
		StartCoroutine(Swords2(f));
	}
	/// <summary>
	/// After a one-second charge, it drops four swords 15 units above the demon, 0.5 seconds apart,
	/// each told its direction f.
	/// </summary>
	IEnumerator Swords2(int f){
		particle[1].gameObject.SetActive(true);
		b.GetComponent<Animation>()["a1"].speed = 1;
		b.GetComponent<Animation>().Play ("a1");
		yield return new WaitForSeconds(1);
		particle[1].gameObject.SetActive(false);
		GetComponent<AudioSource>().PlayOneShot(demonswordd, Menuu.soundLevel/10f);
		GameObject pr = Instantiate (Resources.Load("haz/demonsword"), new Vector3(t.position.x, t.position.y + 15, 0), Quaternion.identity) as GameObject;
		pr.SendMessage("Sett", f);
		yield return new WaitForSeconds(0.5f);
		GetComponent<AudioSource>().PlayOneShot(demonswordd, Menuu.soundLevel/10f);
		pr = Instantiate (Resources.Load("haz/demonsword"), new Vector3(t.position.x, t.position.y + 15, 0), Quaternion.identity) as GameObject;
		pr.SendMessage("Sett", f);
		yield return new WaitForSeconds(0.5f);
		GetComponent<AudioSource>().PlayOneShot(demonswordd, Menuu.soundLevel/10f);
		pr = Instantiate (Resources.Load("haz/demonsword"), new Vector3(t.position.x, t.position.y + 15, 0), Quaternion.identity) as GameObject;
		pr.SendMessage("Sett", f);
		yield return new WaitForSeconds(0.5f);
		GetComponent<AudioSource>().PlayOneShot(demonswordd, Menuu.soundLevel/10f);
		pr = Instantiate (Resources.Load("haz/demonsword"), new Vector3(t.position.x, t.position.y + 15, 0), Quaternion.identity) as GameObject;
		pr.SendMessage("Sett", f);
		yield return new WaitForSeconds(2);
	}
	[RPC]void Bolt(int f){
		StartCoroutine(Bolt2(f));
	}
	IEnumerator Bolt2(int f){
		particle[0].gameObject.SetActive(true);
		// Speed -1 with time set to the clip length plays "a1" backwards from its end.
		b.GetComponent<Animation>()["a1"].speed = -1;
		b.GetComponent<Animation>()["a1"].time = b.GetComponent<Animation>()["a1"].length;
		b.GetComponent<Animation>().Play ("a1");
		yield return new WaitForSeconds(0.6f);
		GetComponent<AudioSource>().PlayOneShot(demonprojj, Menuu.soundLevel/10f);
		GameObject proj = Instantiate (Resources.Load("proj/demonProj"), new Vector3(t.position.x, t.position.y, 0), Quaternion.identity) as GameObject;
		// The projectile is aimed at a point 5 units to the side given by f.
		proj.SendMessage("SetDemon", new Vector3(t.position.x + f*5, t.position.y, 0));
		yield return new WaitForSeconds(2);
		particle[0].gameObject.SetActive(false);
	}
	[RPC]void Summon(int f){
		StartCoroutine(Summon2(f));
	}
	IEnumerator Summon2(int f){
		particle[0].gameObject.SetActive(true);
		particle[1].gameObject.SetActive(true);
		b.GetComponent<Animation>().Play ("a2");
		yield return new WaitForSeconds(1);
		GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/demonsl") as AudioClip, Menuu.soundLevel/10f);
		// Only the server spawns the minion through Network.Instantiate, so one copy exists on all
		// peers. The effects around it play on every peer.
		if(Network.isServer){
			Network.Instantiate(Resources.Load("e/demonsliver"), t.position, Quaternion.identity, 0);
		}
		particle[0].gameObject.SetActive(false);
		particle[1].gameObject.SetActive(false);
	}
	// Update is called once per frame
	void Update () {
		t.position = new Vector3(t.position.x, t.position.y, 0);
		if(Network.isServer){
			if(target && awakened && moving  && !knocking){
				r.velocity = dir * spd;
			}
		}
	}
}
