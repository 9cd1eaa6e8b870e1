/*
 * Runs death, chest rewards and crafting stations. Die reports each death to the server, which
 * compares the count with clients plus host and, once everyone is down, opens the death screen on
 * every peer; that screen deals rewards into six chests through CalculateChests and AddChest, and
 * OpenChest turns a chest id into a saved race, uniform or augment unlock. Clone and CloneReady
 * collect every player's vote before the world is destroyed, and Retry resets the character. The
 * rest loads inventory, droids, portals and gear stats and runs the forge and alchemy panels,
 * where Craft clicks and the Crafting coroutine share craftValue.
 */
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;
using System;

public partial class GameScript : MonoBehaviour
{
	/// <summary>
	/// Deals this death's rewards into the six chests. Each candidate is gated by an unlock level
	/// or flag, a threshold on level or tempCharacterStat, and usually a roll. Random.Range with
	/// int bounds excludes the maximum, so Range(0,2)==0 is a 1 in 2 chance, Range(0,4) 1 in 4 and
	/// Range(0,10) 1 in 10. Because &amp;&amp; short-circuits, a roll is only drawn once the other
	/// conditions hold.
	/// </summary>
	private IEnumerator CalculateChests() {
		// curChest and depth are AddChest's write cursor; starting at zero makes the first reward
		// land in chest 0, slot 0.
		curChest = 0;
		for (int i=0;i<6;i++) {
			depth[i] = 0;
		}
		int pLevel = GetPlayerLevel();
		int n = 0;
		AddBonusChest();
		// Race chest ids are race index plus current unlock level times 100, and the < 3 test
		// stops offering a race once its level reaches 3; e.g. elf at level 1 gives 101, which
		// OpenChest raises to level 2.
		if (Menuu.unlockedRace[0] < 3) { // human
			n = Random.Range (0, 2);
			if (n == 0) {
				AddChest (0 + Menuu.unlockedRace[0]*100);
			}
		}
		AddBonusChest();
		if (Menuu.unlockedRace[1] < 3 && pLevel >= 5) { // elf
			n = Random.Range (0, 2);
			if (n == 0) {
				AddChest (1 + Menuu.unlockedRace[1]*100);
			}
		}
		AddBonusChest();
		if (Menuu.unlockedRace[2] < 3 && pLevel >= 10) { // dwarf
			n = Random.Range (0, 2);
			if (n == 0) {
				AddChest (2 + Menuu.unlockedRace[2]*100);
			}
		}
		AddBonusChest();
		// Stat thresholds test tempCharacterStat, which Die has just copied from
		// Menuu.characterStat.
		if (Menuu.unlockedRace[3] < 3 && tempCharacterStat[5] >= 10) { // mineer
			n = Random.Range (0, 4);
			if (n == 0) {
				AddChest (3 + Menuu.unlockedRace[3]*100);
			}
		}
		AddBonusChest();
		if (Menuu.unlockedRace[4] < 3 && tempCharacterStat[10] >= 10) { // arc
			n = Random.Range (0, 2);
			if (n == 0) {
				AddChest (4 + Menuu.unlockedRace[4]*100);
			}	
		}
		if (Menuu.unlockedRace[5] < 3 && tempCharacterStat[3] >= 5) { // spec
			n = Random.Range (0, 4);
			if (n == 0) {
				AddChest (5 + Menuu.unlockedRace[5]*100);
			}	
		}
		if (Menuu.unlockedRace[6] < 3 && tempCharacterStat[4] >= 20) { // jake
			n = Random.Range (0, 2);
			if (n == 0) {
				AddChest (6 + Menuu.unlockedRace[6]*100);
			}	
		}
		if (Menuu.unlockedRace[7] < 3 && tempCharacterStat[8] >= 10) { // bhu
			n = Random.Range (0, 4);
			if (n == 0) {
				AddChest (7 + Menuu.unlockedRace[7]*100);
			}	
		}
		if (Menuu.unlockedRace[8] < 3 && tempCharacterStat[0] >= 100) { // lion
			n = Random.Range (0, 4);
			if (n == 0) {
				AddChest (8 + Menuu.unlockedRace[8]*100);
			}	
		}
		if (Menuu.unlockedRace[9] < 3 && tempCharacterStat[6] >= 10) { // yur
			n = Random.Range (0, 2);
			if (n == 0) {
				AddChest (9 + Menuu.unlockedRace[9]*100);
			}	
		}
		if (Menuu.unlockedRace[10] < 3) {
			n = Random.Range (0, 10);
			if (n == 0) {
				AddChest (10 + Menuu.unlockedRace[10]*100);
			}	
		}
		// This flag key has no character prefix and is cleared as soon as its chest is dealt, so
		// each setting yields one chest.
		if (Menuu.unlockedRace[11] < 3 && PreviewLabs.PlayerPrefs.GetInt ("lightsworn") == 1) {
			PreviewLabs.PlayerPrefs.SetInt ("lightsworn", 0);
			AddChest (11 + Menuu.unlockedRace[11]*100);
		}
		// Keys prefixed with Menuu.curChar belong to the current character; these three also need
		// a 1 in 4 roll, while the moloch and caius flags below grant their chest outright.
		if (Menuu.unlockedRace[12] < 3 && PreviewLabs.PlayerPrefs.GetInt (Menuu.curChar+"urugorak") == 1 && Random.Range (0, 4) == 0) {
			AddChest (12 + Menuu.unlockedRace[12]*100);
		}
		if (Menuu.unlockedRace[13] < 3 && PreviewLabs.PlayerPrefs.GetInt (Menuu.curChar+"tyrannog") == 1 && Random.Range (0, 4) == 0) {
			AddChest (13 + Menuu.unlockedRace[13]*100);
		}
		if (Menuu.unlockedRace[14] < 3 && PreviewLabs.PlayerPrefs.GetInt (Menuu.curChar+"plague") == 1 && Random.Range (0, 4) == 0) {
			AddChest (14 + Menuu.unlockedRace[14]*100);
		}
		if (Menuu.unlockedRace[15] < 3 && tempCharacterStat[4] >= 100) { // jakeQueen
			n = Random.Range (0, 4);
			if (n == 0) {
				AddChest (15 + Menuu.unlockedRace[15]*100);
			}	
		}
		if (Menuu.unlockedRace[16] < 3 && tempCharacterStat[5] >= 100) { // mineerKing
			n = Random.Range (0, 4);
			if (n == 0) {
				AddChest (16 + Menuu.unlockedRace[16]*100);
			}	
		}
		// molochP and caiusP are written by MolochCheck and CaiusCheck below.
		if (Menuu.unlockedRace[17] < 3 && PreviewLabs.PlayerPrefs.GetInt(Menuu.curChar+"molochP") == 1) { // moloch
				AddChest (17 + Menuu.unlockedRace[17]*100);
		}
		if (Menuu.unlockedRace[18] < 3 && tempCharacterStat[0] >= 200) { // lionRuler
			n = Random.Range (0, 4);
			if (n == 0) {
				AddChest (18 + Menuu.unlockedRace[18]*100);
			}	
		}
		if (Menuu.unlockedRace[19] < 3 && tempCharacterStat[6] >= 100) { // yurGod
			n = Random.Range (0, 4);
			if (n == 0) {
				AddChest (19 + Menuu.unlockedRace[19]*100);
			}	
		}
		if (Menuu.unlockedRace[20] < 3) {
			n = Random.Range (0, 10);
			if (n == 0) {
				AddChest (20 + Menuu.unlockedRace[20]*100);
			}	
		}
		if (Menuu.unlockedRace[21] < 3 && PreviewLabs.PlayerPrefs.GetInt(Menuu.curChar+"caiusP") == 1) { // caius
			AddChest (21 + Menuu.unlockedRace[21]*100);
		}
		// Unlike the other flags, this chest is dealt when the per-character value is 0, not 1.
		if (Menuu.unlockedRace[22] < 3 && PreviewLabs.PlayerPrefs.GetInt (Menuu.curChar+"nodmg") == 0) { // ant
			AddChest (22 + Menuu.unlockedRace[22]*100);
		}
		if (Menuu.unlockedRace[23] < 3 && pLevel >= 100) { // mandrake
			n = Random.Range (0, 4);
			if (n == 0) {
				AddChest (23 + Menuu.unlockedRace[23]*100);
			}
		}
		// Uniform ids are 300 plus the uniform index and are offered only while that uniform is
		// still locked (0); OpenChest sets it to 1.
		if (Menuu.unlockedUniform[1] == 0) { // biskallion
			n = Random.Range (0, 4);
			if (n == 0)
				AddChest (301);
		}
		if (Menuu.unlockedUniform[2] == 0 && pLevel >= 20 && Random.Range (0, 4) == 0) { // urugorak
			AddChest (302);
		}
		if (Menuu.unlockedUniform[3] == 0 && pLevel >= 50 && Random.Range (0, 4) == 0) { // TYRANNOG
			AddChest (303);
		}
		if (Menuu.unlockedUniform[4] == 0 && pLevel >= 50 && Random.Range (0, 4) == 0) { // plague
			AddChest (304);
		}
		if (Menuu.unlockedUniform[5] == 0 && pLevel >= 50 && Random.Range (0, 4) == 0) { // rusalka
			AddChest (305);
		}
		if (Menuu.unlockedUniform[6] == 0 && pLevel >= 75 && Random.Range (0, 4) == 0) { // lightsworn
			AddChest (306);
		}
		if (Menuu.unlockedUniform[7] == 0 && pLevel >= 75 && Random.Range (0, 4) == 0) { // cloak
			AddChest (307);
		}
		if (Menuu.unlockedUniform[8] == 0 && pLevel >= 75 && Random.Range (0, 4) == 0) { // knight
			AddChest (308);
		}
		if (Menuu.unlockedUniform[9] == 0 && pLevel >= 75 && Random.Range (0, 4) == 0) { // hive
			AddChest (309);
		}
		if (Menuu.unlockedUniform[10] == 0 && pLevel >= 100 && Random.Range (0, 4) == 0) {
			AddChest (310);
		}
		if (Menuu.unlockedUniform[11] == 0 && pLevel >= 100 && Random.Range (0, 4) == 0) { // ocu
			AddChest (311);
		}
		// Several uniforms and augments need Menuu.curProfession == 1 plus a level, with no roll.
		if (Menuu.unlockedUniform[12] == 0 && pLevel >= 10 && Menuu.curProfession == 1) { // utilizer
			AddChest (312);
		}
		if (Menuu.unlockedUniform[13] == 0 && pLevel >= 75 && Menuu.curProfession == 1) { // justifier
			AddChest (313);
		}
		if (Menuu.unlockedUniform[14] == 0 && pLevel >= 30 && Menuu.curProfession == 1) { // greenmaster
			AddChest (314);
		}
		if (Menuu.unlockedUniform[15] == 0 && pLevel >= 40 && Menuu.curProfession == 1) { // white mast
			AddChest (315);
		}
		if (Menuu.unlockedUniform[16] == 0 && pLevel >= 50 && Menuu.curProfession == 1) { // wolven mast
			AddChest (316);
		}
		if (Menuu.unlockedUniform[17] == 0 && pLevel >= 60 && Menuu.curProfession == 1) { // beastmast
			AddChest (317);
		}
		if (Menuu.unlockedUniform[18] == 0 && tempCharacterStat[7] >= 10000) { // mechamaster
			AddChest (318);
		}
		if (Menuu.unlockedUniform[19] == 0 && pLevel >= 75 && Random.Range (0, 4) == 0) { // u1337s
			AddChest (319);
		}
		if (Menuu.unlockedUniform[20] == 0 && pLevel >= 70 && Menuu.curProfession == 1) { // deepsailor
			AddChest (320);
		}
		if (Menuu.unlockedUniform[21] == 0 && pLevel >= 50 && Random.Range (0, 4) == 0) { // island
			AddChest (321);
		}
		if (Menuu.unlockedUniform[22] == 0 && PreviewLabs.PlayerPrefs.GetInt(Menuu.curChar+"竞技场") == 1) { // arena
			AddChest (322);
		}
		if (Menuu.unlockedUniform[23] == 0 && PreviewLabs.PlayerPrefs.GetInt(Menuu.curChar+"创造者") == 1 && Menuu.curProfession == 1) { // creator
			AddChest (323);
		}
		// Augment ids are 400 plus the augment index, under the same locked-is-0 rule.
		if (Menuu.unlockedAugment[1] == 0 && Random.Range (0, 10) == 0) { // bleed
			AddChest (401);
		}
		if (Menuu.unlockedAugment[2] == 0 && pLevel >= 50 && Random.Range (0, 4) == 0) { // speed
			AddChest (402);
		}
		if (Menuu.unlockedAugment[3] == 0 && pLevel >= 75 && Random.Range (0, 4) == 0) { // fury
			AddChest (403);			
		}
		if (Menuu.unlockedAugment[4] == 0 && pLevel >= 75 && Random.Range (0, 4) == 0) { // regen
			AddChest (404);			
		}
		if (Menuu.unlockedAugment[5] == 0 && pLevel >= 100 && Random.Range (0, 4) == 0) { // deflect
			AddChest (405);			
		}
		if (Menuu.unlockedAugment[6] == 0 && tempCharacterStat[0] >= 5000) { // vitality
			AddChest (406);			
		}
		if (Menuu.unlockedAugment[7] == 0 && tempCharacterStat[5] >= 1000) { // endurance
			AddChest (407);			
		}
		if (Menuu.unlockedAugment[8] == 0 && Random.Range (0, 20) == 0) { // scavenger
			AddChest (408);			
		}
		if (Menuu.unlockedAugment[9] == 0 && tempCharacterStat[6] >= 1000) { // magicka
			AddChest (409);			
		}
		if (Menuu.unlockedAugment[10] == 0 && tempCharacterStat[4] >= 1000) { // dexterity
			AddChest (410);			
		}
		if (Menuu.unlockedAugment[11] == 0 && PreviewLabs.PlayerPrefs.GetInt(Menuu.curChar+"机械城") == 1 && Random.Range (0, 4) == 0) { // mech
			AddChest (411);			
		}
		if (Menuu.unlockedAugment[12] == 0 && tempCharacterStat[8] >= 500) { // beast
			AddChest (412);			
		}
		if (Menuu.unlockedAugment[13] == 0 && pLevel >= 50 && Random.Range (0, 4) == 0) { // rearr
			AddChest (413);			
		}
		if (Menuu.unlockedAugment[14] == 0 && pLevel >= 100 && Random.Range (0, 4) == 0) { // luck
			AddChest (414);			
		}
		if (Menuu.unlockedAugment[15] == 0 && pLevel >= 75 && Random.Range (0, 4) == 0) { // enrage
			AddChest (415);			
		}
		// Given only when storageLevel is exactly 11.
		if (Menuu.unlockedAugment[16] == 0 && storageLevel == 11) { // quickdraw
			AddChest (416);			
		}
		if (Menuu.unlockedAugment[17] == 0 && pLevel >= 50 && Menuu.curProfession == 1  ) { // poison
			AddChest (417);			
		}
		if (Menuu.unlockedAugment[18] == 0 && pLevel >= 100 && Menuu.curProfession == 1  ) { // retal
			AddChest (418);			
		}
		// Granted only when all six ship droids are at level 5, the cap InitializeGatherStorage
		// applies on load.
		if (Menuu.unlockedAugment[19] == 0) {
			bool allDroidsMaxed = true;
			for (int a=0;a<6;a++) {
				if (shipDroid[a] < 5) 
					allDroidsMaxed= false;
			}
			if (allDroidsMaxed) 
				AddChest(419);
		}
		// The four story augments each match a different value of the same per-character key, so a
		// character qualifies for at most one of them.
		if (Menuu.unlockedAugment[20] == 0 && PreviewLabs.PlayerPrefs.GetInt(Menuu.curChar+"故事线") == 1  ) { // growth
			AddChest (420);			
		}
		if (Menuu.unlockedAugment[21] == 0 && PreviewLabs.PlayerPrefs.GetInt(Menuu.curChar+"故事线") == 2  ) { // vamp
			AddChest (421);			
		}
		if (Menuu.unlockedAugment[22] == 0 && PreviewLabs.PlayerPrefs.GetInt(Menuu.curChar+"故事线") == 3  ) { // black
			AddChest (422);			
		}
		if (Menuu.unlockedAugment[23] == 0 && PreviewLabs.PlayerPrefs.GetInt(Menuu.curChar+"故事线") == 4  ) { // epic
			AddChest (423);			
		}
		AddBonusChest();
		AddBonusChest();
		// Rewinding depth after dealing makes each chest open from slot 0, the first reward dealt
		// into it; OpenChest then steps depth forward to later rewards.
		for (int a= 0; a< 6;a++) {
			depth[a] = 0;
		}
		RefreshChests();
		// All the work above runs before this first yield, so StartCoroutine returns with the
		// chests already filled.
		yield return null;
	}

