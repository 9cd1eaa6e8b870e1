/*
 * Boss enemy whose server runs a Behavior loop that picks one of four moves per cycle and
 * broadcasts attack effects by RPC. Behavior only sets dir, spd and moving, and Update turns them
 * into r.velocity on the server. Swords, Bolt and Summon each start a coroutine on every peer that
 * receives them; the coroutine plays the animation and sound and spawns projectiles.
 */
using UnityEngine;
using System.Collections;

public class LennyBoss : EnemyScript {

	private bool attacking;
	private Vector3 dir;
	private bool moving;
	private float spd = 5;	
	
	public AudioClip demonswordd;
	public AudioClip demonprojj;

	public GameObject[] particle = new GameObject[2];
	
	public GameObject wing1, wing2;
	public Material wing11, wing21;
	public GameObject head;
	public Material blackHead;
	
	void Awake(){
		
		GameObject.Find("musicBox").gameObject.SendMessage("Final");
		
		// The clips sit on separate layers so that "a" takes precedence over "i" while both play.
		b.GetComponent<Animation>()["i"].layer = 0;
		b.GetComponent<Animation>()["a"].layer = 1;
		
		// A fresh int[3] holds zeros, so this boss passes three zero entries to Initialize.
		drops = new int[3];
		
		
		Initialize( 35000, 20, 6000, drops, 6000);
		
		if (Network.isServer) {
			StartCoroutine( Behavior());
		}
	}
	
	/// <summary>
	/// Turns e to face target along x: 180 degrees about y when target is to the right, 0
	/// otherwise. In the left-facing case it also broadcasts aud to all peers.
	/// </summary>
	[RPC]
	private void EE(){
		if (target.transform.position.x > t.position.x) {
			e.transform.localRotation = Quaternion.Euler(0, 180, 0); 
		} else {
			GetComponent<NetworkView>().RPC("aud", RPCMode.All);
			e.transform.localRotation = Quaternion.Euler(0, 0, 0); 
		}
	}
	
	/// <summary>
	/// Loops until hp is zero or below. Each pass ends with a one-second wait and then clears
	/// moving, so every move lasts until that final wait ends.
	/// </summary>
	IEnumerator Behavior(){
		while( hp > 0){
			if (target != null) {
				if (target.transform.position.x > t.position.x) {
					e.transform.localRotation = Quaternion.Euler(0, 180, 0); 
				} else {
					GetComponent<NetworkView>().RPC("aud", RPCMode.All);
					e.transform.localRotation = Quaternion.Euler(0, 0, 0); 
				}
				
				// Range(0, 12) gives 0 to 11, so the branches below take 3, 4, 3 and 2 of the
				// twelve outcomes. For example, roll 5 falls in the second branch and fires
				// Swords.
				int roll = Random.Range(0, 12);
				if( roll < 3) {
					yield return new WaitForSeconds( 0.5f );
					// After a half-second pause, one time in four charges toward target at speed
					// 16; otherwise the boss drifts away from target at speed 2.
					if( Random.Range(0, 4) == 0) {
						dir = target.transform.position - t.position;
						spd = 16; 
					} else {
						spd = 2;
						dir = t.position - target.transform.position;
					}
					
					dir.Normalize(); 
					moving = true;
					
				} 					
				else if( roll < 7)
				{				
					int facing = 0;
					if (target.transform.position.x > t.position.x) {
						facing = 1;
					} else {
						facing = -1;
					}
					GetComponent<NetworkView>().RPC("Swords", RPCMode.All, facing);
					dir = target.transform.position - t.position;
					spd = 5;
					dir.Normalize(); 
					moving = true;
					yield return new WaitForSeconds( 1 );
					
				}
				else if( roll < 10)
				{
					int facing = 0;
					if (target.transform.position.x > t.position.x) {
						facing = 1;
					} else {
						facing = -1;
					}
					dir = target.transform.position - t.position;
					spd = 8;
					dir.Normalize(); 
					moving = true;
					GetComponent<NetworkView>().RPC("Bolt", RPCMode.All, facing);
					yield return new WaitForSeconds( 1 );
				}
				
				else
				{
					yield return new WaitForSeconds( 0.5f );
					dir = target.transform.position - t.position;
					spd = 16;
					dir.Normalize(); 
					moving = true;
					yield return new WaitForSeconds( 1 );
					
				}
				
			}
			yield return new WaitForSeconds( 1 );
			moving = false;
			
		}
	}
	
