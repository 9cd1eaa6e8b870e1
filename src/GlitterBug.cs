/*
 * This is a fast enemy. On the server it rerolls its speed every half second. Update starts one
 * short Attack burst at a time whenever it has a target, and each burst picks a direction, faces
 * it, and moves for 0.3 s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GlitterBug : EnemyScript
{
	private void Awake()
	{
		this.drops = new int[]
		{
			21,
			21,
			31
		};
		base.Initialize(1, 1, 0, this.drops, 0);
		if (Network.isServer)
		{
			base.StartCoroutine(this.Speeds());
		}
	}

	private IEnumerator Speeds()
	{
		for (;;)
		{
			// Range(5, 8) gives 5, 6 or 7, so the speed is 15, 18 or 21; a celestial bug always
			// uses 3.
			this.spd = UnityEngine.Random.Range(5, 8) * 3f;
			if (this.isCelestial)
			{
				this.spd = 3f;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

	private void Update()
	{
		if (this.target && !this.attacking)
		{
			this.attacking = true;
			base.StartCoroutine(this.Attack());
		}
		if (this.moving && !this.knocking && this.target != null)
		{
			// The velocity is applied every frame during a burst, unless the bug is being knocked
			// back or the target is gone.
			this.r.velocity = this.dir * this.spd;
		}
	}

	private IEnumerator Attack()
	{
		// One roll in five, or any target farther than 20 units, sends the bug toward a random
		// point within about 30 units of the target.
		if (UnityEngine.Random.Range(0, 5) == 0 || Vector3.Distance(this.target.transform.position, this.t.position) > 20f)
		{
			Vector3 newPos = this.target.transform.position;
			newPos = new Vector3(newPos.x + UnityEngine.Random.Range(-30, 30), newPos.y + UnityEngine.Random.Range(-30, 30), 0f);
			this.dir = newPos - this.t.position;
		}
		else if (this.isCelestial)
		{
			Vector3 newPos;
			newPos = this.target.transform.position;
			newPos = new Vector3(newPos.x + UnityEngine.Random.Range(-30, 30), newPos.y + UnityEngine.Random.Range(-30, 30), 0f);
			this.dir = newPos - this.t.position;
		}
		else
		{
			Vector3 newPos;
			newPos = this.t.position;
			newPos = new Vector3(newPos.x + UnityEngine.Random.Range(-30, 30), newPos.y + UnityEngine.Random.Range(-30, 30), 0f);
			this.dir = newPos - this.target.transform.position;
		}
		this.dir.Normalize();
		// Moving right faces it at 180 degrees, and moving left faces it at 0.
		if (this.dir.x > 0f)
		{
			this.e.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		}
		else
		{
			this.e.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		}
		this.moving = true;
		yield return new WaitForSeconds(0.3f);
		this.moving = false;
		this.attacking = false;
		yield break;
	}

	private bool attacking;

	private Vector3 dir;

	private bool moving;

	private float spd;
}
