/*
 * Drives a dropped pickup in a 2D plane: it drifts with a random velocity, reverses off nearby
 * geometry found by short raycasts, bursts sideways for a moment after setup, then homes in on
 * whatever entered its trigger. Movement runs only for a local item or on the network server;
 * other clients just make the body kinematic. Init/InitL or Chip/ChipL fill the contents and start
 * Burst, which enables pickup. Request hands the contents to the camera's AddItem or AddChip
 * handlers, on a client through the Set and Success RPCs. FinalReply or the 40-second Dying timer
 * hides the item, and Exile destroys it two seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ItemScript : MonoBehaviour {
	/// <summary>
	/// Layer mask for every bounce raycast in Update; only hits on these layers flip the drift
	/// direction.
	/// </summary>
	private LayerMask mask = 8390656;
	public bool localItem;
	public bool dontBurst;
	bool combatChip;
	public GameObject back;
	public GameObject b;
	bool pickedUp;
	bool canPickUp;
	Rigidbody r;
	Transform t;
	Item item;
	Package package;
	PackageChip packageChip;
	bool grounded;
	Ray ray;
	RaycastHit hit;
	int modifier;
	bool bursting;
	float spd;
	float spdx;
	bool bouncing;
	GameObject target;
	bool dead;
	int chipID;
	bool requested;
	void Awake () {
		t = transform;
		StartCoroutine(ChangeLayer());
		r = GetComponent<Rigidbody>();
		if (localItem) {
			spdx = Random.Range(-5,6)*0.1f;
			spd = Random.Range (2, 6)*0.1f + 0.2f;
			StartCoroutine(Dying());
		} else if (Network.isServer) {
			spdx = Random.Range(-5,6)*0.1f;
			spd = Random.Range (2, 6)*0.1f + 0.2f;
			StartCoroutine(Dying());
		} else if (Network.isClient) {
			// Clients run none of the movement in Update, so the body is kept out of physics here.
			GetComponent<Rigidbody>().isKinematic = true;
		}
	}
	IEnumerator Dying () {
		yield return new WaitForSeconds(40); // death timer
		// Exile is started before hiding so destruction follows two seconds after Die; AllBuffered
		// also replays Die to peers that join later.
		StartCoroutine(Exile());
		if (!localItem) {
			GetComponent<NetworkView>().RPC("Die",RPCMode.AllBuffered);	
		} else {
			Die ();
		}
	}
	/// <summary>
	/// Axis 0 negates vertical speed and 1 horizontal; bouncing blocks new raycasts for 0.5 s so
	/// the item can move clear of the surface instead of flipping back every frame while still
	/// within range.
	/// </summary>
	IEnumerator Bounce (int axis) {
		if (axis == 0) spd = -spd;
		else spdx = -spdx;
		yield return new WaitForSeconds(0.5f);
		bouncing = false;
	}
	void Update () {
		if (localItem) {
			if (!dead) {
				if (!bouncing) {
					Vector3 down = t.TransformDirection(Vector3.down); if (Physics.Raycast(t.position, down, out hit, 1f, mask)) {	bouncing = true;	StartCoroutine(Bounce(0)); }
					Vector3 up = t.TransformDirection(Vector3.up); if (Physics.Raycast(t.position, up, out hit, 1f, mask)) {	bouncing = true;	StartCoroutine(Bounce(0)); }
					Vector3 left = t.TransformDirection(Vector3.left); if (Physics.Raycast(t.position, left, out hit, 1f, mask)) {	bouncing = true;	StartCoroutine(Bounce(1)); }
					Vector3 right = t.TransformDirection(Vector3.right); if (Physics.Raycast(t.position, right, out hit, 1f, mask)) {	bouncing = true;	StartCoroutine(Bounce(1)); }
				}	
				if (!bursting){
					t.Translate(new Vector3(spdx, spd, 0) * Time.deltaTime);
				} else {
					// Rerolled each frame: x is modifier times 2 to 8, so 6 to 24 units per second
					// to one side, and y is 4 to 28 upward.
					Vector3 m = new Vector3(modifier*Random.Range(1,5)*2, Random.Range(2,15)*2,0);
					t.Translate(m * Time.deltaTime);
				}
				// Homing adds 21 units per second toward the target in x and y on top of the
				// drift, and stops as soon as Request has set requested.
				if (!bursting && canPickUp && target != null) {
					Vector3 delta = target.transform.position - t.position;
					delta = new Vector3(delta.x,delta.y,0);
					delta.Normalize();
					if (!requested) {
						t.Translate(delta * 21 * Time.deltaTime);	
					}
				}
			}
		}
		else if (Network.isServer) {
			if (!dead) {
				if (!bouncing) {
					Vector3 down = t.TransformDirection(Vector3.down); if (Physics.Raycast(t.position, down, out hit, 1f, mask)) {	bouncing = true;	StartCoroutine(Bounce(0)); }
					Vector3 up = t.TransformDirection(Vector3.up); if (Physics.Raycast(t.position, up, out hit, 1f, mask)) {	bouncing = true;	StartCoroutine(Bounce(0)); }
					Vector3 left = t.TransformDirection(Vector3.left); if (Physics.Raycast(t.position, left, out hit, 1f, mask)) {	bouncing = true;	StartCoroutine(Bounce(1)); }
					Vector3 right = t.TransformDirection(Vector3.right); if (Physics.Raycast(t.position, right, out hit, 1f, mask)) {	bouncing = true;	StartCoroutine(Bounce(1)); }
				}	
				if (!bursting){
					t.Translate(new Vector3(spdx, spd, 0) * Time.deltaTime);
				} else {
					Vector3 m = new Vector3(modifier*Random.Range(1,5)*2, Random.Range(2,15)*2,0);
					t.Translate(m * Time.deltaTime);
				}
				if (!bursting && canPickUp && target != null) {
					Vector3 delta = target.transform.position - t.position;
					delta = new Vector3(delta.x,delta.y,0);
					delta.Normalize();
					if (!requested) {
						t.Translate(delta * 21 * Time.deltaTime);	
					}
				}
			}
		}
	}
	IEnumerator ChangeLayer () {
		yield return new WaitForSeconds(0.4f);
		gameObject.layer = 13;
	}
	[RPC] void Chip (int id) {
		combatChip = true;
		chipID = id;
		packageChip = new PackageChip(id,gameObject);
		b.GetComponent<Renderer>().material = Resources.Load("cc/cc"+id) as Material;
		back.SetActive(false);
		StartCoroutine(Burst());
	}
	void ChipL (int id) {
		combatChip = true;
		chipID = id;
		packageChip = new PackageChip(id,gameObject);
		b.GetComponent<Renderer>().material = Resources.Load("cc/cc"+id) as Material;
		back.SetActive(false);
		StartCoroutine(Burst());
	}
	[RPC] void Init (int[] stats) {
		// stats needs at least eleven entries: five scalars, then two groups of three for the two
		// arrays.
		item = new Item (stats[0], stats[1], stats[2], stats[3], stats[4], new int[] {stats[5], stats[6], stats[7]}, new int[] {stats[8], stats[9], stats[10]} );
		package = new Package(item,gameObject,localItem);
		b.GetComponent<Renderer>().material = Resources.Load("i/i"+item.id) as Material;
		AnimIcon animIcon = back.GetComponent("AnimIcon") as AnimIcon;
		// Ids below 300 or from 2000 up show no backing; for example id 450 with tier 3 loads
		// "iBack3" and sets anim to 1.
		if (item.id < 300 || item.id >= 2000) {
			back.SetActive(false);
			animIcon.anim = 0;
		} else {
			back.GetComponent<Renderer>().material = Resources.Load("iBack"+item.tier) as Material;
			if (item.tier == 3) {animIcon.anim = 1;} else {animIcon.anim = 0;}
			back.SetActive(true);
		}
		StartCoroutine(Burst());
	}
	void InitL (int[] stats) {
		item = new Item (stats[0], stats[1], stats[2], stats[3], stats[4], new int[] {stats[5], stats[6], stats[7]}, new int[] {stats[8], stats[9], stats[10]} );
		package = new Package(item,gameObject,localItem);
		b.GetComponent<Renderer>().material = Resources.Load("i/i"+item.id) as Material;
		AnimIcon animIcon = back.GetComponent("AnimIcon") as AnimIcon;
		if (item.id < 300 || item.id >= 2000) {
			back.SetActive(false);
			animIcon.anim = 0;
		} else {
			back.GetComponent<Renderer>().material = Resources.Load("iBack"+item.tier) as Material;
			if (item.tier == 3) {animIcon.anim = 1;} else {animIcon.anim = 0;}
			back.SetActive(true);
		}
		StartCoroutine(Burst());
	}
	/// <summary>
	/// The direction is picked only locally or on the server, but every instance waits 0.2 s before
	/// enabling its collider, so no trigger fires during the burst; dontBurst skips only the
	/// sideways motion.
	/// </summary>
	IEnumerator Burst () {
		if (localItem) {
			if (!dontBurst) {
				bursting = true;
			}
			
			int dir = Random.Range(0,2);
			if (dir == 0) {
				modifier = -3;
			} else {
				modifier = 3;
			}
			yield return new WaitForSeconds(0.2f); // time for which the item is bursting
			bursting = false;
			canPickUp = true;
			GetComponent<Collider>().enabled =true;
		} else {
			if (Network.isServer) {
				if (!dontBurst) {
					bursting = true;
				}
				
				int dir = Random.Range(0,2);
				if (dir == 0) {
					modifier = -3;
				} else {
					modifier = 3;
				}
			}
			yield return new WaitForSeconds(0.2f); // time for which the item is bursting
			bursting = false;
			canPickUp = true;
			GetComponent<Collider>().enabled =true;
		}
	}
	/// <summary>
	/// requested is set first, which stops homing even if the pickup is later refused.
	/// </summary>
	void Request () {
		requested = true;
		if (localItem) {
			if (!pickedUp) {
				pickedUp = true;
				if (combatChip) {
					if (localItem) {
						Camera.main.gameObject.SendMessage("AddChip2",packageChip);
					} else {
						Camera.main.gameObject.SendMessage("AddChip",packageChip);
					}
				} else {
					Camera.main.gameObject.SendMessage("AddItem",package);
				}
			}	
		} else {
			if (Network.isServer) {
				if (!pickedUp) {
					pickedUp = true;
					if (combatChip) {
						Camera.main.gameObject.SendMessage("AddChip",packageChip);
					} else {
						Camera.main.gameObject.SendMessage("AddItem",package);
					}
				}	
			} else {
				// A client cannot claim the item itself; it sends its player to the server, which
				// decides in Set.
				GetComponent<NetworkView>().RPC("Set",RPCMode.Server,Network.player);
			}
		}
	}
	/// <summary>
	/// The first request wins: pickedUp stays set, so later callers get no Success reply.
	/// </summary>
	[RPC] void Set (NetworkPlayer p) {
		requested = true;
		if (!pickedUp) {
			pickedUp = true;
			
				GetComponent<NetworkView>().RPC("Success",p);
			
		}
	}
	/// <summary>
	/// Hiding is done by moving the item to (-100,-100) and freezing it rather than destroying it.
	/// When the contents have id 52, their q is added to Menuu.characterStat[1] on each instance
	/// this runs on.
	/// </summary>
	[RPC] void Die () {
		transform.position = new Vector3(-100,-100,0);
		if (item != null) {
			if (item.id == 52) {
				Menuu.characterStat[1] += item.q;
			}
		}
		GetComponent<Rigidbody>().isKinematic = true;
	}
	[RPC] void Wipe () {
		print("wiped");
		if (localItem) {
			// A local item is exiled only on the server and only if nobody picked it up; a
			// networked one always is, and both are hidden below.
			if (Network.isServer && !pickedUp) {
				StartCoroutine(Exile());
			}
		} else {
			StartCoroutine(Exile());				
		}
		transform.position = new Vector3(-100,-100,0);
		GetComponent<Rigidbody>().isKinematic = true;
	}
	IEnumerator Exile () {
		yield return new WaitForSeconds(2);
		if (!localItem) {
			// Buffered RPCs for this view are removed first so they are not replayed to players
			// joining after destruction.
			Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
			Network.Destroy(gameObject);
		} else {
			Destroy(gameObject);
		}
	}
	[RPC] void Success () {
		if (combatChip) {
			Camera.main.gameObject.SendMessage("AddChip",packageChip);
		} else {
			Camera.main.gameObject.SendMessage("AddItem",package);
		}
	}
	[RPC] void FinalReply (bool success) {
		// dead makes success act once and stops all movement in Update; a refusal clears pickedUp
		// so a later Request can try again.
		if (!dead) {
			if (success) {
				dead = true;
				StartCoroutine(Exile());
				if (!localItem) {
					GetComponent<NetworkView>().RPC("Die",RPCMode.AllBuffered);
				} else {
					Die();
				}
			} else {
				pickedUp = false;
			}
		}
	}
	void OnTriggerEnter (Collider c) {
		if (localItem) {
			// Local items follow only layer 8 colliders; the server also follows layer 26.
			if (c.gameObject.layer == 8) {
				target = c.gameObject;	
			}
		} else if (Network.isServer) {
			if (c.gameObject.layer == 8 || c.gameObject.layer == 26) {
				target = c.gameObject;	
			}
		}
	}
	/// <summary>
	/// Any matching collider leaving clears target, whichever object it currently holds.
	/// </summary>
	void OnTriggerExit (Collider c) {
		if (localItem) {
			if (c.gameObject.layer == 8) {
				target = null;
			}
		} else if (Network.isServer) {
			if (c.gameObject.layer == 8 || c.gameObject.layer == 26) {
				target = null;	
			}
		}				
	}
}
