/*
 * Base for an enemy whose subclass calls Initialize. The TD RPC shows the hit on every peer and
 * subtracts hit points. At zero or below it has every peer spawn loot through DropLocal, clears
 * its buffered RPCs and destroys it over the network; otherwise Knock pushes it away.
 */
using UnityEngine;
using System.Collections;

public class EnemyScript : MonoBehaviour {

	public GameObject b;
	public GameObject e;
	public GameObject target;
	public int enemyID;
	public bool isCelestial;
	public AudioClip sound;
	public int hp;
	public bool dead;
	protected Transform t;
	protected Rigidbody r;
	protected NetworkR2 networkR2;
	protected int[] drops;
	protected bool knocking;
	protected bool awakened;
	protected bool anew;
	protected int level;
	protected int exp;
	protected int credits;

	/// <summary>
	/// Caches the transform and rigidbody that Knock and DropLocal read, so it has to run before
	/// either of them.
	/// </summary>
	protected void Initialize (int h, int lv, int ex, int[] d, int cr) {
		t = transform;
		r = GetComponent<Rigidbody>();
		hp = h;
		level = lv;
		exp = ex;
		drops = d;
		credits = cr;
	}
	void SetTarget (GameObject g) {
		target = g;
	}
	/// <summary>
	/// pack[0] is the damage, cut to an int; pack[1] is the x to be knocked away from, or -100 for
	/// no knockback. Once dead, later hits do nothing.
	/// </summary>
	[RPC]
	void TD (float[] pack) {
		if(!dead) {
			int damage = (int)pack[0];
			awakened = true;
			GetComponent<NetworkView>().RPC("TDTEXT", RPCMode.All, new object[]{damage});
			hp -= damage;
			if(hp <= 0) {
				dead = true;
				GetComponent<NetworkView>().RPC("DropLocal", RPCMode.All);
				Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
				Network.Destroy(gameObject);
			}else if(pack[1] != -100) {
				K(pack[1]);
			}
		}
	}
	/// <summary>
	/// A knockback that comes while one is running is dropped, not queued.
	/// </summary>
	void K (float x) {
		if(!dead && !knocking) {
			StartCoroutine(Knock(x));
		}
	}
	/// <summary>
	/// Sets horizontal speed 25 away from x and adds 3 upward; knocking blocks new knockbacks for
	/// 0.1 seconds.
	/// </summary>
	IEnumerator Knock (float x) {
		knocking = true;
		if(x > t.position.x) {
			r.velocity = new Vector3(-25, r.velocity.y + 3, 0);
		}else {
			r.velocity = new Vector3(25, r.velocity.y + 3, 0);
		}
		yield return new WaitForSeconds(0.1f);
		knocking = false;
	}
	[RPC]
	void TDTEXT (int a) {
		aud();
		GameObject g = Instantiate(Resources.Load("txt"), transform.position, Quaternion.Euler(0, 0, 0)) as GameObject;
		g.SendMessage("Init", a);
	}
	[RPC]
	void aud () {
		// The volume is a tenth of soundLevel, so soundLevel 10 plays at full volume.
		GetComponent<AudioSource>().PlayOneShot(sound, Menuu.soundLevel/10f);
	}
	[RPC]
	void DropLocal () {
		Menuu.characterStat[0]++;
		if(enemyID > 0) {
			Camera.main.SendMessage("EnemyID", enemyID);
		}
		// A nonzero ID drops card item 2500 plus the ID one time in 75.
		if(enemyID != 0 && Random.Range(0, 75) == 0) {
			Camera.main.SendMessage("AUDSPEC", SendMessageOptions.DontRequireReceiver);
			int[] card = {2500 + enemyID, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0};
			GameObject c = Instantiate(Resources.Load("i3"), t.position, Quaternion.identity) as GameObject;
			c.SendMessage("InitL", card);
		}
		// One entry of drops is picked uniformly; an entry of zero or less drops no item.
		int id = drops[Random.Range(0, drops.Length)];
		if(id > 0) {
			int[] item = {id, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0};
			GameObject i = Instantiate(Resources.Load("i3"), t.position, Quaternion.identity) as GameObject;
			i.SendMessage("InitL", item);
		}
		if(credits > 0) {
			int[] cash = {52, credits, 0, 0, 0, 0, 0, 0, 0, 0, 0};
			GameObject m = Instantiate(Resources.Load("i3"), t.position, Quaternion.identity) as GameObject;
			m.SendMessage("InitL", cash);
		}
		// Splits exp greedily, taking a size only while more than it remains: exp 37 gives exp4,
		// exp3 and two exp0; exp 20 gives exp3 and five exp0.
		int x = exp;
		while(x > 0) {
			if(x - 1000 > 0) {
				x -= 1000;
				Instantiate(Resources.Load("exp/exp7"), t.position, Quaternion.identity);
			}else if(x - 250 > 0) {
				x -= 250;
				Instantiate(Resources.Load("exp/exp6"), t.position, Quaternion.identity);
			}else if(x - 60 > 0) {
				x -= 60;
				Instantiate(Resources.Load("exp/exp5"), t.position, Quaternion.identity);
			}else if(x - 20 > 0) {
				x -= 20;
				Instantiate(Resources.Load("exp/exp4"), t.position, Quaternion.identity);
			}else if(x - 15 > 0) {
				x -= 15;
				Instantiate(Resources.Load("exp/exp3"), t.position, Quaternion.identity);
			}else if(x - 10 > 0) {
				x -= 10;
				Instantiate(Resources.Load("exp/exp2"), t.position, Quaternion.identity);
			}else if(x - 5 > 0) {
				x -= 5;
				Instantiate(Resources.Load("exp/exp1"), t.position, Quaternion.identity);
			}else {
				x -= 1;
				Instantiate(Resources.Load("exp/exp0"), t.position, Quaternion.identity);
			}
		}
		// Two separate rolls: challenge level 4 gives a 20 percent chance of item 201 to 224 and a
		// 12 percent chance of item 86 to 88.
		if(GameScript.challengeLevel > 0) {
			if(Random.Range(0, 100) < (GameScript.challengeLevel * 5)) {
				Camera.main.SendMessage("AUDSPEC2", SendMessageOptions.DontRequireReceiver);
				int[] rare = {Random.Range(201, 225), 1, 0, 0, 0, 0, 0, 0, 0, 0, 0};
				GameObject p = Instantiate(Resources.Load("i3"), t.position, Quaternion.identity) as GameObject;
				p.SendMessage("InitL", rare);
			}if(Random.Range(0, 100) < (GameScript.challengeLevel * 3)) {
				Camera.main.SendMessage("AUDSPEC3", SendMessageOptions.DontRequireReceiver);
				int[] rare = {Random.Range(86, 89), 1, 0, 0, 0, 0, 0, 0, 0, 0, 0};
				GameObject p = Instantiate(Resources.Load("i3"), t.position, Quaternion.identity) as GameObject;
				p.SendMessage("InitL", rare);
			}
		}
	}
}
