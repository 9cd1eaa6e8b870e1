/*
 * Keeps this object on the player in x and y while Start's coroutine, after one frame, starts a
 * 32-connection server on port 25000, spawns the player at the ship, sets up droids, calls
 * TeleportPlayer(99), sends the look to all peers buffered, then adds a second of lifetime each
 * second the player is not dead.
 */
using UnityEngine;
using System.Collections;

public class MenuScript : MonoBehaviour {
	public static GameObject player;
	public static GameObject playerAppearance;
	public static int playersReady;
	public static bool selectedMultiplayer;
	public static int lifetime; //Seconds the character has been alive
	private GameScript gameScript;
	private SpawnerScript spawner;

	void Start () {
		gameScript = (GameScript)GetComponent("GameScript");
		spawner = (SpawnerScript)GetComponent("SpawnerScript");
		StartCoroutine(StartGame());
	}

	void Update () {
		if (player) {
			transform.position = new Vector3(player.transform.position.x, player.transform.position.y, transform.position.z);
		}
	}

	IEnumerator StartGame () {
		yield return null;
		// NAT punch-through is asked for only when the machine has no public address.
		Network.InitializeServer(32, 25000, !Network.HavePublicAddress());
		GameScript.spawnPos = spawner.ship.transform.position;
		player = (GameObject)Network.Instantiate(Resources.Load("player"), GameScript.spawnPos, Quaternion.identity, 0);
		playerAppearance = ((PlayerScript)player.GetComponent("PlayerScript")).e;
		gameScript.InitializeDroids();
		gameScript.TeleportPlayer(99);
		playerAppearance.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, GameScript.equippedIDs, 0, GameScript.dead);
		while (player) {
			yield return new WaitForSeconds(1);
			if (!GameScript.dead) {
				lifetime++;
			}
		}
	}
}