	/// <summary>
	/// Writes id at the current chest's depth, then advances curChest round-robin over 0..5. If the
	/// next chest's slot at its depth already holds something, that depth is bumped so the next
	/// write goes one slot deeper. Trace with empty chests: six calls fill slot 0 of chests 0..5;
	/// the sixth wraps to chest 0, sees slot 0 filled and sets depth[0] to 1, so the seventh lands
	/// at [0,1].
	/// </summary>
	void AddChest(int id) { // adding chest loot
		CHESTLOOT[curChest,depth[curChest]] = id;
		curChest ++;
		if (curChest > 5)
			curChest = 0;
		if (CHESTLOOT[curChest,depth[curChest]] == 0) {
		} else {
			depth[curChest] ++;
		}
	}
	
	/// <summary>
	/// Caiusing only raises a session flag; CaiusCheck later persists it as the per-character
	/// caiusP key that CalculateChests turns into a chest.
	/// </summary>
	void Caiusing() {
		caiusing = true;
	}
	
		void CaiusCheck() {
		if (caiusing)
			PreviewLabs.PlayerPrefs.SetInt(Menuu.curChar+"caiusP",1);
	}
	
	/// <summary>
	/// Same two-step pattern as Caiusing and CaiusCheck, for the molochP key.
	/// </summary>
	void Moloching() {
		moloching = true;
	}
	
