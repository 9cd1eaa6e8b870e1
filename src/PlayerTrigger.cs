/*
 * Lets the player pick up interactions and screen limits from trigger colliders that touch this
 * object. Awake caches the PlayerScript on the assigned player and the GameScript on the main
 * camera. Entering a layer-12 object stores it in portal and in the static
 * PlayerScript.curInteractObj, calls W(0), and passes an id from GetNPCid to SetCurrentNPC.
 * Leaving any layer-12 object calls W(1). Layer 13 or 21 objects get a "Request" message, and
 * objects tagged "limit" are turned into a Limit index from their name.
 */
using UnityEngine;

public class PlayerTrigger : MonoBehaviour
{
	public GameObject player;

	private PlayerScript playerScript;

	public GameObject portal;

	private GameScript gameScript;

	private void Awake()
	{
		// Awake runs before any trigger callback, so playerScript is set by the time
		// OnTriggerEnter and OnTriggerExit use it.
		this.playerScript = (PlayerScript)this.player.GetComponent("PlayerScript");
		this.gameScript = (GameScript)Camera.main.GetComponent("GameScript");
	}

	/// <summary>
	/// Matches the exact, case-sensitive GameObject name against a fixed list. Several names share
	/// an id: "portal" and "npc2106(Clone)" both give 3, and every stand variant gives 53. Names
	/// ending in "(Clone)" match objects created at runtime with Instantiate, which adds that
	/// suffix. Portals renamed by PortalScript.SE or SetName to "port"+slot resolve here too, so
	/// slot 2 gives "port2" and id 2. Ids 44 to 49 are never returned.
	/// </summary>
	private int GetNPCid(string name)
	{
		int id = 0;
		if (name == "port0")
		{
			id = 0;
		}
		else if (name == "port1")
		{
			id = 1;
		}
		else if (name == "port2")
		{
			id = 2;
		}
		else if (name == "portal")
		{
			id = 3;
		}
		else if (name == "npc2106(Clone)")
		{
			id = 3;
		}
		else if (name == "npc2108(Clone)")
		{
			id = 4;
		}
		else if (name == "doorToShip")
		{
			id = 5;
		}
		else if (name == "npc2105(Clone)")
		{
			id = 6;
		}
		else if (name == "port9")
		{
			id = 7;
		}
		else if (name == "npcStorage")
		{
			id = 8;
		}
		else if (name == "npcStorage(Clone)")
		{
			id = 8;
		}
		else if (name == "npc2100(Clone)")
		{
			id = 8;
		}
		else if (name == "npc2102(Clone)")
		{
			id = 9;
		}
		else if (name == "npc2101(Clone)")
		{
			id = 10;
		}
		else if (name == "npcCooking")
		{
			id = 11;
		}
		else if (name == "npc2104(Clone)")
		{
			id = 12;
		}
		else if (name == "revive")
		{
			id = 13;
		}
		else if (name == "npc2107(Clone)")
		{
			id = 14;
		}
		else if (name == "port3")
		{
			id = 15;
		}
		else if (name == "chest")
		{
			id = 16;
		}
		else if (name == "npc2103(Clone)")
		{
			id = 17;
		}
		else if (name == "doorToHQ")
		{
			id = 18;
		}
		else if (name == "doorToMarket2")
		{
			id = 19;
		}
		else if (name == "npcHelpBot")
		{
			id = 20;
		}
		else if (name == "npcAtlas")
		{
			id = 21;
		}
		else if (name == "npcHelpBot2")
		{
			id = 22;
		}
		else if (name == "npcGafgard")
		{
			id = 23;
		}
		else if (name == "npcFlora")
		{
			id = 24;
		}
		else if (name == "npcHedwig")
		{
			id = 25;
		}
		else if (name == "npcLorsavel")
		{
			id = 26;
		}
		else if (name == "npcTrasher")
		{
			id = 27;
		}
		else if (name == "npcCard")
		{
			id = 28;
		}
		else if (name == "npcLenny")
		{
			id = 29;
		}
		else if (name == "npcPrism(Clone)")
		{
			id = 30;
		}
		else if (name == "npcUltimate(Clone)")
		{
			id = 31;
		}
		else if (name == "npcQuest(Clone)")
		{
			id = 32;
		}
		else if (name == "npcGearMod(Clone)")
		{
			id = 33;
		}
		else if (name == "wallace(Clone)")
		{
			id = 34;
		}
		else if (name == "gromwell(Clone)")
		{
			id = 35;
		}
		else if (name == "perceval(Clone)")
		{
			id = 36;
		}
		else if (name == "ringabolt(Clone)")
		{
			id = 37;
		}
		else if (name == "winston(Clone)")
		{
			id = 38;
		}
		else if (name == "seizer(Clone)")
		{
			id = 39;
		}
		else if (name == "megachest(Clone)")
		{
			id = 40;
		}
		else if (name == "bolgon(Clone)")
		{
			id = 41;
		}
		else if (name == "npcPeon")
		{
			id = 42;
		}
		else if (name == "atlasdead(Clone)")
		{
			id = 43;
		}
		else if (name == "objective1(Clone)")
		{
			id = 50;
		}
		else if (name == "objective2(Clone)")
		{
			id = 51;
		}
		else if (name == "objective3(Clone)")
		{
			id = 52;
		}
		else if (name == "itemStand(Clone)")
		{
			id = 53;
		}
		else if (name == "chipStand(Clone)")
		{
			id = 53;
		}
		else if (name == "chipStand2(Clone)")
		{
			id = 53;
		}
		else if (name == "itemStand2(Clone)")
		{
			id = 53;
		}
		else if (name == "lorsavelStand")
		{
			id = 53;
		}
		else if (name == "buildStand")
		{
			id = 53;
		}
		else if (name == "buildStand(Clone)")
		{
			id = 53;
		}
		else if (name == "chaliceBook(Clone)")
		{
			id = 54;
		}
		else
		{
			// Any name not listed, including a portal slot such as "port5", falls through to 1000.
			id = 1000;
		}
		return id;
	}

