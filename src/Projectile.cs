/*
 * Moves a projectile each frame and handles its expiry and hits. The spawner sets it up through
 * one of several entry points (Set, Set2, Set5, SpitterSet, EnemySet, SetDemon, or the RPCs
 * SetNetworked and SetStaff), which fill in dir, damage and usually init. Update then translates
 * along dir using a movement rule picked by the inspector flags. hide parks the object at
 * (-500,-500,-500) and stops its movement. Die, DieNetwork and DieStaff hide it after a timer and
 * later destroy it, either locally or over the network. Non-enemy projectiles damage layer 9 or 28
 * objects on the server.
 */
using System;
using System.Collections;
using UnityEngine;

public class Projectile : MonoBehaviour
{
	public GameObject particleAtalanta;

	public bool isEnemy;

	public bool isMega;

	public bool isSwathe;

	public bool onlyHorizontal;

	public bool onlyVertical;

	public float speed;

	public float deathTimer;

	public bool isfractured;

	public bool isPerceval;

	public bool isFlame;

	public bool shroomwiz;

	public bool gunorcannon;

	public bool noknockback;

	public int special;

	public bool networkedProjectile;

	public bool isStaff;

	public bool isGauntlet;

	/// <summary>
	/// Oscillate flips this between +20 and -20 every 0.5 s, and the treant branch of Update adds
	/// it to dir.y.
	/// </summary>
	private float bonusangle = 20f;

	public bool tyrannog;

	public bool molochExplode;

	public bool moloch;

	public bool treant;

	public bool nohideoncontact;

	private Transform t;

	private Vector3 dir;

	private bool exiled;

	private int damage;

	/// <summary>
	/// Die, DieNetwork and DieStaff all check and set this flag, so only the first one started goes
	/// on to hide and destroy.
	/// </summary>
	private bool dying;

	private bool init;

	private bool hidden;

	private bool bursting;

	private Vector3 burstDir;

	private bool isController;

	private bool target;

	private float shift;

	/// <summary>
	/// Set by Eye. It makes Die restart its timer once instead of hiding the projectile.
	/// </summary>
	private bool reborn;

	private float projRange;

	private int flamedirx;

	private int flamediry;

	private IEnumerator Flame()
	{
		while (true)
		{
			// Integer Random.Range excludes the max, so the values run from -10 to 10. Update uses
			// only flamediry, adding it to dir.y for flame shots.
			this.flamedirx = UnityEngine.Random.Range(-10, 11);
			this.flamediry = UnityEngine.Random.Range(-10, 11);
			yield return new WaitForSeconds(0.2f);
		}
	}

	[RPC]
	private void hide()
	{
		this.hidden = true;
		// Setting hidden stops the movement branches of Update that check it, and ends the
		// UpdatePos loop.
		this.t.position = new Vector3(-500f, -500f, -500f);
	}

	private IEnumerator LightningShift()
	{
		while (true)
		{
			// Integers from -10 to 9 times 0.2 give -2.0 to 1.8. Update adds this to the
			// normalized y of special-1 shots.
			this.shift = UnityEngine.Random.Range(-10, 10) * 0.2f;
			yield return new WaitForSeconds(0.2f);
		}
	}

	[RPC]
	private void Plasma()
	{
	}

	private void Awake()
	{
		if (this.isFlame)
		{
			base.StartCoroutine(this.Flame());
		}
		if (this.special > 0)
		{
			// Special 1 runs lightning jitter and a network death only on the server, and does
			// nothing here on clients. Special 2 uses the ordinary timed Die.
			switch (this.special)
			{
				case 1:
				{
					if (Network.isServer)
					{
						base.StartCoroutine(this.LightningShift());
						base.StartCoroutine(this.DieNetwork(2f));
						break;
					}
					else
					{
						break;
					}
				}
				case 2:
				{
					base.StartCoroutine(this.Die());
					break;
				}
			}
		}
		this.t = base.transform;
		// Plain networked shots on the server get DieNetwork, with deathTimer used for both waits.
		if (!this.isStaff && this.special == 0 && this.networkedProjectile && Network.isServer)
		{
			base.StartCoroutine(this.DieNetwork(this.deathTimer));
		}
		if (this.treant && Network.isServer)
		{
			base.StartCoroutine(this.Oscillate());
		}
	}

	[RPC]
	private void DieN()
	{
		// Removing buffered RPCs before Network.Destroy keeps peers that join later from replaying
		// calls for this view.
		Network.RemoveRPCs(base.GetComponent<NetworkView>().viewID);
		Network.Destroy(base.gameObject);
	}