	void MolochCheck() {
		if (moloching)
			PreviewLabs.PlayerPrefs.SetInt(Menuu.curChar+"molochP",1);
	}
	

	// DEATH ////////////////////////////////////////////////////////////////
	void Die () {
		// Damage-over-time effects are cleared and tempCharacterStat is copied from the saved base
		// values first, so the death screen and CalculateChests read those values.
		poison = 0;
		burn = 0;
		frost = 0;
		for (int a=0;a<11;a++) {
			tempCharacterStat[a] = Menuu.characterStat[a];
		}
		// Leaving combat and build mode and closing every open panel leaves no half-open UI behind
		// the death screen.
		if (combatMode) 
			StartCoroutine(ExitCombatMode());
		if (buildMode)
			ExitBuildMode();
		if (inventoryOpen) {
			menuStorage.SetActive(false);
			menuEmblemForge.SetActive(false);
			menuGather.SetActive(false);
			menuCraft.SetActive(false);
			inventoryOpen = false;
			inventoryMain.SetActive(false);
			menuTrasher.SetActive(false);
			menuPrism.SetActive(false);
			menuStory.SetActive(false);
			hoverItem.SetActive(false);
			emblemAgain = false;
			if (emblemForging)
				EmblemForging();
			// A held item and anything in the craft slots are dropped rather than left in those
			// slots.
			if (holdingItem.id != 0) DropItem();
			DropCraftItems();
			crafting = false;
			canCraft = false;
		}
		// Broadcasts the appearance with the dead flag as a buffered RPC, so players who join
		// later also receive it.
		MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA",RPCMode.AllBuffered,equippedIDs,0,dead);
		// The death count lives only on the server: the host adds its own death directly, a client
		// asks the server via RPC.
		if (Network.isServer)
			AddDeath ();
		else
			GetComponent<NetworkView>().RPC ("AddDeath",RPCMode.Server);
	}
	
