/*
 * Handles equipment and droid slot swaps, camera zoom steps, entering and leaving NPC dialogue,
 * boss sound cues, random world events and one story choice. SwapItem checks that the held item's
 * id fits the target slot, exchanges the two items, and for slots above 35 moves GEARSTAT by the
 * difference between the incoming and outgoing items before refreshing derived values and
 * rebroadcasting equipped ids. RandomEvent starts one of three coroutines; each announces itself
 * to every peer through EPICTEXT, and only the server spawns the networked enemies. MenuStory
 * fills and shows the story menu, whose buttons lead to SelectChoice.
 */
using UnityEngine;
using System.Collections;

public partial class GameScript : MonoBehaviour {
	void SwapItem(int slot) {
		// Rejects the swap when the held id is outside the slot's range: 36 takes 300–599, 37
		// takes 600–699, 38 takes 700–799, 39 takes 800–899, 40 and 41 take 900–999, and slots
		// above 41 take 1000–1999. Slots below 6 refuse ids 1000–1999 once droidCount reaches 3.
		// For example, holding id 650 over slot 36 fails, while slots 6–35 accept any id.
		if((slot == 36 && (holdingItem.id < 300 || holdingItem.id > 599)) || (slot == 37 && (holdingItem.id < 600 || holdingItem.id > 699)) || (slot == 38 && (holdingItem.id < 700 || holdingItem.id > 799)) || (slot == 39 && (holdingItem.id < 800 || holdingItem.id > 899)) || (slot > 41 && (holdingItem.id < 1000 || holdingItem.id >= 2000)) || ((slot == 40 || slot == 41) && (holdingItem.id < 900 || holdingItem.id > 999)) || (slot < 6 && holdingItem.id >= 1000 && droidCount >= 3 && holdingItem.id < 2000)) {
			Error(2);
			return;
		}
		// After these three lines inventory[slot] holds the incoming item and holdingItem holds
		// the outgoing one, and all droid and stat code below relies on that orientation.
		Item tempItem = holdingItem;
		holdingItem = inventory[slot];
		inventory[slot] = tempItem;
		RefreshSlot(slot);
		RefreshHoldingSlot();

		//refresh droids
		if(slot > 41 && slot < 45) {
			// Slots 42–44 map to droid[0..2] through slot-42. droidCount rises only when the item
			// taken out is not also a droid id; swapping one droid for another leaves the count
			// unchanged.
			if(inventory[slot].id >= 1000 && inventory[slot].id < 2000) {
				if(holdingItem.id >= 1000 && holdingItem.id < 2000) { //switch a droid, no need to count
					print("swapped droids");
					UpdateDroids();

					// SetStats is sent after UpdateDroids, passing the id of the droid now in the
					// slot.
					droid[slot-42].SendMessage("SetStats", inventory[slot].id);
				}
				else {
					droidCount++;
					UpdateDroids();

					droid[slot-42].SendMessage("SetStats", inventory[slot].id);
				}
			}
		}

		//refresh stats
		if(slot > 35) {
			// Droid slots play placeD, while slots 36–41 play bling, followed by a burst at the
			// slot icon.
			if(slot > 41)
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/placeD"), Menuu.soundLevel/10);
			else
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bling"), Menuu.soundLevel/10);
			Instantiate(Resources.Load("clickBurst"), new Vector3(invIcon[slot].transform.position.x,invIcon[slot].transform.position.y,0), Quaternion.identity);
			// Only slots 36–39 are mirrored into equippedIDs[0..3], the array sent in the UA RPC
			// below; slots 40, 41 and the droid slots change stats but not that array.
			if(slot == 36)
				equippedIDs[0] = inventory[slot].id;
			else if(slot == 37)
				equippedIDs[1] = inventory[slot].id;
			else if(slot == 38)
				equippedIDs[2] = inventory[slot].id;
			else if(slot == 39)
				equippedIDs[3] = inventory[slot].id;

			int i;
			int[] stats = GetGearBaseStats(inventory[slot].id);
			int[] HOLDstats = GetGearBaseStats(holdingItem.id);
			int ITEMLVL = GetItemLevel(inventory[slot].exp);
			int HOLDITEMLVL = GetItemLevel(holdingItem.exp);
			// For each of the six stats, the incoming item adds tier*3 + base*level wherever its
			// base stat is positive, and the outgoing item removes the same amount computed from
			// its own values. Example: incoming tier 2, base 5, level 4 adds 6+20=26; outgoing
			// tier 1, base 3, level 2 removes 3+6=9, a net change of +17.
			for(i=0;i<6;i++) {
				if(stats[i] > 0) {
					GEARSTAT[i] += (inventory[slot].tier*3)+(stats[i]*ITEMLVL);
					txtPlayerStat[i].GetComponent<Animation>().Play();
				}
				if(HOLDstats[i] > 0) {
					GEARSTAT[i] -= (holdingItem.tier*3)+(HOLDstats[i]*HOLDITEMLVL);
					txtPlayerStat[i].GetComponent<Animation>().Play();
				}


				for(int j=0;j<3;j++) {
					// Aspect ids 201–206 map to stats 0–5, so aspect 203 with aspectLvl 7 adds 7
					// to GEARSTAT[2]; any other aspect id affects no stat here.
					if(inventory[slot].aspect[j]-200 == (i+1)) {
						GEARSTAT[i] += inventory[slot].aspectLvl[j];
					}
					if(holdingItem.aspect[j]-200 == (i+1)) {
						GEARSTAT[i] -= holdingItem.aspectLvl[j];
					}
				}
			}


			// GEARSTAT is fully updated before these refreshes run, so the derived values are
			// computed from the new totals.
			RefreshStats();
			RefreshMODS();
			UpdateHP();
			UpdateEnergy();
			UpdateMana();
			// Clearing the view's buffered RPCs first leaves only the latest UA call buffered for
			// players who join later, rather than one buffered call per swap.
			Network.RemoveRPCs(MenuScript.playerAppearance.GetComponent<NetworkView>().viewID);
			MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, equippedIDs, 0, dead);
		}
		else
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel/10);
	}




	//cam zoom
	IEnumerator CameraZoom2(int a) {
		// Any value of a other than 0 zooms out. The size moves 0.5 per step and is then snapped
		// to the exact target, so a start of 16.2 steps through 15.7, 15.2 and 14.7 and then
		// becomes 15. CameraZoom2 works between 15 and 17.
		if(a == 0) { //zoom in
			while(Camera.main.orthographicSize > 15) {
				Camera.main.orthographicSize -= 0.5f;
				yield return new WaitForSeconds(.005f);
			}
			Camera.main.orthographicSize = 15;
		}
		else {
			while(Camera.main.orthographicSize < 17) {
				Camera.main.orthographicSize += 0.5f;
				yield return new WaitForSeconds(.005f);
			}
			Camera.main.orthographicSize = 17;
		}
	}
	/// <summary>
	/// Same stepping as CameraZoom2, but between sizes 13 and 15.
	/// </summary>
	IEnumerator CameraZoom(int a) {
		if(a == 0) { //zoom in
			while(Camera.main.orthographicSize > 13) {
				Camera.main.orthographicSize -= 0.5f;
				yield return new WaitForSeconds(.005f);
			}
			Camera.main.orthographicSize = 13;
		}
		else {
			while(Camera.main.orthographicSize < 15) {
				Camera.main.orthographicSize += 0.5f;
				yield return new WaitForSeconds(.005f);
			}
			Camera.main.orthographicSize = 15;
		}
	}



	//NPCs
	public void NPCAtlasDead() {
		// Every NPC handler starts EnterTalking as a coroutine and then calls Talk immediately
		// with that NPC's dialogue index. Only NPCAtlas passes allegianceQuest as the second
		// argument.
		StartCoroutine(EnterTalking());
		Talk(17,0,0);
	}
	public void NPCAtlas() {
		StartCoroutine(EnterTalking());
		Talk(1,allegianceQuest,0);
	}
	public void NPCHelpBot() {
		StartCoroutine(EnterTalking());
		Talk(0,0,0);
	}
	public void NPCHelpBot2() {
		StartCoroutine(EnterTalking());
		Talk(2,0,0);
	}
	public void NPCGafgard() {
		StartCoroutine(EnterTalking());
		Talk(3,0,0);
	}
	public void NPCFlora() {
		StartCoroutine(EnterTalking());
		Talk(4,0,0);
	}
	public void NPCHedwig() {
		StartCoroutine(EnterTalking());
		Talk(5,0,0);
	}
	public void NPCLorsavel() {
		StartCoroutine(EnterTalking());
		Talk(6,0,0);
	}
	public void NPCCard() {
		StartCoroutine(EnterTalking());
		Talk(7,0,0);
	}
	public void NPCLenny() {
		StartCoroutine(EnterTalking());
		Talk(8,0,0);
	}
	public void NPCPeon() {
		StartCoroutine(EnterTalking());
		Talk(16,0,0);
	}
	public void NPCBolgon() {
		StartCoroutine(EnterTalking());
		Talk(15,0,0);
	}
	public void NPCSeizer() {
		StartCoroutine(EnterTalking());
		Talk(14,0,0);
	}
	public void NPCWinston() {
		StartCoroutine(EnterTalking());
		Talk(13,0,0);
	}
	public void NPCWallace() {
		StartCoroutine(EnterTalking());
		Talk(9,0,0);
	}
	public void NPCGromwell() {
		StartCoroutine(EnterTalking());
		Talk(10,0,0);
	}
	public void NPCPerceval() {
		StartCoroutine(EnterTalking());
		Talk(11,0,0);
	}
	public void NPCRingabolt() {
		StartCoroutine(EnterTalking());
		Talk(12,0,0);
	}
	public void LeaveNPC() {
		// When the inventory is open with any of these menus showing, the call only closes menus;
		// a later call, once none are showing, exits talking.
		if(inventoryOpen && (menuStorage.activeSelf || menuCraft.activeSelf || menuRecipe.activeSelf || menuGather.activeSelf || menuEmblemForge.activeSelf || menuQuest.activeSelf || menuGearMods.activeSelf || menuPlanets.activeSelf || menuBook.activeSelf || menuCombat.activeSelf || menuTrasher.activeSelf || menuPrism.activeSelf)) {
			CloseAllMenus();
		}
		else if(talking) {
			StartCoroutine(ExitTalking());
		}
	}



	//boss specials
	void Glitter() {
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/glitter"), Menuu.soundLevel/10);
	}
	void AUDSPEC() {
		// AUDSPEC through AUDSPEC3 reach every peer, the sender included, while Glitter and
		// AUDSPEC4 play only on this machine.
		GetComponent<NetworkView>().RPC("AS", RPCMode.All);
	}
	void AUDSPEC2() {
		GetComponent<NetworkView>().RPC("AS2", RPCMode.All);
	}
	void AUDSPEC3() {
		GetComponent<NetworkView>().RPC("AS3", RPCMode.All);
	}
	void AUDSPEC4() {
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/AS4"), Menuu.soundLevel/10);
	}


	[RPC] void AS() {
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/glitter"), Menuu.soundLevel/10);
	}
	[RPC] void AS2() {
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/glitter3"), Menuu.soundLevel/10);
	}
	[RPC] void AS3() {
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/glitter4"), Menuu.soundLevel/10);
	}



	///RANDOM EVENTS
	void RandomEvent() {
		// Integer Random.Range excludes its upper bound, so r is 0–9 and an event starts one call
		// in ten; k is 0–2 and picks each event equally often.
		int r = Random.Range(0,10);
		if(r == 0) {
			int k = Random.Range(0,3);
			if(k == 0)
				StartCoroutine(SpacePirates());
			else if(k == 1)
				StartCoroutine(GlitterBug());
			else if(k == 2)
				StartCoroutine(Meteors());
		}
	}
	IEnumerator Meteors()
	{
		// Waits 5–9 whole seconds, and events are skipped in biomes 8 and 9. Outside an instance,
		// or in town, the else branch only waits one frame; the second check then prevents any
		// spawning.
		yield return new WaitForSeconds(Random.Range(5,10));
		if(SpawnerScript.curBiome != 8 && SpawnerScript.curBiome != 9) {
			if(inInstance && !isTown)
				GetComponent<NetworkView>().RPC("EPICTEXT", RPCMode.All, 10);
			else
				yield return null;
			yield return new WaitForSeconds(Random.Range(10,20));
			if(inInstance && !isTown) {
				GetComponent<NetworkView>().RPC("EPICTEXT", RPCMode.All, 13);
				if(Network.isServer && MenuScript.player != null) {
					// On the server this spawns up to 50 meteors one second apart, each 40 above
					// the player at an x offset of -20 to 69 and aimed at a separate random x at
					// the player's height. One in three uses meteor and the rest use meteor2. The
					// loop stops as soon as the player leaves the instance or enters town.
					for(int m=0;m<50;m++) {
						if(!isTown && inInstance) {
							Vector3 meteorPos = new Vector3(MenuScript.player.transform.position.x+Random.Range(-20,70),MenuScript.player.transform.position.y+40,0);
							GameObject thisEnemy;
							if(Random.Range(0,3) == 0)
								thisEnemy = (GameObject)Network.Instantiate(meteor, meteorPos, Quaternion.identity, 0);
							else
								thisEnemy = (GameObject)Network.Instantiate(meteor2, meteorPos, Quaternion.identity, 0);
							Vector3 target = new Vector3(MenuScript.player.transform.position.x+Random.Range(-20,70),MenuScript.player.transform.position.y,0);
							thisEnemy.SendMessage("EnemySet", target, SendMessageOptions.DontRequireReceiver);
							yield return new WaitForSeconds(1f);
						}
						else
							break;
					}
				}
			}
			else {
				yield return null;
			}
		}
	}
	IEnumerator GlitterBug()
	{
		yield return new WaitForSeconds(Random.Range(2,5));
		if(SpawnerScript.curBiome != 8 && SpawnerScript.curBiome != 9) {
			if(inInstance && !isTown)
				GetComponent<NetworkView>().RPC("EPICTEXT", RPCMode.All, 12);
			else
				yield return null;
			if(inInstance && !isTown) {
				if(Network.isServer && MenuScript.player != null) {
					// Spawns a single glitterbug 40 units to the right of the player, with a y
					// offset of -10 to 10.
					Network.Instantiate(Resources.Load("e/glitterbug"), new Vector3(MenuScript.player.transform.position.x+40f,MenuScript.player.transform.position.y+Random.Range(-10,11),0), Quaternion.identity, 0);
				}
			}
			else {
				yield return null;
			}
		}
	}
	IEnumerator SpacePirates()
	{
		yield return new WaitForSeconds(Random.Range(5,10));
		if(SpawnerScript.curBiome != 8 && SpawnerScript.curBiome != 9) {
			if(inInstance && !isTown)
				GetComponent<NetworkView>().RPC("EPICTEXT", RPCMode.All, 10);
			else
				yield return null;
			yield return new WaitForSeconds(Random.Range(10,20));
			if(inInstance && !isTown) {
				GetComponent<NetworkView>().RPC("EPICTEXT", RPCMode.All, 11);
				if(Network.isServer && MenuScript.player != null) {
					// Spawns three pirates 35 units above the player, three seconds apart,
					// checking isTown again before each one.
					if(!isTown)
						Network.Instantiate(Resources.Load("e/pirate"), new Vector3(MenuScript.player.transform.position.x,MenuScript.player.transform.position.y+35,0), Quaternion.identity, 0);
					yield return new WaitForSeconds(3);
					if(!isTown)
						Network.Instantiate(Resources.Load("e/pirate"), new Vector3(MenuScript.player.transform.position.x,MenuScript.player.transform.position.y+35,0), Quaternion.identity, 0);
					yield return new WaitForSeconds(3);
					if(!isTown)
						Network.Instantiate(Resources.Load("e/pirate"), new Vector3(MenuScript.player.transform.position.x,MenuScript.player.transform.position.y+35,0), Quaternion.identity, 0);
				}
			}
			else {
				yield return null;
			}
		}
	}









	//STORYYY
	public void EscapeDestroyer() {
		// Advances the quest only for allegiance 0 at step 4, so repeated calls do nothing once
		// the step is 5.
		if(Menuu.curAllegiance == 0 && allegianceQuest == 4) {
			allegianceQuest = 5;
			LevelUpAllegiance();
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/glitter"), Menuu.soundLevel/10);
		}
	}
	void SelectChoice(int a) {
		// Stores the choice 1-based under curChar+"choice" and sets allegianceQuest to 9 whichever
		// option is picked.
		choice = a+1;
		PreviewLabs.PlayerPrefs.SetInt(Menuu.curChar+"choice",choice);
		allegianceQuest = 9;
		LevelUpAllegiance();

		if(Menuu.curAllegiance == 0) {
			if(a == 0) { //got cosmic cannon
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/glitter"), Menuu.soundLevel/10);
				// itemData flattens the item as id, q, exp, tier, corrupted, the three aspects and
				// then the three aspect levels, which is the order sent to Init and SpawnItem. The
				// server spawns the drop itself and buffers Init; a client asks the server through
				// SpawnItem at the player's position.
				Item cannon = new Item(496, 1, 99999999, 3, 0, new int[3], new int[3]);
				int[] itemData = {cannon.id, cannon.q, cannon.exp, cannon.tier, cannon.corrupted, cannon.aspect[0], cannon.aspect[1], cannon.aspect[2], cannon.aspectLvl[0], cannon.aspectLvl[1], cannon.aspectLvl[2]};

				if(Network.isServer) {
					GameObject drop = (GameObject)Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position, Quaternion.identity, 0);
					drop.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, itemData);
				}
				else {
					GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, itemData, MenuScript.player.transform.position);
				}		
				StartCoroutine(EnterTalking());
				Talk(1,allegianceQuest,0);
			}
			else if(a == 1) {
				print("alleg "+allegianceQuest);
				StartCoroutine(EnterTalking());
				Talk(1,allegianceQuest,0);
			}
			else if(a == 2) {
				StartCoroutine(EnterTalking());
				Talk(1,allegianceQuest,0);
			}
		}
		// The story menu is hidden for every choice and every allegiance.
		menuStory.SetActive(false);
	}
	void MenuStory() {
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/title"), Menuu.soundLevel/10);
		StartCoroutine(MenuStory2());
	}
	IEnumerator MenuStory2()
	{
		// Waits briefly after the title sound before the burst and the menu appear.
		yield return new WaitForSeconds(.3f);
		Instantiate(Resources.Load("burst"), MenuScript.player.transform.position, Quaternion.identity);
		if(Menuu.curAllegiance == 0) {
			txtStoryDesc[0].text = "Atlas and his scientists have engineered their MEGA WEAPON,\nand it's ready for use. The Destroyer looms over Mech City,\npreparing to devour the planet whole. What do you do?";
			txtChoice0[0].text = "Give me the MEGA WEAPON. I'll take on the Destroyer myself.";
			txtChoice1[0].text = "We must destroy the MEGA WEAPON, no one man should have all that power.";
			txtChoice2[0].text = "Actually I'm gonna side with the Destroyer and kill all of humanity.";
		}
		else if(Menuu.curAllegiance == 1) {
			txtStoryDesc[0].text = "";
			txtChoice0[0].text = "";
			txtChoice1[0].text = "";
			txtChoice2[0].text = "";
		}
		else if(Menuu.curAllegiance == 2) {
			txtStoryDesc[0].text = "";
			txtChoice0[0].text = "";
			txtChoice1[0].text = "";
			txtChoice2[0].text = "";
		}
		else if(Menuu.curAllegiance == 3) {
			txtStoryDesc[0].text = "";
			txtChoice0[0].text = "";
			txtChoice1[0].text = "";
			txtChoice2[0].text = "";
		}
		// The second set of labels copies the first, so the text is set once per allegiance;
		// allegiances 1–3 leave every label empty.
		txtStoryDesc[1].text = txtStoryDesc[0].text;
		txtChoice0[1].text = txtChoice0[0].text;
		txtChoice1[1].text = txtChoice1[0].text;
		txtChoice2[1].text = txtChoice2[0].text;
		menuStory.SetActive(true);
	}
}
