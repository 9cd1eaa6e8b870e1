/*
 * Drives a ranged tree enemy whose behaviour runs only on the server. Two endless coroutines share
 * the target, dir, charging and shooting fields: Charge picks a side and a walking window, and
 * Shoot fires projectiles at targets within 40 units. Update turns those flags into movement each
 * frame and caps falling speed. Shoot broadcasts MakeFace so every peer shows the wind-up effects.
 */
using UnityEngine;
using System.Collections;

public class TreantScript : EnemyScript 
{
	public GameObject particless;
	bool charging = false;
	bool shooting = false;
	public GameObject hand;

	int dir = 2;
	
	public bool isShroomy;
	
	void Awake()
	{
		b.GetComponent<Animation>()["i"].speed = 1.5f;
		// Only the server starts the AI coroutines; clients react only to RPCs such as MakeFace.
		if(Network.isServer)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y + 3, 0);
			StartCoroutine(Charge());
			StartCoroutine(Shoot());
		}
		else
		{
		}
		drops = new int[]{24,24,24};
		Initialize(780, 15, 350, drops, 350);
		networkR2 = (NetworkR2)gameObject.GetComponent("NetworkR2");
	}

	[RPC]
	void MakeFace()
	{
		particless.SetActive(true);
		b.GetComponent<Animation>().Play("a");
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/yeti"), Menuu.soundLevel/10);
		StartCoroutine(EndParticle());
	}
	/// <summary>
	/// Hides the particles 1.6 s after MakeFace shows them.
	/// </summary>
	IEnumerator EndParticle()
	{
		yield return new WaitForSeconds(1.6f);
		particless.SetActive(false);
	}
	IEnumerator Shoot()
	{
		while(true)
		{
			if(target)
			{
				if(Vector3.Distance(target.transform.position, t.position) < 40)
				{
					shooting = true;
					GetComponent<NetworkView>().RPC("MakeFace", RPCMode.All);
					// Wind-up of 1.1 s while the face plays. The target is checked again
					// afterwards because it can be cleared in the meantime, and continue then
					// skips the 1.5 s wait at the bottom.
					yield return new WaitForSeconds(1.1f);
					if(!target)
					{
						shooting = false;
						continue;
					}
					GameObject p = (GameObject)Network.Instantiate(Resources.Load("proj/treantProj"), hand.transform.position, Quaternion.identity, 0);
					p.SendMessage("EnemySet", target.transform.position, SendMessageOptions.DontRequireReceiver);
					// Recoil pushes the enemy 5 units/s away from the side the target is on and
					// keeps its vertical speed.
					if(target.transform.position.x > t.position.x)
					{
						r.velocity = new Vector3(-5, r.velocity.y, 0);
					}
					else
					{
						r.velocity = new Vector3(5, r.velocity.y, 0);
					}
					// Random.Range with ints excludes the upper bound, so this adds -1, 0 or 1,
					// giving a cooldown of 0.5, 1.5 or 2.5 s.
					yield return new WaitForSeconds(1.5f + Random.Range(-1,2));
					shooting = false;
				}
				else
				{
					// A target 40 units or farther away is dropped, which also stops Charge and
					// Update from chasing it.
					target = null;
				}
			}
			yield return new WaitForSeconds(1.5f);
			
		}
	}
	IEnumerator Charge()
	{
		while(true)
		{	
			if(target)
			{
				// With a target, each cycle waits 0.5 s and then charges for about 1 s (two more
				// 0.5 s waits) before charging is cleared. Update therefore walks for roughly two
				// thirds of each 1.5 s cycle.
				yield return new WaitForSeconds(0.5f);
				charging = true;
				float yPower = 20;
				try
				{
					// Vertical speed is zeroed when the enemy is below the target. Reading
					// target.transform throws once the target object is destroyed, and the catch
					// then clears target.
					if(t.position.y < target.transform.position.y)
					{
						r.velocity = new Vector3(r.velocity.x, 0, 0);
					}
					if(target.transform.position.x > t.position.x)
					{
						dir = 1;
					}
					else
					{
						dir = 0;
					}
				}
				catch
				{
					target = null;
				}
				yield return new WaitForSeconds(0.5f);
				try
				{
					// A second check half a second later, which acts only when the target is more
					// than 8 units higher.
					if(t.position.y+8 < target.transform.position.y)
					{
						r.velocity = new Vector3(r.velocity.x, 0, 0);
					}
				}
				catch
				{
					target = null;
				}
			}
			else
			{
				// A dir of 2 means no side, so Update leaves velocity alone.
				dir = 2;
			}
			yield return new WaitForSeconds(0.5f);
			charging = false;
		}
	}

	void Update()
	{
		if(Network.isServer)
		{
			if(target && !knocking && !dead)
			{
				if(dir == 1)
				{
					// Walks at 3 units/s toward the target only inside the charge window and not
					// while a shot is under way. The model faces right by turning 180 degrees
					// about y.
					if(charging && !shooting)
					{
						networkR2.mode = 0;
						e.transform.rotation = Quaternion.Euler(0, 180, 0);
						r.velocity = new Vector3(3, r.velocity.y, 0);
					}
					else
					{
						networkR2.mode = 0;
					}
				}
				else if(dir == 0)
				{
					if(charging && !shooting)
					{
						networkR2.mode = 0;
						e.transform.rotation = Quaternion.Euler(0, 0, 0);
						r.velocity = new Vector3(-3, r.velocity.y, 0);
					}
					else
					{
						networkR2.mode = 0;
					}
				}
				else
				{
					networkR2.mode = 0;
				}
			}
			// Caps falling speed: any value below -20 is reset to -19.
			if(r.velocity.y < -20)
			{
				r.velocity = new Vector3(r.velocity.x, -19, 0);
			}
		}
	}
}