	void CheckDeath () {
		// On the server Network.connections lists the clients, so +1 counts the host; e.g. a host
		// with two clients opens the death screen everywhere once three deaths are counted.
		if (deathCounter >= Network.connections.Length+1) {
			GetComponent<NetworkView>().RPC("MenuDeath",RPCMode.All);
		}
	}
	
	[RPC] void RemoveDeath () {
		// Clamped at zero so an extra removal cannot push the count negative.
		deathCounter--;
		if (deathCounter < 0)
			deathCounter = 0;
	}
	
	[RPC] void AddDeath () {
		deathCounter++;
		CheckDeath ();
	}

	void OnDisconnectedFromServer () {
		print("从服务器断开");
		// Biome state is reset before returning to the menu scene.
		nextBiome= 0;
		SpawnerScript.curBiome = 0;
		if (dead) 
		{
			// A dead character with a nonzero level is erased and the erasure flushed before
			// leaving, so it cannot be loaded again.
			if (playerLevel != 0)
			{
				EraseCharacter(Menuu.curChar);
				Flush ();
			} 
			Destroy(MenuScript.player);
			Flush ();
			Application.LoadLevel (0);
		} 
		else 
		{
			// A disconnect not flagged by onPurpose still saves; inside an instance hp and mana
			// are also stored under the per-character keys InitializeStats reads back.
			if (!onPurpose) 
			{
				if (!inInstance)
				{
					SaveGame (1);
				} 
				else 
				{
					SaveGame(1);
					
					PreviewLabs.PlayerPrefs.SetInt(Menuu.curChar+"生命值",hp);
					PreviewLabs.PlayerPrefs.SetInt(Menuu.curChar+"法力",mana);
				}
			} 
			// Both branches end by destroying the player, flushing prefs and loading scene 0.
			Destroy(MenuScript.player);
			Flush ();
			Application.LoadLevel (0);
		}
	}
	
	void OnPlayerConnected (NetworkPlayer pl) {
		// Sends the current biome and challenge level only to the new player so their portal
		// matches the host's.
		GetComponent<NetworkView>().RPC("ChangePortal2",pl,nextBiome,challengeLevel);
	}
	
	void OnPlayerDisconnected (NetworkPlayer pl) {
		// Clears the leaver's buffered RPCs and network objects.
		Network.RemoveRPCs(pl);
		Network.DestroyPlayerObjects(pl);
		// The server rebuilds the count from scratch: its own state (1 if dead) plus one AddDeath
		// from each remaining dead client answering DeathRequest.
		if (Network.isServer) {
			if (dead) {
				deathCounter = 1;
			} else {
				deathCounter = 0;
			}
			GetComponent<NetworkView>().RPC("DeathRequest",RPCMode.Others);
			// CheckAgain re-tests after a second, covering the case where no AddDeath arrives to
			// trigger CheckDeath itself.
			StartCoroutine(CheckAgain());
		}
	}
	
	IEnumerator CheckAgain () {
		yield return new WaitForSeconds(1);
		CheckDeath ();
	}
	
	[RPC] void DeathRequest () {
		if (dead) {
			GetComponent<NetworkView>().RPC ("AddDeath",RPCMode.Server);
		}
	}
	
	[RPC] void MenuDeath () {
		// MenuDeath is sent to all peers and may arrive more than once; menuDeathing makes the
		// screen build once until Retry clears it.
		if (!menuDeathing) {
			menuDeathing = true;
			StartCoroutine(MenuDeath2());
		}
	}
	
	IEnumerator MenuDeath2 () {
		if (talking)
			StartCoroutine(ExitTalking());
		// Age is lifetime divided by 60, truncated by the (int) cast and labelled in minutes.
		age = MenuScript.lifetime/60.0f;
		// Each text has a twin at index 1 (or index + 11 for stats) that is always given the same
		// string.
		txtDeathName[0].text = ""+Menuu.curName;
		txtDeathName[1].text = txtDeathName[0].text;
		txtDeathLevel[0].text = "等级"+playerLevel;
		txtDeathLevel[1].text = txtDeathLevel[0].text;
		txtAge[0].text = "年龄"+(int)age+"分钟";
		txtAge[1].text = txtAge[0].text;
		for (int a=0;a<11;a++) {
			txtDeathStat[a].text = ""+tempCharacterStat[a];
			txtDeathStat[a+11].text = txtDeathStat[a].text;
			// Stat rows and sub-panels start hidden so the loops at the end can reveal them one by
			// one.
			deathStat[a].SetActive(false);
		}
		for (int a=0;a<3;a++) 
			menudeathsub[a].SetActive(false);
		// Hit counts and the chest lock are reset for the new set of chests.
		for (int a=0;a<6;a++) 
			chestHit[a] = 0;
		selectingChest = false;
		menuUnlocked.SetActive(false);
		unlockedParticles.SetActive(false);
		txtWaiting.SetActive(false);
		bClone.SetActive(true);
		bMainMenu.SetActive(true);
		// Chests are filled synchronously here, before the menu becomes visible.
		StartCoroutine(CalculateChests());
		menuDeath.SetActive(true);
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/title"),Menuu.soundLevel/10.0f);
		// Reveal timing: three sub-panels 0.3 s apart, then eleven stat rows 0.05 s apart, about
		// 1.45 s in all.
		for (int a=0;a<3;a++) {
			yield return new WaitForSeconds(0.3f);
			menudeathsub[a].SetActive(true);
		}
		for (int a=0;a<11;a++) {
			yield return new WaitForSeconds(0.05f);
			deathStat[a].SetActive(true);
		}
	}
	
