/*
 * This enemy runs a server-only Behavior coroutine that turns gravity on after one second and then
 * flips its facing at random intervals. On the server, Update pushes it along x at speed 2 toward
 * its facing while moving is set, and sets the NetworkR2 mode to 5 when moving, 1 when yawning and
 * 0 otherwise. GlibGlob flashes the head material, and aud1 plays its sound as an RPC.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GlibglobScript : EnemyScript
{
	private void Awake()
	{
		this.networkR2 = (NetworkR2)base.gameObject.GetComponent("NetworkR2");
		this.b.GetComponent<Animation>()["i"].layer = 0;
		this.drops = new int[]
		{
			21,
			21,
			0
		};
		base.Initialize(15, 0, 4, this.drops, 0);
		if (Network.isServer)
		{
			base.StartCoroutine(this.Behavior());
		}
	}

	[RPC]
	private void aud1()
	{
		base.GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/glibglob") as AudioClip, Menuu.soundLevel / 10f);
	}

	private void GlibGlob()
	{
		base.StartCoroutine(this.GlibGlob2());
	}

	private IEnumerator GlibGlob2()
	{
		// The head alternates head2, head1, head2 and ends on head1, taking 0.5 s in total.
		this.head.GetComponent<Renderer>().material = this.head2;
		yield return new WaitForSeconds(0.2f);
		this.head.GetComponent<Renderer>().material = this.head1;
		yield return new WaitForSeconds(0.1f);
		this.head.GetComponent<Renderer>().material = this.head2;
		yield return new WaitForSeconds(0.2f);
		this.head.GetComponent<Renderer>().material = this.head1;
		yield break;
	}

	private IEnumerator Behavior()
	{
		yield return new WaitForSeconds(1f);
		this.r.useGravity = true;
		for (;;)
		{
			// Range(5, 10) gives integers 5 to 9, so the pauses last 1.0 to 1.8 seconds.
			yield return new WaitForSeconds(UnityEngine.Random.Range(5, 10) * 0.2f);
			// This tests the y component of the quaternion: a 180 degree yaw gives 1 and zero yaw
			// gives 0, so the facing toggles.
			if (this.e.transform.rotation.y > 0f)
			{
				this.e.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			}
			else
			{
				this.e.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			}
		}
	}

	private void Update()
	{
		if (Network.isServer)
		{
			if (this.moving && !this.knocking)
			{
				this.networkR2.mode = 5;
				// The same quaternion test decides the direction, so facing 180 degrees walks
				// toward positive x.
				if (this.e.transform.rotation.y > 0f)
				{
					this.r.velocity = new Vector3(2f, this.r.velocity.y, 0f);
				}
				else
				{
					this.r.velocity = new Vector3(-2f, this.r.velocity.y, 0f);
				}
			}
			else if (this.yawning)
			{
				this.networkR2.mode = 1;
			}
			else
			{
				this.networkR2.mode = 0;
			}
		}
	}

	public Material head1;

	public Material head2;

	private bool moving;

	private bool yawning;

	public GameObject head;
}
