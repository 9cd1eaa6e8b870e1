/*
 * Starts a server for 32 connections on port 25000, using NAT when there is no public address. The
 * host can press Space to spawn a ship and Z to spawn a worm.
 */
using UnityEngine;

public class MainScript : MonoBehaviour {
	void Start(){
		Network.InitializeServer(32, 25000, !Network.HavePublicAddress());
	}
	void Update () {
		if(Network.isServer){
		if(Input.GetKeyDown(KeyCode.Space)){
		GameObject a = Network.Instantiate(Resources.Load ("-"), new Vector3(0f, Random.Range (0, -10), 0f), Quaternion.identity, 0) as GameObject;
		a.name = "SHIP";
		}
		if(Input.GetKeyDown(KeyCode.Z)){
		GameObject c = Network.Instantiate(Resources.Load ("worm"), new Vector3(0f, Random.Range (0, -10), 0f), Quaternion.identity, 0) as GameObject;
		}
		}
	}
}
