/*
 * This is a heavy, server-driven enemy. While a target stays within 40 units horizontally, Update
 * starts one Attack at a time. Attack rolls 0 to 9: a roll of 0 to 5 walks toward the target for
 * one second, 6 or 7 winds up with a1 and dashes at speed 30, and 8 or 9 winds up with a2 and
 * fires three golem projectiles while drifting backward. The a1 and a2 animations and the face
 * swap reach every peer through RPC.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class GolemScript : EnemyScript
{
	private void Awake()
	{
		// Idle plays on layer 0 and both attacks on layer 1, so the attacks override idle while
		// they play.
		this.b.GetComponent<Animation>()["i"].layer = 0;
		this.b.GetComponent<Animation>()["a1"].layer = 1;
		this.b.GetComponent<Animation>()["a2"].layer = 1;
		this.b.GetComponent<Animation>()["i"].speed = 2f;
		this.b.GetComponent<Animation>()["a1"].speed = 1f;
		this.b.GetComponent<Animation>()["a2"].speed = 0.9f;
		this.drops = new int[]
		{
			21,
			21,
			31
		};
		base.Initialize(4000, 5, 1300, this.drops, 1300);
	}

	private void Update()
	{
		if (Network.isServer)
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
					// Going out of range drops the target and stops the golem, but an Attack
					// already in progress still finishes.
					this.target = null;
					this.r.velocity = new Vector3(0f, 0f, 0f);
				}
			}
			if (this.moving && !this.knocking)
			{
				// Only the walk branch drives the velocity every frame; the dash and shot branches
				// set it once and reset it afterwards.
				this.r.velocity = this.dir * this.spd;
			}
		}
	}

	[RPC]
	private void Anim1()
	{
		this.b.GetComponent<Animation>().Play("a1");
		base.StartCoroutine(this.Face());
	}

	[RPC]
	private void Anim2()
	{
		this.b.GetComponent<Animation>().Play("a2");
		base.StartCoroutine(this.Face());
	}

	private IEnumerator Face()
	{
		// The face shows face1 for 1.5 seconds and then goes back to face0.
		this.face.GetComponent<Renderer>().material = this.face1;
		yield return new WaitForSeconds(1.5f);
		this.face.GetComponent<Renderer>().material = this.face0;
		yield break;
	}

	private IEnumerator Attack()
	{
		int roll = UnityEngine.Random.Range(0, 10);
		// If the target is missing when the attack starts, targ stays at the origin, so the move
		// aims toward (0, 0, 0).
		Vector3 targ = new Vector3(0f, 0f, 0f);
		if (this.target)
		{
			targ = this.target.transform.position;
		}
		if (roll < 6)
		{
			if (targ.x > this.t.position.x)
			{
				this.e.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			}
			else
			{
				this.e.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			}
			// For example, challengeLevel 4 gives a walk speed of 7.
			this.spd = 5f + GameScript.challengeLevel * 0.5f;
			this.dir = targ - this.t.position;
			this.dir.Normalize();
			this.moving = true;
			yield return new WaitForSeconds(1f);
			this.moving = false;
			this.r.velocity = new Vector3(0f, 0f, 0f);
			yield return new WaitForSeconds(0.2f);
			this.attacking = false;
		}
		else if (roll < 8)
		{
			base.GetComponent<NetworkView>().RPC("Anim1", RPCMode.All, new object[0]);
			yield return new WaitForSeconds(1f);
			// The side is judged from the target position captured before the one-second windup,
			// not from where the target is now.
			if (targ.x > this.t.position.x)
			{
				this.e.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
				this.r.velocity = new Vector3(30f, 0f, 0f);
			}
			else
			{
				this.e.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
				this.r.velocity = new Vector3(-30f, 0f, 0f);
			}
			yield return new WaitForSeconds(1.5f);
			this.r.velocity = new Vector3(0f, 0f, 0f);
			this.attacking = false;
		}
		else
		{
			base.GetComponent<NetworkView>().RPC("Anim2", RPCMode.All, new object[0]);
			yield return new WaitForSeconds(1f);
			Vector3 aimPoint = new Vector3(0f, 0f, 0f);
			if (targ.x > this.t.position.x)
			{
				// The aim point is 20 units ahead on the side of the target, while the golem faces
				// that side and recoils the other way at speed 2.
				aimPoint = new Vector3(this.t.position.x + 20f, this.t.position.y, 0f);
				this.e.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
				this.r.velocity = new Vector3(-2f, 0f, 0f);
			}
			else
			{
				aimPoint = new Vector3(this.t.position.x - 20f, this.t.position.y, 0f);
				this.e.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
				this.r.velocity = new Vector3(2f, 0f, 0f);
			}
			// The three projectiles aim at the aim point and at 20 units above and below it,
			// forming a vertical spread.
			GameObject p = Network.Instantiate(Resources.Load("proj/golem"), this.t.position, Quaternion.identity, 0) as GameObject;
			p.SendMessage("EnemySet", aimPoint, SendMessageOptions.DontRequireReceiver);
			GameObject p2 = Network.Instantiate(Resources.Load("proj/golem"), this.t.position, Quaternion.identity, 0) as GameObject;
			p2.SendMessage("EnemySet", new Vector3(aimPoint.x, aimPoint.y + 20f, 0f), SendMessageOptions.DontRequireReceiver);
			GameObject p3 = Network.Instantiate(Resources.Load("proj/golem"), this.t.position, Quaternion.identity, 0) as GameObject;
			p3.SendMessage("EnemySet", new Vector3(aimPoint.x, aimPoint.y - 20f, 0f), SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(2f);
			this.r.velocity = new Vector3(0f, 0f, 0f);
			this.attacking = false;
		}
		yield break;
	}

	public Material face1;

	public Material face0;

	public Material wing11;

	public Material wing21;

	public Material blackHead;

	public GameObject face;

	public GameObject wing1;

	public GameObject wing2;

	public GameObject head;

	private bool attacking;

	private Vector3 dir;

	private bool moving;

	private float spd;
}