	void SelectChest (int i) {
		// A chest needs three hits to open and is ignored while another opening is in progress or
		// when its current slot is empty (0).
		if (!selectingChest && CHESTLOOT[i,depth[i]] > 0) {
			chestHit[i]++;
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/chesthit2"),Menuu.soundLevel/10.0f);
			if (chestHit[i] >= 3) {
				chestHit[i] = 0;
				StartCoroutine(OpenChest(i));
			}
		}
	}
	
	IEnumerator OpenChest (int i) {
		// selectingChest blocks SelectChest until the 0.5 s wait at the end.
		selectingChest = true;
		// Takes the reward at the chest's current depth, clears it and moves depth to the next
		// slot; depth stops at 9, and once that slot is emptied the chest reads as empty.
		int id = CHESTLOOT[i,depth[i]];
		CHESTLOOT[i,depth[i]] = 0;
		if (depth[i] < 9)
			depth[i]++;
		Instantiate(explode,lootChestObj[i].transform.position,Quaternion.identity);
		if (id == 9999) // bonus chest: a random uniform or augment
			id = 301+Random.Range(0,23)+Random.Range(0,2)*100;
		// Race ids decode as index = id % 100 and new unlock level = id / 100 + 1; e.g. 205 sets
		// race 5 to level 3, saved under uR5, and shows variant 3.
		if (id < 300) {
			int r = id%100;
			Menuu.unlockedRace[r] = id/100+1;
			PreviewLabs.PlayerPrefs.SetInt("uR"+r,Menuu.unlockedRace[r]);
			if (id < 100) {
				txtUnlockedType[0].text = "新种族";
				txtUnlockedName[0].text = GetRaceName(r);
			} else {
				txtUnlockedType[0].text = "新变形";
				txtUnlockedName[0].text = GetRaceName(r)+" "+(id/100+1);
			}
			// The icon path uses id / 100, one less than the level just stored.
			unlockedIcon.GetComponent<Renderer>().material = (Material)Resources.Load("r/r"+r+"v"+(id/100));
		} else if (id < 400) {
			// Uniform and augment unlocks are a flag of 1, saved under uU or uA plus the index.
			Menuu.unlockedUniform[id-300] = 1;
			PreviewLabs.PlayerPrefs.SetInt("uU"+(id-300),1);
			txtUnlockedType[0].text = "新制服";
			txtUnlockedName[0].text = GetUniformName(id-300);
			unlockedIcon.GetComponent<Renderer>().material = (Material)Resources.Load("b/b"+(id-300));
		} else {
			Menuu.unlockedAugment[id-400] = 1;
			PreviewLabs.PlayerPrefs.SetInt("uA"+(id-400),1);
			txtUnlockedType[0].text = "新扩充";
			txtUnlockedName[0].text = GetAugmentName(id-400);
			unlockedIcon.GetComponent<Renderer>().material = (Material)Resources.Load("aug/aug"+(id-400));
		}
		txtUnlockedType[1].text = txtUnlockedType[0].text;
		txtUnlockedName[1].text = txtUnlockedName[0].text;
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/glitter"),Menuu.soundLevel/10.0f);
		menuUnlocked.SetActive(true);
		unlockedObj.GetComponent<Animation>().Play();
		unlockedParticles.SetActive(true);
		// Redraws the chests after the slot was cleared.
		RefreshChests();
		yield return new WaitForSeconds(0.5f);
		selectingChest = false;
	}
	
	void SelectedOption () {
		bClone.SetActive(false);
		bMainMenu.SetActive(false);
	}
	
	void MainMenu () {
		savingGameMenu.SetActive(true);
		Quit();
	}
	
	void Clone () {
		// The vote is counted on the server, directly for the host or via RPC for a client;
		// txtWaiting stays up until Retry hides it.
		retrying = true;
		txtWaiting.SetActive(true);
		if (Network.isServer)
			CloneReady();
		else
			GetComponent<NetworkView>().RPC("CloneReady",RPCMode.Server);
	}
	
	[RPC] void CloneReady () {
		// Once every player, clients plus host, has voted, the counter resets and all peers
		// destroy the world with nextBiome set to 99.
		readyPlayers++;
		if (readyPlayers >= Network.connections.Length+1) {
			readyPlayers = 0;
			nextBiome = 99;
			GetComponent<NetworkView>().RPC("DestroyWorld",RPCMode.All,1);
		}
	}
	
	public void Retry () {
		// Clears the death-screen state, including menuDeathing so a later death can open the
		// screen again.
		retrying = false;
		menuDeathing = false;
		menuDeath.SetActive(false);
		menuUnlocked.SetActive(false);
		txtWaiting.SetActive(false);
		WipeInventory();
		startingGear = 1;
		// The start flag and exp are written to prefs before InitializeStats, which reads exp back
		// from prefs; without this write the level would come from previously saved exp.
		PreviewLabs.PlayerPrefs.SetInt(Menuu.curChar+"开始",1);
		StartingGear();
		PreviewLabs.PlayerPrefs.SetInt(Menuu.curChar+"exp",playerExp);
		InitializeStats();
		RefreshMODS();
		StartCoroutine(RefreshInventory());
		for (int a=0;a<4;a++) 
			equippedIDs[a] = inventory[36+a].id;
		droidCount = GetActiveDroidCount();
		UpdateDroids();
		Revive();
		// Health, mana and energy are filled after InitializeStats, which may have loaded lower
		// saved values.
		hp = maxhp;
		mana = maxmana;
		energy = maxenergy;
		UpdateHP();
		UpdateMana();
		UpdateEnergy();
	}
	
	// INVENTORY//////////////////////////////////////////////////////////////
	
	Item EmptyItem () {
		// An item with id 0 marks an empty slot, as the checks on holdingItem.id and craft[a].id
		// rely on.
		return new Item (0,0,0,0,0,new int[3], new int[3]);
	}
	
	void InitializeMods () {
		modSlot[0] = new Item (0,0,0,0,0,new int[3], new int[3]);
	}
	