	private IEnumerator DieNetwork(float delay)
	{
		if (!this.dying)
		{
			this.dying = true;
			// The first wait always uses deathTimer, and delay applies only to the second. With
			// deathTimer 1, a special-1 shot hides at 1 s and is destroyed at 3 s.
			yield return new WaitForSeconds(this.deathTimer);
			this.hide();
			// RPCMode.All also runs hide on this peer, repeating the local call just made.
			base.gameObject.GetComponent<NetworkView>().RPC("hide", RPCMode.All, new object[0]);
			this.hidden = true;
			yield return new WaitForSeconds(delay);
			this.Exile();
		}
	}

	private IEnumerator DieStaff(float delay)
	{
		if (!this.dying)
		{
			this.dying = true;
			// The lifetime grows with range. For example, deathTimer 1 and projRange 20 give 1 +
			// 20 × 0.05 = 2 s.
			yield return new WaitForSeconds(this.deathTimer + this.projRange * 0.05f);
			this.hide();
			// AllBuffered makes peers that join later also receive the hidden state.
			base.GetComponent<NetworkView>().RPC("hide", RPCMode.AllBuffered, new object[0]);
			this.hidden = true;
			yield return new WaitForSeconds(delay);
			Network.RemoveRPCs(base.GetComponent<NetworkView>().viewID);
			Network.Destroy(base.gameObject);
		}
	}

