/*
 * On start, this loads the background and grass materials for the current biome and this piece's
 * type. On the server, a town background piece also spawns up to 20 networked props along the
 * floor, and these are removed across the network when the piece is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class GroundScript : MonoBehaviour
{
	private void Start()
	{
		this.b.GetComponent<Renderer>().material = (Resources.Load(string.Concat(new object[]
		{
			"z/z",
			SpawnerScript.curBiome,
			"bg",
			this.type
		})) as Material);
		this.grass[0].GetComponent<Renderer>().material = (Resources.Load("plat/g" + SpawnerScript.curBiome + "g0") as Material);
		this.grass[1].GetComponent<Renderer>().material = (Resources.Load("plat/g" + SpawnerScript.curBiome + "g1") as Material);
		// Types below 3 have four grass pieces; other types set only the first two.
		if (this.type < 3)
		{
			this.grass[2].GetComponent<Renderer>().material = (Resources.Load("plat/g" + SpawnerScript.curBiome + "g0") as Material);
			this.grass[3].GetComponent<Renderer>().material = (Resources.Load("plat/g" + SpawnerScript.curBiome + "g1") as Material);
		}
		if (Network.isServer && GameScript.isTown && this.isBG)
		{
			base.StartCoroutine(this.GenerateFloor());
		}
	}

	private IEnumerator GenerateFloor()
	{
		bool negate = false;
		// Slots sit 3 units apart starting 30 units to the left, so i = 0 lands at x - 30 and i =
		// 19 at x + 27.
		float curX = base.transform.position.x - 30f;
		int i = 0;
		while (i < 20)
		{
			if (!negate)
			{
				int curThing = UnityEngine.Random.Range(0, 10);
				if (curThing < 5)
				{
					this.stuff[i] = (Network.Instantiate(Resources.Load("npc/itemStand"), new Vector3(curX + i * 3f, -6.7f, 0f), Quaternion.identity, 0) as GameObject);
				}
				else if (curThing < 7)
				{
					this.stuff[i] = (Network.Instantiate(Resources.Load("npc/house" + SpawnerScript.curBiome), new Vector3(curX + i * 3f, -6.7f, 0f), Quaternion.identity, 0) as GameObject);
					// A house takes its own slot and the next one, and negate leaves that
					// following slot empty.
					negate = true;
				}
				else if (curThing < 9)
				{
					this.stuff[i] = (Network.Instantiate(Resources.Load("npc/npc" + SpawnerScript.curBiome), new Vector3(curX + i * 3f, -6.7f, 0f), Quaternion.identity, 0) as GameObject);
				}
			}
			else
			{
				negate = false;
			}
			i++;
		}
		yield return null;
		yield break;
	}

	private void OnDestroy()
	{
		if (Network.isServer)
		{
			// GenerateFloor only writes the first 20 of the 30 slots, and empty slots are skipped
			// here.
			for (int i = 0; i < 30; i++)
			{
				if (this.stuff[i])
				{
					// Buffered RPCs for the prop are removed before it is destroyed, so clients
					// that join later do not replay them.
					Network.RemoveRPCs(this.stuff[i].GetComponent<NetworkView>().viewID);
					Network.Destroy(this.stuff[i]);
				}
			}
		}
	}

	public bool isBG;

	public int type;

	public GameObject b;

	public ParticleSystem particles;

	public GameObject[] grass = new GameObject[4];

	private GameObject[] stuff = new GameObject[30];
}