	void InitializeInventory () {
		// Slots are cleared before LoadGame so anything it does not fill stays empty; equippedIDs
		// is read afterwards so it reflects loaded slots 36..39, plus race and variant in entries
		// 4 and 5.
		for (int a=0;a<45;a++) {
			inventory[a] = new Item (0,0,0,0,0,new int[3], new int[3]);
		}
		LoadGame ();
		equippedIDs[0] = inventory[36].id;
		equippedIDs[1] = inventory[37].id;
		equippedIDs[2] = inventory[38].id;
		equippedIDs[3] = inventory[39].id;
		equippedIDs[4] = Menuu.curRace;
		equippedIDs[5] = Menuu.curVariant;
	}
	void InitializeCraft () {
		for (int a=0;a<4;a++) {
			craft[a] = new Item (0,0,0,0,0,new int[3], new int[3]);
		}
	}
	void InitializeGatherStorage () {
		int a = 0;
		for (;a<6;a++) {
			// Droid levels come from global keys sd0..sd5 and are capped at 5; the first droid is
			// raised to 1 and saved so at least one always exists.
			shipDroid[a] = PreviewLabs.PlayerPrefs.GetInt ("sd"+a);
			if (shipDroid[a] > 5) {
				shipDroid[a] = 5;
			}
		}
		if (shipDroid[0] == 0) {
			shipDroid[0] = 1;
			PreviewLabs.PlayerPrefs.SetInt ("sd"+0,1);
		}
		a = 0;
		for (;a<9;a++) {
			gatherStorage[a] = new Item (0,0,0,0,0,new int[3], new int[3]);
		}
		RefreshGatherers ();
	}

	public void GatherLoot () {
		// Range(0,1000) gives 0..999, so item 51 drops 999 times in 1000; otherwise one of four
		// groups is picked evenly, and Range(101,104) yields 101..103 because the max is excluded.
		int rand = Random.Range (0,1000);
		if (rand < 999) {
			AddItemGather (51); // lead
		} else { // silver
			int b = Random.Range (0,4);
			if (b == 0) {
				AddItemGather (Random.Range (101,104));
			} else if (b ==1) {
				AddItemGather (Random.Range (111,114));
			} else if (b ==2) {
				AddItemGather (Random.Range (121,124));
			} else {
				AddItemGather (Random.Range (131,134));
			}
		}
	}
	
	void RefreshGatherers () {
		for (int a=0;a<6;a++) {
			// A droid object is shown only when its level is above 0.
			shipDroidObj[a].SetActive(shipDroid[a] > 0);
		}
	}
	
	int GetActiveDroidCount () {
		int c = 0;
		// Counts ids 1000..1999 in inventory slots 42..44.
		for (int a=42;a<45;a++) {
			if (inventory[a].id >= 1000 && inventory[a].id < 2000)
				c++;
		}
		return c;
	}
	void InitializeStorage () {
		for (int a=0;a<360;a++) {
			storage[a] = new Item (0,0,0,0,0,new int[3], new int[3]);
		}
	}

	void InitializeVariables () {
		cheatstring = string.Empty;
		curStoragePage = 0;
		// Entries 6 and 7 complete what InitializeInventory sets in entries 0..5.
		equippedIDs[6] = Menuu.curUniform;
		equippedIDs[7] = Menuu.curAugment;
	}

	void InitializePlanets () {
		for (int a=0;a<26;a++) {
			portalUses[a] = PreviewLabs.PlayerPrefs.GetInt ("portalUses"+a);
			// After loading, entries 0..10 except 8 are forced to -1 whatever was saved.
			if (a < 11 && a != 8) {
				portalUses[a] = -1;
			}
		}
	}

	void InitializeStats () {
		// Level is derived from exp read from prefs, which is why Retry saves exp first.
		playerExp = PreviewLabs.PlayerPrefs.GetInt (Menuu.curChar+"exp");
		playerLevel = GetPlayerLevel();
		// GEARSTAT is rebuilt from zero over equipment slots 36..41. For each of six stats with a
		// positive base value, an item adds tier*3 + base*itemLevel; e.g. tier 2, base 4, level 3
		// adds 6 + 12 = 18. An aspect id of 200 + n adds its aspectLvl to stat n - 1, so 201 feeds
		// stat 0.
		for (int a=0;a<6;a++) {
			GEARSTAT[a] = 0;
		}
		for (int s=36;s<42;s++) {
			if (inventory[s].id > 0) {
				int[] stats = GetGearBaseStats(inventory[s].id);
				int lvl = GetItemLevel(inventory[s].exp);
				for (int a=0;a<6;a++) {
					if (stats[a] > 0) {
						GEARSTAT[a] += inventory[s].tier*3+stats[a]*lvl;
					}
					for (int b=0;b<3;b++) {
						if (inventory[s].aspect[b]-200 == a+1) {
							GEARSTAT[a] += inventory[s].aspectLvl[b];
						}
					}
				}
			}
		}
		hp = PreviewLabs.PlayerPrefs.GetInt (Menuu.curChar+"生命值");
		mana = PreviewLabs.PlayerPrefs.GetInt (Menuu.curChar+"法力");
		UpdateHP();
		UpdateMana();
		// A new character, or saved hp of 0 or less, starts with full hp and mana.
		if (Menuu.newchar || hp <= 0) {
			hp = maxhp;
			mana = maxmana;
			UpdateHP();
			UpdateMana();
		}
		StartCoroutine(RefreshExpBar());
	}
	
	void RefreshStats () {
		txtClass[0].text = ""+GetClassName(Menuu.curClass)+"等级"+playerLevel;
		txtClass[1].text = txtClass[0].text;
		txtAllegiance[0].text = ""+GetAllegianceName(Menuu.curAllegiance)+"等级"+allegianceQuest;
		txtAllegiance[1].text = txtAllegiance[0].text;
		for (int a = 0; a < 6;a++) {
			txtPlayerStat[a].text = ""+GetFinalStat(a);
			txtPlayerStat[a+6].text = txtPlayerStat[a].text;
		}
	}
	
	IEnumerator OpenInventory () {
		print("hi");
		if (buildMode)
			ExitBuildMode();
		StartCoroutine(RefreshExpBar());
		RefreshStats();
		classObj.GetComponent<Renderer>().material = (Material)Resources.Load("cc/ic"+Menuu.curClass);
		allegianceObj.GetComponent<Renderer>().material = (Material)Resources.Load("cc/ia"+Menuu.curAllegiance);
		menuStory.SetActive(false);
		inventoryMain.SetActive(true);
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"),Menuu.soundLevel/10.0f);		
		// Resets the scale of the six primary stat texts each time the inventory opens.
		for (int a=0;a<6;a++) 
			txtPlayerStat[a].transform.localScale = new Vector3 (0.004f,0.004f,1);
		yield return null;
	}

