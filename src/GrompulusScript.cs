/*
 * Two loops work together here. Update lunges toward a target within 40 units horizontally in
 * short bursts. The server-only Shoot coroutine checks every 2 seconds for a target inside a
 * 10-unit box; if one is there it stops, sets NetworkR2 mode 1, plays the shot sound on every peer
 * and launches an egg at where the target was. While the shooting flag is set, Update backs the
 * enemy slowly away from the target instead of lunging.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class GrompulusScript : EnemyScript
{
	private void Awake()
	{
		// At any challenge level above 0, the egg uses the gromegg1 material and egg1 is launched
		// instead of egg.
		if (GameScript.challengeLevel > 0)
		{
			this.gromegg.GetComponent<Renderer>().material = this.gromegg1;
		}
		this.drops = new int[]
		{
			21,
			21,
			22
		};
		base.Initialize(21, 2, 7, this.drops, 5);
		this.nnetworkR2 = (NetworkR2)base.gameObject.GetComponent("NetworkR2");
		if (Network.isServer)
		{
			base.StartCoroutine(this.Shoot());
		}
	}

	[RPC]
	private void Au()
	{
		base.GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/slugShot") as AudioClip, Menuu.soundLevel / 10f);
	}

	private IEnumerator Shoot()
	{
		for (;;)
		{
			yield return new WaitForSeconds(2f);
			if (!(this.target == null))
			{
				if (Mathf.Abs(this.target.transform.position.x - this.t.position.x) <= 10f)
				{
					if (Mathf.Abs(this.target.transform.position.y - this.t.position.y) <= 10f)
					{
						this.shooting = true;
						this.r.velocity = new Vector3(0f, 0f, 0f);
						this.nnetworkR2.mode = 1;
						// The position is captured before the half-second wait, so the egg flies
						// to where the target stood when the shot began.
						Vector3 targetPos = this.target.transform.position;
						yield return new WaitForSeconds(0.5f);
						base.GetComponent<NetworkView>().RPC("Au", RPCMode.All, new object[0]);
						if (GameScript.challengeLevel > 0)
						{
							this.p = (Network.Instantiate(this.egg1, this.t.position, Quaternion.identity, 0) as GameObject);
						}
						else
						{
							this.p = (Network.Instantiate(this.egg, this.t.position, Quaternion.identity, 0) as GameObject);
						}
						this.p.SendMessage("EnemySet", targetPos, SendMessageOptions.DontRequireReceiver);
						yield return new WaitForSeconds(0.5f);
						this.shooting = false;
					}
				}
			}
		}
	}

	private void Update()
	{
		if (this.target)
		{
			if (Mathf.Abs(this.target.transform.position.x - this.t.position.x) < 40f)
			{
				if (!this.attacking)
				{
					this.attacking = true;
					base.StartCoroutine(this.Attack());
				}
			}
			else
			{
				// A target more than 40 units away horizontally is dropped, and the enemy stops.
				this.target = null;
				this.r.velocity = new Vector3(0f, 0f, 0f);
			}
		}
		if (this.moving && !this.knocking && !this.shooting)
		{
			this.r.velocity = this.dir * this.spd;
		}
		else if (this.shooting && this.target && !this.knocking)
		{
			// The z component is cleared before normalizing, so the retreat stays in the play
			// plane at speed 1.
			Vector3 away = this.t.position - this.target.transform.position;
			away.z = 0f;
			away.Normalize();
			this.r.velocity = away * 1f;
		}
	}

	private IEnumerator Attack()
	{
		if (this.target.transform.position.x > this.t.position.x)
		{
			this.e.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		}
		else
		{
			this.e.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		}
		this.spd = 6f;
		// The direction is normalized from the full 3D offset, so the lunge also follows the
		// height difference.
		this.dir = this.target.transform.position - this.t.position;
		this.dir.Normalize();
		this.moving = true;
		// Range(2, 5) makes the lunge last 0.2 to 0.4 seconds, followed by a 0.5-second pause
		// before the next one.
		yield return new WaitForSeconds(UnityEngine.Random.Range(2, 5) * 0.1f);
		this.moving = false;
		yield return new WaitForSeconds(0.5f);
		this.attacking = false;
		yield break;
	}

	public Material gromegg1;

	public GameObject gromegg;

	public GameObject egg;

	public GameObject egg1;

	private bool attacking;

	private Vector3 dir;

	private bool moving;

	private float spd;

	private NetworkR2 nnetworkR2;

	private bool shooting;

	private GameObject p;
}
