/*
 * On the server, a new chunk fills its spots with networked objects: three stands in a town,
 * otherwise a biome's enemy in spot 0 and a feature in spot 1. When the chunk is destroyed, the
 * server removes these objects together with their buffered RPCs.
 */
using UnityEngine;

public class ChunkScript : MonoBehaviour
{
	public GameObject[] side = new GameObject[4];
	public GameObject[] spot = new GameObject[4];
	private GameObject[] stuff = new GameObject[4];
	/// <summary>
	/// Shared by all chunks and read by Enemy before Start increments it: with feature 5 in biome 4
	/// a chunk gets e/tyrannog and obj/gearChalice, and feature becomes 6.
	/// </summary>
	private static int feature;

	private void Start()
	{
		if (Network.isServer)
		{
			if (GameScript.isTown)
			{
				Spawn("npc/chipStand", 0);
				Spawn("npc/itemStand2", 1);
				Spawn("npc/chipStand2", 2);
			}
			else
			{
				Spawn(Enemy(), 0);
				Spawn(new string[] { "obj/relic", "obj/gearChalice", "obj/ancientBuilding", "obj/plagueStand" }[feature++ % 4], 1);
			}
		}
	}

	private string Enemy()
	{
		switch (SpawnerScript.curBiome)
		{
			case 1: return "e/grompulus";
			case 4: return new string[] { "e/ancient", "e/tyrannog" }[feature % 2];
			case 6: return new string[] { "e/seed", "e/treant" }[feature % 2];
			case 7: return new string[] { "e/lavablob", "e/fireSlime" }[feature % 2];
		}
		return "e/glibglob";
	}

	private void InitializeSides(int[] sides)
	{
		for (int i = 0; i < 4; i++)
		{
			// A side entry of 0 shows that wall; any other value hides it.
			side[i].SetActive(sides[i] == 0);
		}
	}

	private void AlmostEnd()
	{
		side[1].SetActive(false);
	}

	private void SetObjective()
	{
		Spawn("objective" + Random.Range(1, 4), 3);
	}

	private void Spawn(string path, int i)
	{
		stuff[i] = (GameObject)Network.Instantiate(Resources.Load(path), spot[i].transform.position, Quaternion.identity, 0);
	}

	private void OnDestroy()
	{
		if (Network.isServer)
		{
			foreach (GameObject s in stuff)
			{
				if (s)
				{
					Network.RemoveRPCs(s.GetComponent<NetworkView>().viewID);
					Network.Destroy(s);
				}
			}
		}
	}
}