	IEnumerator RefreshInventory () {
		int i = 0;
		for (;i < 45;i++) {
			invIcon[i].GetComponent<Renderer>().material = (Material)Resources.Load("i/i"+inventory[i].id);
			AnimIcon aIcon = (AnimIcon)invIconBack[i].GetComponent("AnimIcon");
			// Only ids 300..1999 get a tier background, and tier 3 backgrounds animate; quantity
			// text is drawn for the first 36 slots only and only for stacks above 1.
			if (inventory[i].id < 300 || inventory[i].id >= 2000) {
				invIconBack[i].SetActive(false);
				aIcon.anim = 0;
			} else {
				invIconBack[i].GetComponent<Renderer>().material = (Material)Resources.Load("iBack"+inventory[i].tier);
				if (inventory[i].tier == 3)
					aIcon.anim = 1;
				else 
					aIcon.anim = 0;
				invIconBack[i].SetActive(true);
			}
			if (i < 36) {
				if (inventory[i].q > 1 && inventory[i].id > 0) {
					txtQ[i].text = ""+inventory[i].q;
				} else {
					txtQ[i].text = "";
				}
			}
		}
		yield return null;
	}
	
	public void EmblemForge () {
		StartCoroutine(RefreshExpBar());
		menuEmblemForge.SetActive(true);
		bbEmblem.GetComponent<Animation>().Stop();
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"),Menuu.soundLevel/10.0f);
		inventoryMain.SetActive(true);
		inventoryOpen = true;
	}
	
