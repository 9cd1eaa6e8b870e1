/*
 * The entry point of a level. It skins itself for the current biome and spawns portals on the
 * network at its spawn spots. Each portal is stored in GameScript.endPortal and its first child in
 * endPortalUA. Each portal is activated and told its destination biome by a buffered Set RPC.
 * GetPotentialBiome holds the weighted table of next biomes used for end portals.
 */
using UnityEngine;

public class EntranceScript : MonoBehaviour {
	
	public GameObject b;
	public GameObject[] spawnSpot = new GameObject[4];
	
	private void Start () {
		// A curBiome of 3, for example, loads z/entrance3.
		b.GetComponent<Renderer>().material = (Material)Resources.Load("z/entrance" + SpawnerScript.curBiome);
	}
	/// <summary>
	/// Spot 2 gets a portal back to the current biome, stored in slot 1, except when curBiome is 8.
	/// Spot 3 always gets a biome 98 portal in slot 3.
	/// </summary>
	public void SpawnTownPortal () {
		int[] biome = new int[4];
		
		if(SpawnerScript.curBiome != 8)
		{
			biome[1] = SpawnerScript.curBiome;
		
			GameScript.endPortal[1] = (GameObject)Network.Instantiate((GameObject)Resources.Load("portal"), new Vector3(spawnSpot[2].transform.position.x, spawnSpot[2].transform.position.y + 1.2f, 0), Quaternion.identity, 0);
			GameScript.endPortalUA[1] = GameScript.endPortal[1].transform.GetChild(0).gameObject;
			GameScript.endPortal[1].GetComponent<NetworkView>().RPC("Activate", RPCMode.All);
			// Set is buffered but Activate is not, so players who join later still receive the
			// destination.
			GameScript.endPortalUA[1].GetComponent<NetworkView>().RPC("Set", RPCMode.AllBuffered, biome[1], 0, 1);
		}
			
		biome[3] = 98;
			
		GameScript.endPortal[3] = (GameObject)Network.Instantiate((GameObject)Resources.Load("portal"), new Vector3(spawnSpot[3].transform.position.x, spawnSpot[3].transform.position.y + 1.2f, 0), Quaternion.identity, 0);
		GameScript.endPortalUA[3] = GameScript.endPortal[3].transform.GetChild(0).gameObject;
		GameScript.endPortal[3].GetComponent<NetworkView>().RPC("Activate", RPCMode.All);
		GameScript.endPortalUA[3].GetComponent<NetworkView>().RPC("Set", RPCMode.AllBuffered, biome[3], 0, 3);
	}
	/// <summary>
	/// Each of the three rolls is independent, so several portals can lead to the same biome.
	/// Portals are placed 1.2 units above spots 0 to 2.
	/// </summary>
	public void SpawnEndPortal () {
		int[] biome = new int[4];
		
		int fromBiome = SpawnerScript.curBiome;
		
		for(int i = 0; i < 3; i++) {
			biome[i] = GetPotentialBiome(fromBiome);
		}
		
		biome[3] = 98;
		
		for(int j = 0; j < 3; j++) {
			GameScript.endPortal[j] = (GameObject)Network.Instantiate((GameObject)Resources.Load("portal"), new Vector3(spawnSpot[j].transform.position.x, spawnSpot[j].transform.position.y + 1.2f, 0), Quaternion.identity, 0);
			GameScript.endPortalUA[j] = GameScript.endPortal[j].transform.GetChild(0).gameObject;
			GameScript.endPortal[j].GetComponent<NetworkView>().RPC("Activate", RPCMode.All);
			GameScript.endPortalUA[j].GetComponent<NetworkView>().RPC("Set", RPCMode.AllBuffered, biome[j], 0, j);
		}
	}
	/// <summary>
	/// Random.Range(0, 100) gives 0 to 99, so each threshold is a percentage. For b = 4, a roll of
	/// 80 gives biome 6. For b = 3, the odds are 30% to stay, 10% to 1, 20% to 2 and 40% to 4.
	/// Input 12 always stays 12. Any other input without a branch, such as 8 or 11, returns 0.
	/// </summary>
	private int GetPotentialBiome (int b) {
		int posBiome = 0;
		int rand;
		
		if(b == 0) {
			rand = Random.Range(0, 100);
			if(rand < 50) {
				posBiome = 0;
			}else if(rand < 75) {
				posBiome = 1;
			}else {
				posBiome = 2;
			}
		}
		else if(b == 1) {
			rand = Random.Range(0, 100);
			if(rand < 50) {
				posBiome = 1;
			}else if(rand < 75) {
				posBiome = 2;
			}else {
				posBiome = 0;
			}
		}
		else if(b == 2) {
			rand = Random.Range(0, 100);
			if(rand < 50) {
				posBiome = 2;
			}else if(rand < 75) {
				posBiome = 3;
			}else {
				posBiome = 4;
			}
		}
		else if(b == 3) {
			rand = Random.Range(0, 100);
			if(rand < 30) {
				posBiome = 3;
			}else if(rand < 40) {
				posBiome = 1;
			}else if(rand < 60) {
				posBiome = 2;
			}else {
				posBiome = 4;
			}
		}
		else if(b == 4) {
			rand = Random.Range(0, 100);
			if(rand < 50) {
				posBiome = 4;
			}else if(rand < 75) {
				posBiome = 5;
			}else {
				posBiome = 6;
			}
		}
		else if(b == 5) {
			rand = Random.Range(0, 100);
			if(rand < 50) {
				posBiome = 5;
			}else if(rand < 75) {
				posBiome = 6;
			}else {
				posBiome = 7;
			}
		}
		else if(b == 6) {
			rand = Random.Range(0, 100);
			if(rand < 50) {
				posBiome = 6;
			}else if(rand < 75) {
				posBiome = 7;
			}else {
				posBiome = 5;
			}
		}
		else if(b == 7) {
			rand = Random.Range(0, 100);
			if(rand < 45) {
				posBiome = 10;
			}else if(rand < 75) {
				posBiome = 6;
			}else {
				posBiome = 9;
			}
		}
		else if(b == 9) {
			rand = Random.Range(0, 100);
			if(rand < 50) {
				posBiome = 9;
			}else if(rand < 75) {
				posBiome = 7;
			}else {
				posBiome = 10;
			}
		}
		else if(b == 10) {
			rand = Random.Range(0, 100);
			if(rand < 50) {
				posBiome = 10;
			}else if(rand < 75) {
				posBiome = 9;
			}else {
				posBiome = 7;
			}
		}else if(b == 12) {
			posBiome = 12;
		}
		return posBiome;
	}
}