	private void OnTriggerExit(Collider c)
	{
		// W(1) runs for any layer-12 object that is left, even if it is not the one stored in
		// portal.
		if (c.gameObject.layer == 12)
		{
			this.playerScript.W(1);
		}
	}

	private void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.layer == 12)
		{
			// A "revive" object counts only when its NetworkView belongs to another peer. One
			// owned by this peer is ignored on entry, but leaving it still calls W(1).
			if (c.gameObject.name == "revive")
			{
				if (!c.gameObject.GetComponent<NetworkView>().isMine)
				{
					this.portal = c.gameObject;
					// curInteractObj is static, so it is shared by every PlayerScript instance
					// rather than held by this player.
					PlayerScript.curInteractObj = c.gameObject;
					this.playerScript.W(0);
					this.playerScript.SetCurrentNPC(this.GetNPCid(c.gameObject.name));
				}
			}
			else
			{
				this.portal = c.gameObject;
				PlayerScript.curInteractObj = c.gameObject;
				this.playerScript.W(0);
				this.playerScript.SetCurrentNPC(this.GetNPCid(c.gameObject.name));
			}
		}
		else if (c.gameObject.layer == 13 || c.gameObject.layer == 21)
		{
			// SendMessage without options requires a receiver, so Unity logs an error if the
			// object has no Request method.
			c.gameObject.SendMessage("Request");
		}
		else if (c.gameObject.tag == "limit")
		{
			MonoBehaviour.print("limtimtit");
			string limitName = c.gameObject.name;
			// The four known names map to 0 top, 1 right, 2 bottom and 3 left. Any other name with
			// the "limit" tag does nothing.
			if (limitName == "topLimit")
			{
				this.playerScript.Limit(0);
			}
			else if (limitName == "rightLimit")
			{
				this.playerScript.Limit(1);
			}
			else if (limitName == "botLimit")
			{
				this.playerScript.Limit(2);
			}
			else if (limitName == "leftLimit")
			{
				this.playerScript.Limit(3);
			}
		}
	}
}
