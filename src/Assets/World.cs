/*
 * Holds the chunk size and seed for the scene and exposes the last awakened instance through
 * currentWorld.
 */
using UnityEngine;

public class World : MonoBehaviour {

	public static World currentWorld;
	
	public int seed;
	public int chunkWidth = 64;
	public int chunkHeight = 64;
	
	void Awake(){
		currentWorld = this;
		
		// A seed of 0 is replaced by a random one.
		if(seed == 0){
			seed = Random.Range(0, int.MaxValue);
		}
	}
	
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
