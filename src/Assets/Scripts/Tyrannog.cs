/*
 * Drives an enemy that picks one of two attacks at random while it has a target, with that choice
 * made only on the server. Each attack is broadcast as an RPC so all peers play its animation. The
 * server alone aims the attack and applies its effect: a wall-aware leap for Attack1 and a burst
 * of meteors for Attack2. Update caps falling speed.
 */
using UnityEngine;
using System.Collections;

public class Tyrannog : EnemyScript 
{
	public GameObject meteor;
	bool charging = false;
	int dir = 2;
	
	void Awake()
	{
		// Layer 2 makes the attack animations play over lower layers, and speed 1.5 runs them half
		// again as fast.
		b.GetComponent<Animation>()["a1"].layer = 2;
		b.GetComponent<Animation>()["a2"].layer = 2;
		b.GetComponent<Animation>()["a1"].speed = 1.5f;
		b.GetComponent<Animation>()["a2"].speed = 1.5f;
		
		if(Network.isServer)
		{
			StartCoroutine(Charge());
		}
		else
		{
		}
		drops = new int[]{22,22,65};
		Initialize(120, 3, 50, drops, 50);
		
		networkR2 = (NetworkR2)gameObject.GetComponent("NetworkR2");
	}

	IEnumerator Charge()
	{
		while(true)
		{	
			if(target)
			{
				// The integer range gives 0 to 2: 0 picks Attack1, 1 picks Attack2, and 2 skips
				// this cycle. An attack cycle lasts 1.5 s and an idle one 0.5 s.
				int attack = Random.Range(0,3);
				if(attack == 0)
				{
					gameObject.GetComponent<NetworkView>().RPC("Attack1", RPCMode.All);
					yield return new WaitForSeconds(1);
				}
				else if(attack == 1)
				{
					gameObject.GetComponent<NetworkView>().RPC("Attack2", RPCMode.All);
					yield return new WaitForSeconds(1);
				}
			}
			yield return new WaitForSeconds(0.5f);
			charging = false;
		}
	}

	[RPC]
	void Attack1()
	{
		StartCoroutine(Attack1e());
	}
	IEnumerator Attack1e()
	{
		int facing = 0;
		if(Network.isServer)
		{
			// Only the server holds target, so only the server turns the model; on clients facing
			// stays 0 and is not used.
			if(target.transform.position.x > t.position.x)
			{
				facing = 1;
				e.transform.rotation = Quaternion.Euler(0,180,0);
			}
			else
			{
				facing = -1;
				e.transform.rotation = Quaternion.Euler(0,0,0);
			}
		}
		b.GetComponent<Animation>().Play("a1");
		yield return new WaitForSeconds(0.7f);
		if(Network.isServer)
		{
			// After the 0.7 s wind-up, a wall on layer 23 within 3 units overrides the facing so
			// the leap goes away from the wall.
			if(Physics.Raycast(t.position,  Vector3.left, 3, 1 << 23))
			{
				print("hittingleftwall");
				facing = 1;
				e.transform.rotation = Quaternion.Euler(0,180,0);
			}
			else if(Physics.Raycast(t.position, Vector3.right, 3, 1 << 23))
			{
				print("hittingrightwall");
				facing = -1;
				e.transform.rotation = Quaternion.Euler(0,0,0);
			}
			
			// The leap moves 25 units/s sideways and 10 up.
			r.velocity = new Vector3(25 * facing, 10, 0);
		}
	}

	[RPC]
	void Attack2()
	{
		StartCoroutine(Attack2e());
	}
	IEnumerator Attack2e()
	{
		if(Network.isServer)
		{
			if(target.transform.position.x > t.position.x)
			{
				e.transform.rotation = Quaternion.Euler(0,180,0);
			}
			else
			{
				e.transform.rotation = Quaternion.Euler(0,0,0);
			}
		}
		b.GetComponent<Animation>().Play("a2");
		yield return new WaitForSeconds(0.5f);
		if(Network.isServer)
		{
			// The target is checked here and in the loop because it can be cleared during the
			// waits. At most five meteors spawn, 0.2 s apart, and each is given the target's
			// position when it spawns.
			if(target && Vector3.Distance(target.transform.position, t.position) < 30)
			{
				for(int i = 0; i < 5 && target; i++)
				{
					GameObject p = (GameObject)Network.Instantiate(meteor, t.position, Quaternion.identity, 0);
					p.SendMessage("EnemySet", target.transform.position, SendMessageOptions.DontRequireReceiver);
					yield return new WaitForSeconds(0.2f);
				}
			}
		}
	}

	void Update()
	{
		if(Network.isServer)
		{
			if(target && !knocking && !dead)
			{
			}
			// Caps falling speed at -19 once it drops below -20.
			if(r.velocity.y < -20)
			{
				r.velocity = new Vector3(r.velocity.x, -19, 0);
			}
		}
	}
}