	[RPC]
	private void Swords(int f){
		StartCoroutine( Swords2( f ) );
	}
	
	IEnumerator Swords2(int f){
		b.GetComponent<Animation>()["a"].speed = -1;
		b.GetComponent<Animation>()["a"].time = b.GetComponent<Animation>()["a"].length;
		b.GetComponent<Animation>().Play("a");
		b.GetComponent<Animation>().Play("a");
		yield return new WaitForSeconds(0.6f);
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/lenny1"), Menuu.soundLevel/10);
		
		// Plain Instantiate, not Network.Instantiate. Because Swords goes to RPCMode.All, each
		// peer spawns its own local copy at the boss's x and y with z forced to 0.
		GameObject proj = (GameObject)Instantiate( Resources.Load("proj/lennyS" ), new Vector3( t.position.x, t.position.y, 0), Quaternion.identity); 
	}
	
	[RPC]
	private void Bolt(int f){
		StartCoroutine( Bolt2( f ) );
	}
	
	IEnumerator Bolt2(int f){
		b.GetComponent<Animation>()["a"].speed = 1;
		b.GetComponent<Animation>().Play("a");
		yield return new WaitForSeconds(1.5f);
		// The volley fires only if target is still set on this peer after the 1.5-second wind-up.
		// Each of the three shots, spawned 0.3 seconds apart, is given target's position at the
		// moment it spawns.
		if( target ) {
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/lenny2"), Menuu.soundLevel/10);
			GameObject proj = (GameObject)Instantiate( Resources.Load("proj/lennyProj" ), new Vector3( t.position.x, t.position.y, 0), Quaternion.identity); 
			proj.SendMessage("EnemySet", target.transform.position);
			yield return new WaitForSeconds(0.3f);
			
			proj = (GameObject)Instantiate( Resources.Load("proj/lennyProj" ), new Vector3( t.position.x, t.position.y, 0), Quaternion.identity); 
			proj.SendMessage("EnemySet", target.transform.position);
			yield return new WaitForSeconds(0.3f);
			
			proj = (GameObject)Instantiate( Resources.Load("proj/lennyProj" ), new Vector3( t.position.x, t.position.y, 0), Quaternion.identity); 
			proj.SendMessage("EnemySet", target.transform.position);
		}
		yield return new WaitForSeconds(1f);
	}
	
	[RPC]
	private void Summon(int f){
		StartCoroutine( Summon2( f ) );
	}
	
	
	IEnumerator Summon2(int f){
		b.GetComponent<Animation>().Play("a");
		yield return new WaitForSeconds( 1 );
		
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/demonsl"), Menuu.soundLevel/10);
		// The sound plays on every receiving peer, but only the server calls Network.Instantiate,
		// so each Summon yields one networked copy rather than one per peer.
		if (Network.isServer) {
			Network.Instantiate(Resources.Load("e/demonsliver"), t.position, Quaternion.identity, 0);		
		}
	}
	
	void OnDestroy(){
		if (dead) {
			Camera.main.GetComponent<NetworkView>().RPC("dVict1", RPCMode.All);
		}
	}
	
	void Update(){
		// Forces z to 0 every frame on every peer. Velocity is applied only on the server, and
		// only while target is set, moving is true and knocking is false.
		t.position = new Vector3(t.position.x, t.position.y, 0);
		if (Network.isServer) {
			if (target) {
				if (moving && !knocking) {
					r.velocity = dir * spd; 
				}
			}
		}
	}	

}
