/*
 * A relic pickup. Only the server keeps the collider enabled, and the first contact by a layer 8
 * or 26 object sends Anim to every peer. Each peer plays the sound, spawns the relic text and runs
 * AnimN: animation "a" at 0.6 speed, the shine, GameScript.Relic(), and after 2.5 s the animation
 * on e. Half a second later the server moves the relic to y = 500 and, 2 s after that, destroys it
 * across the network.
 */
using System;
using System.Collections;
using UnityEngine;

public class RelicScript : MonoBehaviour
{
	public GameObject e;

	public GameObject b;

	public GameObject shine;

	private GameScript gamescript;

	private bool activated;

	[RPC]
	private void Anim()
	{
		// The volume is soundLevel / 10, so a level of 7 plays at 0.7.
		base.GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/relic"), Menuu.soundLevel / 10f);
		base.StartCoroutine(this.AnimN());
		UnityEngine.Object.Instantiate(Resources.Load("txtRelic"), base.transform.position, Quaternion.identity);
	}

	private IEnumerator AnimN()
	{
		this.b.GetComponent<Animation>().Stop();
		this.b.GetComponent<Animation>().Play("a");
		this.shine.SetActive(true);
		// Relic() runs on every peer that receives the Anim RPC, not only on the server.
		this.gamescript.Relic();
		yield return new WaitForSeconds(2.5f);
		this.e.GetComponent<Animation>().Play();
		yield return new WaitForSeconds(0.5f);
		if (Network.isServer)
		{
			base.transform.position = new Vector3(0f, 500f, 0f);
			yield return new WaitForSeconds(2f);
			Network.RemoveRPCs(base.GetComponent<NetworkView>().viewID);
			Network.Destroy(base.gameObject);
		}
	}

	private void Awake()
	{
		this.b.GetComponent<Animation>()["a"].speed = 0.6f;
		this.gamescript = (GameScript)Camera.main.gameObject.GetComponent("GameScript");
		if (!Network.isServer)
		{
			base.GetComponent<Collider>().enabled = false;
		}
	}

	private void OnTriggerEnter(Collider c)
	{
		// The activated flag makes sure only the first qualifying contact sends the RPC.
		if (Network.isServer && (c.gameObject.layer == 8 || c.gameObject.layer == 26) && !this.activated)
		{
			this.activated = true;
			base.GetComponent<NetworkView>().RPC("Anim", RPCMode.All, new object[0]);
		}
	}
}