	IEnumerator Crafting () {
		// Runs while crafting is true: every 0.1 s progress drops by 1, is clamped to 0..100, and
		// sets the bar width from 0 to 11.5 units with a percent label hidden at 0. Since each
		// Craft click adds 20, a second of idling removes half a click.
		while (crafting) {
			craftValue -= 1;
			if (craftValue < 0)
				craftValue = 0;
			if (craftValue > 100)
				craftValue = 100;
			float cV = craftValue;
			barCraft.transform.localScale = new Vector3 (cV/100 * 11.5f,0.6f,1);
			if (cV > 0) {
				txtCraft[0].text = ""+cV+"%";
				txtCraft[1].text = txtCraft[0].text;
			} else {
				txtCraft[0].text = "";
				txtCraft[1].text = txtCraft[0].text;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	bool CanPlaceCraft (int id) {
		// Forge (type 0) accepts 101..199, alchemy (type 1) 11..39, any other type 89..91 or
		// 300..1999; note which bounds are exclusive.
		if (craftType == 0)
			return id > 100 && id < 200; // emblems
		else if (craftType == 1)
			return id > 10 && id < 40; // plants, monster parts, bugs
		return (id >= 89 && id < 92) || (id >= 300 && id < 2000);
	}
	
	void CraftCheck () {
		Item made = EmptyItem();
		if (craftType == 0) { // 3 different emblems of one level, their order picks the gear
			// The level is the first emblem's last digit and must be 1..3; every emblem must be in
			// 101..136 with that same last digit, and its family is (id - 101) / 10, giving 0..3
			// for 101, 111, 121, 131.
			int lvl = craft[0].id%10;
			bool same = lvl > 0 && lvl < 4;
			int[] t = new int[3];
			for (int a=0;a<3;a++) {
				t[a] = (craft[a].id-101)/10;
				if (craft[a].id < 101 || craft[a].id > 136 || craft[a].id%10 != lvl)
					same = false;
			}
			// Three different families out of 0..3 leave one out, and 6 minus their sum is that
			// missing family, which picks the row.
			if (same && t[0] != t[1] && t[0] != t[2] && t[1] != t[2]) {
				int[,] forge = {{601,702,703,802,803,1001},{301,351,401,451,501,551},{600,700,701,800,801,1000},{300,350,400,450,500,550}};
				// The column ranks the permutation: how many of t[1], t[2] are below t[0], times
				// 2, plus 1 if t[1] > t[2]. E.g. families 3,1,2: both below 3 gives 4, 1 > 2 is
				// false, so column 4; missing family 0 picks row 0, id 803.
				int order = ((t[1] < t[0] ? 1 : 0)+(t[2] < t[0] ? 1 : 0))*2+(t[1] > t[2] ? 1 : 0);
				made.id = forge[6-t[0]-t[1]-t[2],order];
				// Higher emblem levels shift the id by 4 per level for ids 700..899, else by 2;
				// level 3 turns 803 into 811 and 601 into 605.
				made.id += (lvl-1)*(made.id >= 700 && made.id < 900 ? 4 : 2);
				made.q = 1;
			}
		} else if (craftType == 1) {
			// Alchemy needs all three input slots; a result with q 0 is treated as 1.
			if (craft[0].id != 0 && craft[1].id != 0 && craft[2].id != 0) {
				made = GetAlchemyCrafted();
				if (made.q == 0)
					made.q = 1;
			}
		} else {
			made = GetUltimateCrafted();
		}
		// Crafting is allowed when something is made and the output slot is empty, or holds the
		// same id below 300 with the total staying at or below 9999.
		canCraft = made.id != 0 && (craft[3].id == 0 || (craft[3].id == made.id && made.id < 300 && craft[3].q+made.q <= 9999));
		if (craftType == 1)
			alchemytobecrafted = made;
		else
			geartobecrafted = made;
		// The preview shows the result only if RecipeCraftedAlready accepts it; otherwise it loads
		// the i0 material.
		previewObj.GetComponent<Renderer>().material = (Material)Resources.Load("i/i"+(made.id != 0 && RecipeCraftedAlready(made.id,made.q) ? made.id : 0));
	}
	
	void Craft () {
		// Each call re-validates and adds 20 progress, so five quick calls reach 100 unless
		// Crafting's decay pulls it back. On completion the forge result gets a fresh item with
		// GetRandomTier, one of each filled input is consumed, the output stacks or is replaced,
		// and CraftCheck runs again because the inputs changed.
		CraftCheck();
		if (canCraft) {
			craftValue += 20;
			if (craftValue >= 100) {
				craftValue = 0;
				Item made = alchemytobecrafted;
				if (craftType == 0)
					made = new Item (geartobecrafted.id,1,0,GetRandomTier(),0,new int[3], new int[3]);
				else if (craftType == 2)
					made = geartobecrafted;
				for (int a=0;a<3;a++) {
					if (craft[a].id != 0) {
						craft[a].q -= 1;
						RefreshSlotCraft(a);
					}
				}
				if (craft[3].id == made.id)
					craft[3].q += made.q;
				else
					craft[3] = made;
				RefreshSlotCraft(3);
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/create"),Menuu.soundLevel/10.0f);
				Instantiate(Resources.Load("clickBurst"),new Vector3(craftIcon[3].transform.position.x,craftIcon[3].transform.position.y,0),Quaternion.identity);
				// Item 53 is never passed to CheckRecipeStatus.
				if (made.id != 53)
					CheckRecipeStatus(made.id,made.q);
				CraftCheck();
			}
		}
	}
	
	public void NPCGearMod () {
		// Combat mode is exited with exitingcombatmode set first; NPCQuest repeats this same
		// opening sequence before showing its own panel.
		if (combatMode) {
			exitingcombatmode = true;
			print ("exitcombatmode");
			StartCoroutine(ExitCombatMode());
		} else {
			print ("notcomabtmode");
		}
		StartCoroutine(RefreshExpBar());
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"),Menuu.soundLevel/10.0f);
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/questbot"),Menuu.soundLevel/10.0f);
		RefreshGearMods();
		menuGearMods.SetActive(true);
		modWires.gameObject.SendMessage("Animd2");
		inventoryMain.SetActive(true);
		inventoryOpen = true;
	}
	
		public void NPCQuest () {
		if (combatMode) {
			exitingcombatmode = true;
			print ("exitcombatmode");
			StartCoroutine(ExitCombatMode());
		} else {
			print ("notcomabtmode");
		}
		StartCoroutine(RefreshExpBar());
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"),Menuu.soundLevel/10.0f);
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/questbot"),Menuu.soundLevel/10.0f);
		RefreshQuestProgress();
		menuQuest.SetActive(true);
		inventoryMain.SetActive(true);
		inventoryOpen = true;
	}
	
	public void Book () {
		// Arena slots 0..4 map to enemy ids 6, 11, 16, 19, 24; locked slots show ???.
		int[] boss = {6,11,16,19,24};
		for (int a=0;a<5;a++) {
			if (arenaUnlocked[a] == 1)
				txtBookOption[a].text = GetEnemyName(boss[a]);
			else
				txtBookOption[a].text = "???";
		}
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"),Menuu.soundLevel/10.0f);
		menuBook.SetActive(true);
		inventoryOpen = true;
	}
	
	void SelectArenaBoss (int i) {
		// Only the server summons, and only for an unlocked slot. The BOSS RPC is sent for slots
		// 0..3 only; the prefab is network-instantiated 20 units right and 45 up from the player,
		// in group 0.
		if (arenaUnlocked[i] == 1 && Network.isServer) {
			string[] boss = {"e/millipede","e/hivemind","e/scarab","e/bully","e/golem"};
			arenaing = true;
			arenaSummoned = true;
			CloseAllMenus();
			if (i < 4)
				GetComponent<NetworkView>().RPC("BOSS",RPCMode.All,i);
			Network.Instantiate(Resources.Load(boss[i]),new Vector3(MenuScript.player.transform.position.x+20,MenuScript.player.transform.position.y+45,0),Quaternion.identity,0);
		}
	}
	
	public void GearForge () {
		StartCoroutine(RefreshExpBar());
		txtCraftName[0].text = "装备锻造炉";
		txtCraftName[1].text = txtCraftName[0].text;
		txtCraftTip[0].text = "融合3枚同等级的不同纹章。";
		txtCraftTip[1].text = txtCraftTip[0].text;
		barCraft.GetComponent<Renderer>().material = (Material)Resources.Load("mat/barForge");
		// Sets type 0 and starts the Crafting decay loop with zeroed progress; Alchemy does the
		// same for type 1 with its own bar and menu materials.
		craftType = 0;
		craftValue = 0;
		barCraft.transform.localScale = new Vector3 (0,0.6f,1);
		crafting = true;
		bRecipe.SetActive(true);
		StartCoroutine(Crafting());
		menuCraftObj.GetComponent<Renderer>().material = (Material)Resources.Load("mat/menuForge");
		menuCraft.SetActive(true);
		CraftCheck();
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"),Menuu.soundLevel/10.0f);
		inventoryMain.SetActive(true);
		inventoryOpen = true;
	}
	
	void RefreshGatherStorage () {
		int i = 0; 
		// Same drawing rules as RefreshInventory for the nine gather slots, except quantities show
		// for any stack above 1.
		for (;i < 9;i++) {
			gatherStorageIcon[i].GetComponent<Renderer>().material = (Material)Resources.Load("i/i"+gatherStorage[i].id);
			AnimIcon aIcon = (AnimIcon)gatherStorageIconBack[i].GetComponent("AnimIcon");
			if (gatherStorage[i].id < 300 || gatherStorage[i].id >= 2000) {
				gatherStorageIconBack[i].SetActive(false);
				aIcon.anim = 0;
			} else {
				gatherStorageIconBack[i].GetComponent<Renderer>().material = (Material)Resources.Load("iBack"+gatherStorage[i].tier);
				if (gatherStorage[i].tier == 3)
					aIcon.anim = 1;
				else 
					aIcon.anim = 0;
				gatherStorageIconBack[i].SetActive(true);
			}
			if (gatherStorage[i].q > 1) {
				txtQgatherStorage[i].text = ""+gatherStorage[i].q;
			} else {
				txtQgatherStorage[i].text = "";
			}
		}
	}
	
	void RefreshShipDroids () {
		for (int a=0;a<6;a++) {
			// Each droid icon material is chosen by that droid's level.
			shipDroidIcon[a].GetComponent<Renderer>().material = (Material)Resources.Load("mat/sd"+shipDroid[a]);
		}
	}
	
	public void Gather () {
		StartCoroutine(RefreshExpBar());
		RefreshGatherStorage();
		RefreshShipDroids();
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"),Menuu.soundLevel/10.0f);
		inventoryMain.SetActive(true);
		inventoryOpen = true;
		menuGather.SetActive(true);
	}
	
	public void Cooking () {
		// Only sets type 2 and opens the inventory; no progress loop or craft menu is started
		// here.
		craftType = 2;
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"),Menuu.soundLevel/10.0f);
		inventoryMain.SetActive(true);
		inventoryOpen = true;
	}
	
	public void Alchemy () {
		StartCoroutine(RefreshExpBar());
		craftType = 1;
		barCraft.GetComponent<Renderer>().material = (Material)Resources.Load("mat/barAlch");
		txtCraftName[0].text = "炼金小站";
		txtCraftName[1].text = txtCraftName[0].text;
		txtCraftTip[0].text = "融合3种植物，虫子，或是怪物尸块。";
		txtCraftTip[1].text = txtCraftTip[0].text;
		menuCraftObj.GetComponent<Renderer>().material = (Material)Resources.Load("mat/menuAlchemy");
		craftValue = 0;
		barCraft.transform.localScale = new Vector3 (0,0.6f,1);
		crafting = true;
		StartCoroutine(Crafting());
		menuCraft.SetActive(true);
		CraftCheck();
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"),Menuu.soundLevel/10.0f);
		inventoryMain.SetActive(true);
		inventoryOpen = true;
	}
}
