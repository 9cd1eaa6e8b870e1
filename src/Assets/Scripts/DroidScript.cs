/*
 * A networked helper that, on its owner, hovers at a random offset above the player until Activate
 * sends it toward a point. While it is active, Gather flickers its box collider and OnTriggerEnter
 * reports hits on matching objects to the server. CheckToBeDone turns it off after idle ticks, and
 * the idle counter is shared with OnTriggerEnter. SetStats can also start a timed Attack loop that
 * fires at the mouse. Package2 bundles a projectile's direction, damage, id and range for the
 * projectile's Set message.
 */
using UnityEngine;
using System.Collections;

public class DroidScript : MonoBehaviour {
	public int id;
	public int trueID;
	public int miningLevel;
	public int gatheringLevel;
	public int woodcuttingLevel;
	
	public GameObject e;
	public Transform player;
	private Transform t;
	private float y;
	private float x;
	private bool randomizing;
	private Vector3 mousePos;
	private bool activated;
	private Ray ray;
	private RaycastHit hit;
	private BoxCollider bc;
	private bool exiling;
	private bool animating;
	
	private int idleCounter;
	
	private GameScript gameScript;
	private bool checking;
	
	/// <summary>
	/// t and bc are cached only on the owning instance; Update reads t only under the same isMine
	/// check.
	/// </summary>
	private void Awake () {
		gameScript = (GameScript)Camera.main.gameObject.GetComponent("GameScript");
		if(GetComponent<NetworkView>().isMine) {
			t = transform;
			bc = (BoxCollider)gameObject.GetComponent("BoxCollider");
		}
		transform.parent = null;
		
		// The coroutine runs to its first yield here and sets checking, so the OnEnable that
		// follows Awake does not start a second copy.
		StartCoroutine(CheckToBeDone());
	}
	/// <summary>
	/// Ticks every 0.4 s; three ticks in a row with no hit (about 1.2 s) clear
	/// gameScript.activated[id] and deactivate the droid. Each hit in OnTriggerEnter resets
	/// idleCounter to 0.
	/// </summary>
	IEnumerator CheckToBeDone () {
		checking = true;
		while(gameObject.activeSelf) {
			yield return new WaitForSeconds(0.4f);
			if(activated) {
				idleCounter++;
				if(idleCounter >= 3) {
					idleCounter = 0;
					gameScript.activated[id] = false;
					Deactivate ();
				}
			}else {
				idleCounter = 0;
			}
		}
		checking = false;
	}
	[RPC]
	private void Anim () {
		e.GetComponent<Animation>().Play();
	}
	private void Init () {
	
	}
	/// <summary>
	/// Disabling an object stops its coroutines, so the flag is cleared here to let OnEnable
	/// restart the idle check.
	/// </summary>
	private void OnDisable () {
		checking = false;
	}
	private void OnEnable () {
		if(GetComponent<NetworkView>().isMine) {
			StartCoroutine(RandomizeTarget());
			
			if(checking == false) {
				StartCoroutine(CheckToBeDone());
			}else {
			}
		}
	}
	/// <summary>
	/// Every 0.5, 1.0 or 1.5 s this clears randomizing, so Update picks a fresh hover offset.
	/// </summary>
	IEnumerator RandomizeTarget () {
		while(true) {
			yield return new WaitForSeconds(Random.Range(1, 4) * 0.5f);
			randomizing = false;
		}
	}
	/// <summary>
	/// Flattens the target to z = 0, then starts Gather and tells every peer to begin animating.
	/// </summary>
	private void Activate (Vector3 v) {
		mousePos = v;
		t.parent = null;
		mousePos = new Vector3(mousePos.x, mousePos.y, 0);
		activated = true;
		StartCoroutine(Gather());
		GetComponent<NetworkView>().RPC("AnimOn", RPCMode.All);
	}
	[RPC]
	private void AnimOn () {
		animating = true;
	}
	[RPC]
	private void AnimOff () {
		animating = false;
	}
	private void Deactivate () {
		activated = false;
		GetComponent<NetworkView>().RPC("AnimOff", RPCMode.All);
	}
	/// <summary>
	/// Re-enabling the collider lets objects already inside it raise new enter events. The loop
	/// ends at the next check after activated becomes false.
	/// </summary>
	IEnumerator Gather () {
		while(true) {
			if(!activated)
				break;
			yield return new WaitForSeconds(0.3f);
			bc.enabled = !bc.enabled;
		}
	}
	[RPC]
	private void Exile () {
		exiling = true;
		StartCoroutine(DieReal());
	}
	/// <summary>
	/// Waits 5 s, then clears this view's buffered RPCs before the network destroy, so late joiners
	/// do not replay them.
	/// </summary>
	IEnumerator DieReal () {
		yield return new WaitForSeconds(5);
		Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
		Network.Destroy(gameObject);
	}
	/// <summary>
	/// Fires once per second while GameScript.combatMode is set, aiming from the droid toward the
	/// mouse's world position. Peers receive id 400, which ShootProjectile maps to the same
	/// silversh prefab.
	/// </summary>
	IEnumerator Attack () {
		while(true) {
			if(GameScript.combatMode) {
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/turretS"), Menuu.soundLevel / 10f);
				Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
				Package2 pack = new Package2 (targ, 5, GameScript.equippedIDs[0], GameScript.MODS[10]);
				GameObject proj = (GameObject)Instantiate(Resources.Load("spec/silversh"), transform.position, Quaternion.identity);
				proj.SendMessage ("Set", pack);
				GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, 400, targ, 5);
			}
			yield return new WaitForSeconds(1);
		}
	}
	[RPC]
	private void ShootProjectile (int id, Vector3 targ, int dmg) {
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/turretS"), Menuu.soundLevel / 10f);
		if(id == 1001) {
			
		}
		if(id == 900) {
			Instantiate(Resources.Load("爆炸"), transform.position, Quaternion.identity);
		}
		GameObject proj;
		if(id == 301) {
			proj = (GameObject)Instantiate(Resources.Load("proj/lightning"), transform.position, Quaternion.identity);
		}else if(id == 400) {
			proj = (GameObject)Instantiate(Resources.Load("spec/silversh"), transform.position, Quaternion.identity);
		}else {
			proj = (GameObject)Instantiate(Resources.Load("proj/shot" + id), transform.position, Quaternion.identity);
		}
		Package2 pack = new Package2 (targ, dmg, id, GameScript.MODS[10]);
		proj.SendMessage ("Set", pack);
	}
	/// <summary>
	/// All three levels become 1, so the level checks in OnTriggerEnter pass after this runs.
	/// </summary>
	private void SetStats (int st) {
		trueID = st;
		if(trueID == 1030) {
			StartCoroutine(Attack());
		}
		miningLevel = 1;
		gatheringLevel = 1;
		woodcuttingLevel = 1;
	}
	/// <summary>
	/// Acts only on layer 10 objects, only while activated, and only on the owner. The object's
	/// name chooses the message: the first name sends HitOre, the next two both send HitPlant, and
	/// the last sends HitBug, which has no level check. The server sends it directly; clients route
	/// it to the server by RPC.
	/// </summary>
	private void OnTriggerEnter (Collider c) {
		if(c.gameObject.layer == 10) {
			if(activated && GetComponent<NetworkView>().isMine) {
				string n = c.gameObject.name;
				if(miningLevel > 0 && n == "矿物") {
					GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/ore"), Menuu.soundLevel / 10f);
					idleCounter = 0;
					if(Network.isServer) {
						c.gameObject.SendMessage("HitOre");
					}else {
						c.gameObject.GetComponent<NetworkView>().RPC("HitOre", RPCMode.Server);
					}
					GetComponent<NetworkView>().RPC("Anim", RPCMode.All);
				}
				if(gatheringLevel > 0 && n == "植被") {
					idleCounter = 0;
					GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/plant"), Menuu.soundLevel / 10f);
					if(Network.isServer) {
						c.gameObject.SendMessage("HitPlant");
					}else {
						c.gameObject.GetComponent<NetworkView>().RPC("HitPlant", RPCMode.Server);
					}
					GetComponent<NetworkView>().RPC("Anim", RPCMode.All);
				}
				if(woodcuttingLevel > 0 && n == "树木") {
					idleCounter = 0;
					GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/tree"), Menuu.soundLevel / 10f);
					if(Network.isServer) {
						c.gameObject.SendMessage("HitPlant");
					}else {
						c.gameObject.GetComponent<NetworkView>().RPC("HitPlant", RPCMode.Server);
					}
					GetComponent<NetworkView>().RPC("Anim", RPCMode.All);
				}
				if(n == "虫巢") {
					idleCounter = 0;
					GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/netSwing"), Menuu.soundLevel / 10f);
					if(Network.isServer) {
						c.gameObject.SendMessage("HitBug");
					}else {
						c.gameObject.GetComponent<NetworkView>().RPC("HitBug", RPCMode.Server);
					}
					GetComponent<NetworkView>().RPC("Anim", RPCMode.All);
				}
			}
		}
	}
	/// <summary>
	/// Uses fixedDeltaTime as a per-frame fraction. If it is 0.02, the idle follow closes 4% of the
	/// gap each frame and the active move closes 8%.
	/// </summary>
	private void Update () {
		if(player && GetComponent<NetworkView>().isMine) {
			if(!activated) {
				if(!randomizing) {
					randomizing = true;
					// x spans -3.5 to 3.5 and y spans 2.1 to 4.2, so the hover point is always
					// above the player.
					x = (Random.Range(-5, 6) * 0.7f);
					y = (Random.Range(3, 7) * 0.7f);
				}
				Vector3 v = new Vector3(player.position.x + x, player.position.y + y, 0);
				t.position = Vector3.Lerp(t.position, v, 2 * Time.fixedDeltaTime);
			}else {
				t.position = Vector3.Lerp(t.position, mousePos, 4 * Time.fixedDeltaTime);
			}
		}
	}
}
public class Package2 {
	public Vector3 dir;
	public float damage;
	public int id;
	public float projRange;
	
	public Package2 (Vector3 dir, float damage, int id, float projRange) {
		this.dir = dir;
		this.damage = damage;
		this.id = id;
		this.projRange = projRange;
	}
}