	private IEnumerator Oscillate()
	{
		while (true)
		{
			this.bonusangle = -this.bonusangle;
			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// Only the controlling peer samples the mouse, every 0.3 s. The server applies the aim
	/// directly, and a client forwards it to the server, because staff shots are moved only on the
	/// server in Update.
	/// </summary>
	private IEnumerator UpdatePos()
	{
		while (!this.hidden)
		{
			Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if (Network.isServer)
			{
				if (this.isController)
				{
					this.StaffTarget(mousePos);
				}
			}
			else if (this.isController)
			{
				base.GetComponent<NetworkView>().RPC("StaffTarget", RPCMode.Server, new object[] { mousePos });
			}
			yield return new WaitForSeconds(0.3f);
		}
	}

	[RPC]
	private void StaffTarget(Vector3 mPos)
	{
		// z is dropped so the shot stays in the 2D plane. The length is left as is because Update
		// normalizes it.
		this.dir = mPos - this.t.position;
		this.dir = new Vector3(this.dir.x, this.dir.y, 0f);
	}

	private void SetDemon(Vector3 targetPos)
	{
		UnityEngine.Object.Instantiate(Resources.Load("demonburst"), base.transform.position, Quaternion.identity);
		Vector3 offset = targetPos - this.t.position;
		base.StartCoroutine(this.Die());
		this.dir = new Vector3(offset.x, offset.y, 0f);
		this.init = true;
	}

	private void EnemySet(Vector3 targetPos)
	{
		Vector3 offset = targetPos - this.t.position;
		base.StartCoroutine(this.Die());
		this.dir = new Vector3(offset.x, offset.y, 0f);
		this.init = true;
		// Outside town, the explosion effect is scheduled on every peer through the RPC.
		if (this.molochExplode && !GameScript.isTown)
		{
			base.gameObject.GetComponent<NetworkView>().RPC("MolochExplode", RPCMode.All, new object[0]);
		}
		// While moloch or tyrannog is true, Update moves the shot straight down or up. The server
		// coroutine later aims it at the target and clears the flag.
		if (this.moloch && Network.isServer)
		{
			base.StartCoroutine(this.Moloch(targetPos));
		}
		else if (this.tyrannog && Network.isServer)
		{
			base.StartCoroutine(this.Tyrannogy(targetPos));
		}
	}

	[RPC]
	private void MolochExplode()
	{
		base.StartCoroutine(this.MolochExplode2());
	}

	private IEnumerator MolochExplode2()
	{
		yield return new WaitForSeconds(0.7f);
		UnityEngine.Object.Instantiate(Resources.Load("haz/mExplode"), base.transform.position, Quaternion.identity);
	}

	private IEnumerator Moloch(Vector3 targetPos)
	{
		yield return new WaitForSeconds(0.5f);
		// Unlike the other setters, this aim keeps any z difference, and Update's normalized move
		// includes it.
		this.dir = targetPos - this.t.position;
		this.moloch = false;
	}

	private IEnumerator Tyrannogy(Vector3 targetPos)
	{
		if (this.shroomwiz)
		{
			// Integer Range(1, 8) gives 1 to 7, so the delay is 0.1 to 0.7 s.
			yield return new WaitForSeconds(0.1f * UnityEngine.Random.Range(1, 8));
		}
		else
		{
			yield return new WaitForSeconds(0.3f);
		}
		this.dir = targetPos - this.t.position;
		this.tyrannog = false;
	}

	private void SpitterSet()
	{
		this.dir = new Vector3(0f, 1f, 0f);
		this.init = true;
	}

	private void Set(Package2 d)
	{
		this.damage = (int)d.damage;
		this.dir = new Vector3(d.dir.x, d.dir.y, 0f);
		// onlyHorizontal drops the vertical component, so the shot flies level toward the aimed
		// side.
		if (this.onlyHorizontal)
		{
			this.dir = new Vector3(this.dir.x, 0f, 0f);
		}
		this.projRange = d.projRange;
		if (this.isPerceval)
		{
			// Aiming left or straight up or down tilts the shot to about 20° ± 10°, and aiming
			// right to about 150° ± 10°. Update moves Perceval shots along their local left at 20
			// units/s, so this rotation sets their actual heading.
			if (d.dir.x <= 0f)
			{
				base.transform.rotation = Quaternion.Euler(0f, 0f, 20 + UnityEngine.Random.Range(-10, 11));
			}
			else
			{
				base.transform.rotation = Quaternion.Euler(0f, 0f, 150 + UnityEngine.Random.Range(-10, 11));
			}
		}
		base.StartCoroutine(this.Die());
		this.init = true;
	}

	private void Set5(Package5 d)
	{
		this.damage = (int)d.damage;
		this.dir = d.dir;
		this.init = true;
	}

	[RPC]
	private void SetNetworked(int dmg, int id, Vector3 dir)
	{
		this.dir = dir;
		this.damage = dmg;
		// id 301 adds the lightning jitter. init is not set here, so this setter alone does not
		// enable Update's init-based movement.
		if (id == 301)
		{
			base.StartCoroutine(this.LightningShift());
		}
	}

	[RPC]
	private void SetStaff(int dmg, NetworkPlayer pp, int projRange)
	{
		this.damage = dmg;
		this.projRange = projRange;
		this.init = true;
		// Only the peer whose NetworkPlayer matches pp handles the staff's lifetime and steering.
		if (Network.player == pp)
		{
			base.StartCoroutine(this.DieStaff(2f));
			this.isController = true;
			base.StartCoroutine(this.UpdatePos());
		}
	}

	/// <summary>
	/// Set2 leaves init false, so Update first drifts the shot along burstDir through the bursting
	/// branch.
	/// </summary>
	private void Set2(Package3 d)
	{
		this.damage = (int)d.damage;
		this.burstDir = d.burst;
		this.projRange = d.projRange;
		base.StartCoroutine(this.Die());
		base.StartCoroutine(this.Burst(d.dir));
	}

	/// <summary>
	/// The shot drifts at 5 units/s for 0.1 s (1.1 s if fractured), then aims at targ. It then sits
	/// still for 0.4 s, with neither bursting nor init set, before normal movement begins.
	/// </summary>
	private IEnumerator Burst(Vector3 targ)
	{
		this.bursting = true;
		yield return new WaitForSeconds(0.1f);
		if (this.isfractured)
		{
			yield return new WaitForSeconds(1f);
		}
		this.dir = targ - this.t.position;
		this.dir = new Vector3(this.dir.x, this.dir.y, 0f);
		if (this.onlyHorizontal)
		{
			this.dir = new Vector3(this.dir.x, 0f, 0f);
		}
		else if (this.onlyVertical)
		{
			this.dir = Vector3.up;
		}
		this.bursting = false;
		yield return new WaitForSeconds(0.4f);
		this.init = true;
	}

	private IEnumerator Die()
	{
		if (!this.dying)
		{
			this.dying = true;
			yield return new WaitForSeconds(this.deathTimer + this.projRange * 0.05f);
			// A reborn shot is not hidden. Instead the flags are reset and Die runs again, giving
			// it a full second lifetime.
			if (!this.reborn)
			{
				this.hide();
				if (this.networkedProjectile)
				{
					base.gameObject.GetComponent<NetworkView>().RPC("hide", RPCMode.AllBuffered, new object[0]);
					this.hidden = true;
					// The 5 s wait comes before destruction, so a shot hidden on contact still
					// exists until then.
					yield return new WaitForSeconds(5f);
					Network.RemoveRPCs(base.GetComponent<NetworkView>().viewID);
					Network.Destroy(base.gameObject);
				}
				else
				{
					this.hidden = true;
					yield return new WaitForSeconds(5f);
					UnityEngine.Object.Destroy(base.gameObject);
				}
			}
			else
			{
				this.reborn = false;
				this.dying = false;
				base.StartCoroutine(this.Die());
			}
		}
	}

	private void Exile()
	{
		Network.RemoveRPCs(base.GetComponent<NetworkView>().viewID);
		Network.Destroy(base.gameObject);
	}

	private void Update()
	{
		// Special-1 networked shots move only on the server, along dir plus the vertical jitter.
		// This check ignores init and hidden.
		if (Network.isServer && this.networkedProjectile && this.special == 1)
		{
			this.t.Translate(new Vector3(this.dir.normalized.x, this.dir.normalized.y + this.shift, 0f) * this.speed * Time.deltaTime);
		}
		// Staff shots are moved only on the server. isSwathe adds 10 to the speed.
		if (this.isStaff && !this.hidden && this.init && Network.isServer)
		{
			float bonus = 0f;
			if (this.isSwathe)
			{
				bonus = 10f;
			}
			this.t.Translate(this.dir.normalized * (this.speed + bonus) * Time.deltaTime);
		}
		// For other shots the flags are checked in this order: special (only 2 moves,
		// horizontally), treant, moloch (down), tyrannog (up), flame, Perceval, then a plain move
		// along dir.
		if (!this.isStaff && this.init && !this.hidden)
		{
			if (this.special > 0)
			{
				if (this.special == 2)
				{
					this.t.Translate(new Vector3(this.dir.normalized.x, 0f, 0f) * this.speed * Time.deltaTime);
				}
			}
			else if (!this.treant)
			{
				if (!this.moloch)
				{
					if (!this.tyrannog)
					{
						if (!this.isFlame)
						{
							if (!this.isPerceval)
							{
								this.t.Translate(this.dir.normalized * this.speed * Time.deltaTime);
							}
							else
							{
								this.t.Translate(Vector3.left * 20f * Time.deltaTime);
							}
						}
						else
						{
							this.t.Translate((new Vector3(this.dir.x, this.dir.y + this.flamediry, 0f)).normalized * this.speed * Time.deltaTime);
						}
					}
					else
					{
						this.t.Translate(Vector3.up * this.speed * Time.deltaTime);
					}
				}
				else
				{
					this.t.Translate(Vector3.down * this.speed * Time.deltaTime);
				}
			}
			else
			{
				// The ±20 offset is added before normalizing, so the angle depends on the length
				// of dir. For example, dir (10,0) becomes (10,20) and turns steeply, while (100,0)
				// becomes (100,20) and turns only slightly.
				Vector3 angled = new Vector3(this.dir.x, this.dir.y + this.bonusangle, 0f);
				this.t.Translate(angled.normalized * this.speed * Time.deltaTime);
			}
		}
		else if (this.bursting)
		{
			this.t.Translate(this.burstDir * 5f * Time.deltaTime);
		}
	}

	private void Eye(int bonusDamage)
	{
		// Only gun or cannon shots are boosted: the bonus damage is added, speed is multiplied by
		// 1.2, and the particle is shown. Die clears reborn when it restarts the timer, so a later
		// Eye call can apply again.
		if (!this.reborn && this.gunorcannon)
		{
			this.damage = this.damage + bonusDamage;
			this.reborn = true;
			this.particleAtalanta.SetActive(true);
			this.speed = this.speed * 1.2f;
		}
	}

	private void OnTriggerEnter(Collider c)
	{
		if (this.isEnemy)
		{
			return;
		}
		if (c.gameObject.layer == 9 || c.gameObject.layer == 28)
		{
			// The message carries damage and the shot's x position. noknockback replaces that x
			// with -100.
			float[] hitData = new float[] { this.damage, this.t.position.x };
			if (this.noknockback)
			{
				hitData[1] = -100f;
			}
			// Only the server applies damage. Clients just hide the shot so it looks the same on
			// every peer.
			if (Network.isServer)
			{
				c.gameObject.SendMessage("TD", hitData);
				if (this.isMega)
				{
					c.gameObject.SendMessage("prime", SendMessageOptions.DontRequireReceiver);
				}
				if (!this.nohideoncontact)
				{
					this.hide();
				}
			}
			else if (!this.nohideoncontact)
			{
				this.hide();
			}
		}
	}
}
