/*
 * TryToRevive has every peer run ReviveFinal on the player's network view.
 */
using UnityEngine;

public class ReviveScript : MonoBehaviour {

	public GameObject player;

	void TryToRevive () {
		player.GetComponent<NetworkView>().RPC("ReviveFinal", RPCMode.All);
	}
}
