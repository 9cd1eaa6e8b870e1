/*
 * Runs one segment of a networked boss worm whose main head holds all health and steers on the
 * server, while segments with a parent follow it on every peer. Awake scales hp and exp by the
 * challenge level, then starts a steering loop and, on the server, a meteorite-shooting loop. Hits
 * on any segment reach the main head's TD. There, damage is zeroed until five primes let one hit
 * open a 30 second weak window. At zero hp, every peer runs DropLocal, the other peers hide the
 * worm and the local Die sequence pushes the parts away.
 */
using UnityEngine;
using System.Collections;

public class DestroyerTrue : MonoBehaviour {
	/// <summary>
	/// Counted by prime while not weak; once it reaches 5, the next TD hit lands and starts the
	/// weak window.
	/// </summary>
	int primed;
	/// <summary>
	/// While true, TD applies damage; otherwise damage is zeroed unless the hit is the one that
	/// opens the window.
	/// </summary>
	bool weak;
	public Material body1;
	public Material head1;
	public GameObject bodyp;
	public GameObject headp;
	public bool isLava;
	void Awake(){
		GameObject.Find ("musicBox").gameObject.SendMessage ("Final");
		int bonus = GameScript.challengeLevel;
		// The hp field starts at 50000, so challenge level 3 gives 56000 hp and 11500 exp.
		hp += bonus * 2000;
		exp += bonus * 500;
		r = GetComponent<Rigidbody> ();
		t = transform;
		// Followers steer on every peer because Update moves them locally; the parentless head
		// steers only on the server.
		if (parent) {
			StartCoroutine (UpdateTarget ());
		}else{
			if(Network.isServer){
				StartCoroutine (UpdateTarget ());
			}
		}
		if(Network.isServer){
			StartCoroutine(Shoot());
		}
	}
	[RPC]
	void Au(){
		AudioClip aud = Resources.Load ("Au/des") as AudioClip;
		GetComponent <AudioSource>().PlayOneShot (aud, Menuu.soundLevel/10f);
	}
	IEnumerator Shoot(){
		while(true){
			yield return new WaitForSeconds(0.5f);
			// A one in five chance per half-second tick. The body stops, waits 0.5 s, plays the
			// sound on all peers and spawns a networked meteorite. It then pauses 1.0 to 1.8 s,
			// since the integer range gives 5 to 9 times 0.2.
			if(Random.Range (0, 5) == 0){
				r.velocity = new Vector3(0, 0, 0);
				// The integer range -100..100 picks a point within 100 units of the segment in x
				// and y, at z 0.
				Vector3 targetPos = new Vector3(transform.position.x + Random.Range (-100, 101), t.position.y + Random.Range (-100, 101), 0);
				yield return new WaitForSeconds(0.5f);
				GetComponent<NetworkView>().RPC ("Au", RPCMode.All, new object[0]);
				GameObject p = Network.Instantiate(Resources.Load("proj/meteorite"), t.position, Quaternion.identity, 0) as GameObject;
				p.SendMessage("EnemySet", targetPos, SendMessageOptions.DontRequireReceiver);
				yield return new WaitForSeconds(Random.Range(5, 10) * 0.2f);
			}
		}
	}
	/// <summary>
	/// Recomputes the heading in screen space, every 0.08 s for followers and every 1.5 to 2.7 s
	/// for the head.
	/// </summary>
	IEnumerator UpdateTarget(){
		float interval = 1f;
		if (parent) {
			interval = 0.08f;
		} else {
			interval = 2.5f;
		}
		while(true){
			pos = Camera.main.WorldToScreenPoint(transform.position);
			if(parent){
				dir = (Camera.main.WorldToScreenPoint(parent.transform.position)) - pos;
			}else{
				if(target){
					dir = (Camera.main.WorldToScreenPoint(target.position) - pos);
				}else{
					// With no target, dir is the screen position itself, so the head turns along
					// the line from the screen origin to itself.
					dir = pos;
				}
			}
			// The rotation about Z aligns local right with dir, which is the axis Translate moves
			// along in Update.
			angle = (Mathf.Atan2(dir.y, dir.x)) * Mathf.Rad2Deg;
			targetRotation = Quaternion.AngleAxis(angle, Vector3.forward);
			// An integer from 2 to 5 that sets how fast Update lerps toward targetRotation.
			turnValue = Random.Range(2, 6);
			if(!parent){
				interval = Random.Range(5,10) * 0.3f;
			}
			yield return new WaitForSeconds(interval);
		}
	}
	void SetTarget(GameObject g){
		target = g.transform;
	}
	void Update() {
		if(!dying){
			if(parent){
				if(!boosting){
					transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, turnValue * Time.deltaTime);
				}
				if(!parent){
					transform.Translate(Vector3.right * speed * Time.deltaTime);
				}else{
					// Followers close a fraction of the gap to their parent each frame, scaled by
					// 3 times the frame time.
					transform.position = Vector3.Lerp(transform.position, parent.transform.position, 3f * Time.deltaTime);
				}
			}else{
				if(Network.isServer){
					if(!boosting){
						transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, turnValue * Time.deltaTime);
					}
					if(!parent){
						transform.Translate(Vector3.right * speed * Time.deltaTime);
					}else{
						transform.position = Vector3.Lerp(transform.position, parent.transform.position, 0.3f * Time.deltaTime);
					}
				}
			}
		}
	}
	public bool isMainHead;
	public GameObject mainHead;
	public bool isHead;
	public GameObject parent;
	int enemyID = 6;
	public int exp = 10000;
	Transform target;
	Vector3 pos;
	Vector3 dir;
	float angle;
	Quaternion targetRotation;
	bool boosting;
	float turnValue;
	/// <summary>
	/// Only the main head counts primes, and only outside the weak window; the hit sound plays
	/// locally.
	/// </summary>
	void prime(){
		if(!weak && isMainHead){
			primed++;
			AudioClip aud = Resources.Load ("Au/deshit") as AudioClip;
			GetComponent <AudioSource>().PlayOneShot (aud, Menuu.soundLevel/10f);
		}
	}
	public GameObject[] wormPart = new GameObject[5];
	[RPC]
	void Ch0(int a){
		for(int i=1; i<10; i++){
			wormPart[i].SendMessage("Ch", a);
		}
	}
	void Ch(int a){
		if(a == 0){
			bodyp.GetComponent<Renderer>().material = body1;
		}else{
			bodyp.GetComponent<Renderer>().material = head1;
		}
	}
	/// <summary>
	/// Switches the materials for 30 s, then restores them, clears primed and sends BOSS 11, the
	/// counterpart of the BOSS 10 sent when the window opens.
	/// </summary>
	IEnumerator EndWeakness(){
		GetComponent<NetworkView>().RPC ("Ch0", RPCMode.All, new object[]{1});
		weak = true;
		yield return new WaitForSeconds(30f);
		weak = false;
		GetComponent<NetworkView>().RPC ("Ch0", RPCMode.All, new object[]{0});
		primed = 0;
		Camera.main.gameObject.GetComponent<NetworkView>().RPC ("BOSS", RPCMode.All, new object[]{11});
	}
	[RPC]
	void TD(float[] pack){
		// pack[0] is truncated to an int. With primed at 3, the damage becomes 0; at 5, this hit
		// lands in full and opens the window.
		int damage = (int)pack[0];
		if(!weak){
			if(primed >= 5){
				primed = 0;
				weak = true;
				StartCoroutine(EndWeakness());
				Camera.main.gameObject.GetComponent<NetworkView>().RPC ("BOSS", RPCMode.All, new object[]{10});
			}else{
				damage = 0;
			}
		}else{
			AudioClip aud = Resources.Load ("Au/deshit") as AudioClip;
			GetComponent <AudioSource>().PlayOneShot (aud, Menuu.soundLevel/10f);
		}
		// Only the main head tracks hp; other segments forward the whole pack, so the weakness
		// check runs again on the head's own state.
		if(isMainHead){
		if(!dying){
		GetComponent<NetworkView>().RPC ("TDTEXT", RPCMode.All, new object[]{damage});
		print("生命值"+hp+"伤害"+damage);
		hp-=damage;
		
		// The dying flag stops a second death. Drops roll on all peers, the other peers hide the
		// worm, and this instance runs Die.
		if (hp <= 0) {
		Camera.main.GetComponent<NetworkView>().RPC ("dVict", RPCMode.All);
		dying = true;
		DropItems();
		GetComponent<NetworkView>().RPC ("Hide", RPCMode.Others);
		StartCoroutine (Die ());
		}
		}
		}else{
		mainHead.SendMessage ("TD", pack);
		}
	}
	void DropItems(){
		GetComponent<NetworkView>().RPC ("DropLocal", RPCMode.All);
	}
	[RPC]
	void DropLocal(){
		GameObject.Find ("musicBox").gameObject.SendMessage ("Cease");
		if(enemyID > 0){
			Camera.main.SendMessage ("EnemyID", enemyID);
		}
		if(enemyID != 0 && Random.Range (0, 75) == 0){
			Camera.main.SendMessage("AUDSPEC", SendMessageOptions.DontRequireReceiver);
			int[] card = {2500 + enemyID, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0};
			GameObject cardDrop = Instantiate (Resources.Load ("i3"), t.position, Quaternion.identity) as GameObject;
			cardDrop.SendMessage ("InitL", card);
		}
		if(isLava){
			// The lava variant uses larger ranges, for example 500 to 1999 plus 50 per challenge
			// level, because the upper bound is exclusive.
			int[] cash = {52, Random.Range (500, 2000) + GameScript.challengeLevel * 50, 0, 0, 0, 0, 0, 0, 0, 0, 0};
			GameObject cashDrop = Instantiate (Resources.Load ("i3"), t.position, Quaternion.identity) as GameObject;
			cashDrop.SendMessage ("InitL", cash);
			int[] scrap = {57, Random.Range (500, 1500) + GameScript.challengeLevel * 50, 0, 0, 0, 0, 0, 0, 0, 0, 0};
			GameObject scrapDrop = Instantiate (Resources.Load ("i3"), t.position, Quaternion.identity) as GameObject;
			scrapDrop.SendMessage ("InitL", scrap);
		}else{
			int[] cash = {52, Random.Range (50, 200) + GameScript.challengeLevel * 50, 0, 0, 0, 0, 0, 0, 0, 0, 0};
			GameObject cashDrop = Instantiate (Resources.Load ("i3"), t.position, Quaternion.identity) as GameObject;
			cashDrop.SendMessage ("InitL", cash);
			int[] scrap = {57, Random.Range (50, 150) + GameScript.challengeLevel * 50, 0, 0, 0, 0, 0, 0, 0, 0, 0};
			GameObject scrapDrop = Instantiate (Resources.Load ("i3"), t.position, Quaternion.identity) as GameObject;
			scrapDrop.SendMessage ("InitL", scrap);
		}
		// Splits exp greedily into orbs. For 1300, that is exp7 (300 left), exp6 (50), exp4 twice
		// (10), exp1 (5), then five exp0, ending exactly at 0. The strict > leaves a remainder for
		// smaller orbs.
		while(exp > 0){
			if(exp - 1000 > 0){
				exp-=1000;
				Instantiate(Resources.Load ("exp/exp7"), t.position, Quaternion.identity);
			}else if(exp - 250 > 0){
				exp-=250;
				Instantiate(Resources.Load ("exp/exp6"), t.position, Quaternion.identity);
			}else if(exp - 60 > 0){
				exp-=60;
				Instantiate(Resources.Load ("exp/exp5"), t.position, Quaternion.identity);
			}else if(exp - 20 > 0){
				exp-=20;
				Instantiate(Resources.Load ("exp/exp4"), t.position, Quaternion.identity);
			}else if(exp - 15 > 0){
				exp-=15;
				Instantiate(Resources.Load ("exp/exp3"), t.position, Quaternion.identity);
			}else if(exp - 10 > 0){
				exp-=10;
				Instantiate(Resources.Load ("exp/exp2"), t.position, Quaternion.identity);
			}else if(exp - 5 > 0){
				exp-=5;
				Instantiate(Resources.Load ("exp/exp1"), t.position, Quaternion.identity);
			}else{
				exp-=1;
				Instantiate(Resources.Load ("exp/exp0"), t.position, Quaternion.identity);
			}
		}
		if(isLava){
		}else{
		// Two independent one-in-twenty rolls, both skipped for the lava variant.
		if(Random.Range (0, 20) == 0){
			AudioClip aud = Resources.Load ("Au/glitter") as AudioClip;
			GetComponent <AudioSource>().PlayOneShot (aud, Menuu.soundLevel/10f);
			int[] loot = {398, 1, 0, GetRandomTier(), 0, 0, 0, 0, 0, 0, 0};
			GameObject lootDrop = Instantiate (Resources.Load ("i3"), t.position, Quaternion.identity) as GameObject;
			lootDrop.SendMessage ("InitL", loot);
		}
		if(Random.Range (0, 20) == 0){
			AudioClip aud = Resources.Load ("Au/glitter") as AudioClip;
			GetComponent <AudioSource>().PlayOneShot (aud, Menuu.soundLevel/10f);
			int[] loot = {726, 1, 0, GetRandomTier(), 0, 0, 0, 0, 0, 0, 0};
			GameObject lootDrop = Instantiate (Resources.Load ("i3"), t.position, Quaternion.identity) as GameObject;
			lootDrop.SendMessage ("InitL", loot);
		}
		}

		if(GameScript.challengeLevel > 0){
			// The chance is 5 percent per challenge level, so level 4 gives 20 percent; the item
			// id falls in 201..224.
			if(Random.Range (0, 100) < (GameScript.challengeLevel * 5)){
				Camera.main.SendMessage("AUDSPEC2", SendMessageOptions.DontRequireReceiver);
				int[] rare = {Random.Range (201, 225), 1, 0, 0, 0, 0, 0, 0, 0, 0, 0};
				GameObject rareDrop = Instantiate (Resources.Load ("i3"), t.position, Quaternion.identity) as GameObject;
				rareDrop.SendMessage ("InitL", rare);
			}if(Random.Range (0, 100) < (GameScript.challengeLevel) * 3){
				Camera.main.SendMessage("AUDSPEC3", SendMessageOptions.DontRequireReceiver);
				int[] rare = {Random.Range (86, 89), 1, 0, 0, 0, 0, 0, 0, 0, 0, 0};
				GameObject rareDrop = Instantiate (Resources.Load ("i3"), t.position, Quaternion.identity) as GameObject;
				rareDrop.SendMessage ("InitL", rare);
			}
		}
	}
	/// <summary>
	/// The 0..99 roll is lowered by 2 per level. At level 0, tier 3 takes 1 percent, tier 2 5
	/// percent and tier 1 10 percent. At level 5, tier 3 covers rolls 0..10, or 11 percent.
	/// </summary>
	int GetRandomTier(){
		int r = Random.Range (0, 100);
		r-=GameScript.challengeLevel * 2;
		int tier = 0;
		if(r < 1){
			tier = 3;
		}else if(r < 6){
			tier = 2;
		}else if(r < 16){
			tier = 1;
		}else{
			tier = 0;
		}
		return tier;
	}
	int hp = 50000;
	[RPC]
	void Hide(){
		dying = true;
		transform.position = new Vector3(t.position.x, t.position.y, -500f);
		for(int i=1; i<10; i++){
			wormPart[i].transform.position = new Vector3(t.position.x, t.position.y, -500f);
		}
	}
	void K(){

	}
		[RPC]
		void TDTEXT(int a){
			GameObject g = Instantiate (Resources.Load ("txt"), transform.position, Quaternion.Euler (0, 0, 0)) as GameObject;
			g.SendMessage ("Init", a);
		}
		/// <summary>
		/// A staged removal: the head moves off the plane after 0.5 s and the segments a second
		/// later. After 3 more seconds, wormDisassemble receives Die.
		/// </summary>
		IEnumerator Die(){
		yield return new WaitForSeconds(0.5f);
		transform.position = new Vector3(t.position.x, t.position.y, -500f);
		yield return new WaitForSeconds(1);
		for(int i=1; i<10; i++){
		if(wormPart[i]){
		wormPart[i].transform.position = new Vector3(wormPart[i].transform.position.x, wormPart[i].transform.position.y, -500f);
		}
		}
		yield return new WaitForSeconds(3);
		wormDisassemble.SendMessage ("Die");
		}
		/// <summary>
		/// Clears buffered RPCs before each network destroy so joining peers do not replay them,
		/// and increments characterStat[9].
		/// </summary>
		void Exile(){
			for(int i = 1; i < 10; i++){
				Network.RemoveRPCs(wormPart[i].GetComponent<NetworkView>().viewID);
				Network.Destroy(wormPart[i]);
			}
			Menuu.characterStat[9]++;
			Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
			Network.Destroy(gameObject);
		}
		/// <summary>
		/// For 0.2 s, turning is suspended in Update and speed rises to 25; it then settles at 15.
		/// </summary>
		IEnumerator Boost(){
			boosting = true;
			speed = 25f;
			yield return new WaitForSeconds(0.2f);
			speed = 15f;
			boosting = false;
		}
		/// <summary>
		/// A server-side removal of the main head that skips the drops and the victory message but
		/// still hides it and runs Die.
		/// </summary>
		void Wipe(){
		if(Network.isServer){
		if(isMainHead){
		if(!dying){
		dying = true;
		GetComponent<NetworkView>().RPC ("Hide", RPCMode.Others);
		StartCoroutine(Die());
		}
		}
		}
		}
		public GameObject wormDisassemble;
		float speed = 35f;
		private Rigidbody r;
		private Transform t;
		private bool dying;
}
