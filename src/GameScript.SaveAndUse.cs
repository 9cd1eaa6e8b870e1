/*
 * Saves the current character and shared game data to PreviewLabs PlayerPrefs and reads it back,
 * handles using inventory items, runs the regeneration loops, and enters and leaves build mode.
 * LoadGame reads back most of the keys SaveGame writes, under the same names. Keys that start with
 * Menuu.curChar belong to one character, while the storage, gather, recipe, arena and quest keys
 * are shared by all characters. UseItem checks the usingItem flag and starts UseItemFinal, which
 * either applies a consumable by id or, for ids of 2000 and up, selects a block and calls
 * EnterBuildMode. The three Recover methods and the three Replenish coroutines all clamp at their
 * maximum.
 */
using UnityEngine;
using System.Collections;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public partial class GameScript : MonoBehaviour
{
	/// <summary>
	/// Writes every saved field synchronously. A saveShip of 1 also has both chunk worlds save the
	/// ship first; any other value skips that step.
	/// </summary>
	public void SaveGame(int saveShip)
	{
		// savingGame is true only while the writes below run and is reset before returning. A call
		// made while it is set only prints a message.
		if(!savingGame)
		{
			print("SaveGame()");
			
			if(saveShip==1)
			{
				chunkWorld.SaveShip();
				chunkWorldWall.SaveShip();
			}
			
			
		savingGame = true;
		// Per-character keys are Menuu.curChar followed by a tag, so each character slot keeps its
		// own copy.
		PlayerPrefs.SetInt(Menuu.curChar + "aq",allegianceQuest);
		PlayerPrefs.SetInt(Menuu.curChar + "choice",choice);
		PlayerPrefs.SetInt(Menuu.curChar + "生存时间",MenuScript.lifetime);
		for(int n=0; n<11; n++)
		{
			PlayerPrefs.SetInt(Menuu.curChar + "cS" + n,Menuu.characterStat[n]);
		}
		for(int n=0; n<38; n++)
		{
			PlayerPrefs.SetInt(Menuu.curChar + "cc" + n,combatChips[n]);
		}
		
		
		for(int n=0; n<6; n++)
		{
			// Ship droid keys carry no character prefix, so all characters share them.
			PlayerPrefs.SetInt("sd"+n,shipDroid[n]);
		}
		for(int n=0; n<6; n++)
		{
			PlayerPrefs.SetInt(Menuu.curChar+"pStat"+n,playerBaseStat[n]);
		}
		
		for(int n=0; n<5; n++)
		{
			PlayerPrefs.SetInt("竞技场"+n,arenaUnlocked[n]);
		}
		
		// Quest keys start with the quest index, so quest 1's type is stored under "1qType".
		for(int n=0; n<3; n++)
		{
			PlayerPrefs.SetInt("qCompleted",questsCompleted);
			PlayerPrefs.SetInt(n+"qType",quest[n].type);
			PlayerPrefs.SetInt(n+"qNumberOf",quest[n].numberOf);
			PlayerPrefs.SetInt(n+"qThingID",quest[n].thingID);
			PlayerPrefs.SetInt(n+"qChallenge",quest[n].challengeLevel);
			PlayerPrefs.SetInt(n+"qTier",quest[n].tier);
			PlayerPrefs.SetInt(n+"qNumberOf2",quest[n].numberOf2);
			PlayerPrefs.SetInt(n+"qRewardID",quest[n].rewardID);
			PlayerPrefs.SetInt(n+"qRewardQ",quest[n].rewardQ);
		}
		
		
		// Each slot stores the same eleven fields as the gather and storage slots below, under the
		// suffixes LoadGame reads.
		for(int n=0; n<45; n++)
		{
			PlayerPrefs.SetInt(Menuu.curChar+"" + n+"id",inventory[n].id);
			PlayerPrefs.SetInt(Menuu.curChar+"" + n+"q",inventory[n].q);
			PlayerPrefs.SetInt(Menuu.curChar+"" + n+"exp",inventory[n].exp);
			PlayerPrefs.SetInt(Menuu.curChar+"" + n+"层", inventory[n].tier);
			PlayerPrefs.SetInt(Menuu.curChar+"" + n+"已损坏", inventory[n].corrupted);
			PlayerPrefs.SetInt(Menuu.curChar+"" + n+"a0",inventory[n].aspect[0]);
			PlayerPrefs.SetInt(Menuu.curChar+"" + n+"a1",inventory[n].aspect[1]);
			PlayerPrefs.SetInt(Menuu.curChar+"" + n+"a2",inventory[n].aspect[2]);
			PlayerPrefs.SetInt(Menuu.curChar+"" + n+"aL0",inventory[n].aspectLvl[0]);
			PlayerPrefs.SetInt(Menuu.curChar+"" + n+"aL1",inventory[n].aspectLvl[1]);
			PlayerPrefs.SetInt(Menuu.curChar+"" + n+"aL2",inventory[n].aspectLvl[2]);
		}
		for(int n=0; n<9; n++)
		{
			PlayerPrefs.SetInt("gather"+ n+"id",gatherStorage[n].id);
			PlayerPrefs.SetInt("gather"+ n+"q",gatherStorage[n].q);
			PlayerPrefs.SetInt("gather"+ n+"exp",gatherStorage[n].exp);
			PlayerPrefs.SetInt("gather" + n+"层", gatherStorage[n].tier);
			PlayerPrefs.SetInt("gather" + n+"已损坏", gatherStorage[n].corrupted);
			PlayerPrefs.SetInt("gather" + n+"a0",gatherStorage[n].aspect[0]);
			PlayerPrefs.SetInt("gather" + n+"a1",gatherStorage[n].aspect[1]);
			PlayerPrefs.SetInt("gather" + n+"a2",gatherStorage[n].aspect[2]);
			PlayerPrefs.SetInt("gather" + n+"aL0",gatherStorage[n].aspectLvl[0]);
			PlayerPrefs.SetInt("gather" + n+"aL1",gatherStorage[n].aspectLvl[1]);
			PlayerPrefs.SetInt("gather" + n+"aL2",gatherStorage[n].aspectLvl[2]);
		}
		// The 360 storage slots are shared across characters; SaveStorage writes these same keys
		// on its own.
		for(int n=0; n<360; n++)
		{
			PlayerPrefs.SetInt("storage"+ n+"id",storage[n].id);
			PlayerPrefs.SetInt("storage"+ n+"q",storage[n].q);
			PlayerPrefs.SetInt("storage"+ n+"exp",storage[n].exp);
			PlayerPrefs.SetInt("storage" + n+"层", storage[n].tier);
			PlayerPrefs.SetInt("storage" + n+"已损坏", storage[n].corrupted);
			PlayerPrefs.SetInt("storage" + n+"a0",storage[n].aspect[0]);
			PlayerPrefs.SetInt("storage" + n+"a1",storage[n].aspect[1]);
			PlayerPrefs.SetInt("storage" + n+"a2",storage[n].aspect[2]);
			PlayerPrefs.SetInt("storage" + n+"aL0",storage[n].aspectLvl[0]);
			PlayerPrefs.SetInt("storage" + n+"aL1",storage[n].aspectLvl[1]);
			PlayerPrefs.SetInt("storage" + n+"aL2",storage[n].aspectLvl[2]);
		}
		
		// Grids are stored cell by cell, so recipeUnlocked0[3,7] goes under "0p3r7"; the leading
		// digit keeps the three grids apart.
		for(int p=0; p<10; p++)
		{
			for(int r=0; r<12; r++)
			{
				PlayerPrefs.SetInt("0p" + p + "r" + r, recipeUnlocked0[p,r]);
			}
		}
		for(int p=0; p<2; p++)
		{
			for(int r=0; r<12; r++)
			{
				PlayerPrefs.SetInt("1p" + p + "r" + r, recipeUnlocked1[p,r]);
			}
		}
		for(int p=0; p<6; p++)
		{
			for(int r=0; r<36; r++)
			{
				PlayerPrefs.SetInt("2p" + p + "r" + r, ultLocksUnlocked[p,r]);
			}
		}
		
		
		

		// hp, mana and experience are per character, while storageLevel is shared.
		PlayerPrefs.SetInt(Menuu.curChar+"生命值", hp);
		PlayerPrefs.SetInt(Menuu.curChar+"法力", mana);
		PlayerPrefs.SetInt(Menuu.curChar+"exp", playerExp);
		PlayerPrefs.SetInt("storageLevel", storageLevel);
		
			savingGame = false;
			
			
		}
		
		else
		{
			print("Attempting to SaveGame(), but already saving.");
		}
	}

	/// <summary>
	/// Writes only the 360 shared storage slots, using the keys that SaveGame and LoadGame use.
	/// </summary>
	void SaveStorage()
	{
		for(int n=0; n<360; n++)
		{
			PlayerPrefs.SetInt("storage"+ n+"id",storage[n].id);
			PlayerPrefs.SetInt("storage"+ n+"q",storage[n].q);
			PlayerPrefs.SetInt("storage"+ n+"exp",storage[n].exp);
			PlayerPrefs.SetInt("storage" + n+"层", storage[n].tier);
			PlayerPrefs.SetInt("storage" + n+"已损坏", storage[n].corrupted);
			PlayerPrefs.SetInt("storage" + n+"a0",storage[n].aspect[0]);
			PlayerPrefs.SetInt("storage" + n+"a1",storage[n].aspect[1]);
			PlayerPrefs.SetInt("storage" + n+"a2",storage[n].aspect[2]);
			PlayerPrefs.SetInt("storage" + n+"aL0",storage[n].aspectLvl[0]);
			PlayerPrefs.SetInt("storage" + n+"aL1",storage[n].aspectLvl[1]);
			PlayerPrefs.SetInt("storage" + n+"aL2",storage[n].aspectLvl[2]);
		}
	}
	/// <summary>
	/// Calls ResetStatics first, then overwrites the arrays in place from the saved keys. Because
	/// fields are assigned instead of new items being built, each item entry must already exist
	/// with aspect and aspectLvl arrays of at least three elements.
	/// </summary>
	void LoadGame()
	{
		print("LoadGame()");
		ResetStatics();
		MenuScript.lifetime = PlayerPrefs.GetInt(Menuu.curChar+"生存时间");
		allegianceQuest = PlayerPrefs.GetInt(Menuu.curChar+"aq");
		choice = PlayerPrefs.GetInt(Menuu.curChar+"choice");
		for(int n=0; n<11; n++)
		{
			Menuu.characterStat[n] = PlayerPrefs.GetInt(Menuu.curChar + "cS" + n);
		}
		
		for(int n=0; n<38; n++)
		{
			combatChips[n] = PlayerPrefs.GetInt(Menuu.curChar + "cc" + n);
		}

		for(int n=0; n<45; n++)
		{
			inventory[n].id = PlayerPrefs.GetInt(Menuu.curChar+"" + n+"id");
			inventory[n].q = PlayerPrefs.GetInt(Menuu.curChar+"" + n+"q");
			inventory[n].exp = PlayerPrefs.GetInt(Menuu.curChar+"" + n+"exp");
			inventory[n].tier = PlayerPrefs.GetInt(Menuu.curChar+"" + n+"层");
			inventory[n].corrupted = PlayerPrefs.GetInt(Menuu.curChar+"" + n+"已损坏");
			inventory[n].aspect[0] = PlayerPrefs.GetInt(Menuu.curChar+"" + n+"a0");
			inventory[n].aspect[1] = PlayerPrefs.GetInt(Menuu.curChar+"" + n+"a1");
			inventory[n].aspect[2] = PlayerPrefs.GetInt(Menuu.curChar+"" + n+"a2");
			inventory[n].aspectLvl[0] = PlayerPrefs.GetInt(Menuu.curChar+"" + n+"aL0");
			inventory[n].aspectLvl[1] = PlayerPrefs.GetInt(Menuu.curChar+"" + n+"aL1");
			inventory[n].aspectLvl[2] = PlayerPrefs.GetInt(Menuu.curChar+"" + n+"aL2");
		}
		for(int n=0; n<9; n++)
		{
			gatherStorage[n].id = PlayerPrefs.GetInt("gather"+ n+"id");
			gatherStorage[n].q = PlayerPrefs.GetInt("gather"+ n+"q");
			gatherStorage[n].exp = PlayerPrefs.GetInt("gather"+ n+"exp");
			gatherStorage[n].tier = PlayerPrefs.GetInt("gather" + n+"层");
			gatherStorage[n].corrupted = PlayerPrefs.GetInt("gather" + n+"已损坏");
			gatherStorage[n].aspect[0] = PlayerPrefs.GetInt("gather" + n+"a0");
			gatherStorage[n].aspect[1] = PlayerPrefs.GetInt("gather" + n+"a1");
			gatherStorage[n].aspect[2] = PlayerPrefs.GetInt("gather" + n+"a2");
			gatherStorage[n].aspectLvl[0] = PlayerPrefs.GetInt("gather" + n+"aL0");
			gatherStorage[n].aspectLvl[1] = PlayerPrefs.GetInt("gather" + n+"aL1");
			gatherStorage[n].aspectLvl[2] = PlayerPrefs.GetInt("gather" + n+"aL2");
		}
		for(int n=0; n<360; n++)
		{
			storage[n].id = PlayerPrefs.GetInt("storage"+ n+"id");
			storage[n].q = PlayerPrefs.GetInt("storage"+ n+"q");
			storage[n].exp = PlayerPrefs.GetInt("storage"+ n+"exp");
			storage[n].tier = PlayerPrefs.GetInt("storage" + n+"层");
			storage[n].corrupted = PlayerPrefs.GetInt("storage" + n+"已损坏");
			storage[n].aspect[0] = PlayerPrefs.GetInt("storage" + n+"a0");
			storage[n].aspect[1] = PlayerPrefs.GetInt("storage" + n+"a1");
			storage[n].aspect[2] = PlayerPrefs.GetInt("storage" + n+"a2");
			storage[n].aspectLvl[0] = PlayerPrefs.GetInt("storage" + n+"aL0");
			storage[n].aspectLvl[1] = PlayerPrefs.GetInt("storage" + n+"aL1");
			storage[n].aspectLvl[2] = PlayerPrefs.GetInt("storage" + n+"aL2");
		}
		
		for(int n=0; n<6; n++)
		{
			playerBaseStat[n] = PlayerPrefs.GetInt(Menuu.curChar+"pStat"+n);
		}
		
		
		for(int n=0; n<5; n++)
		{
			arenaUnlocked[n] = PlayerPrefs.GetInt("竞技场"+n);
		}

		for(int p=0; p<10; p++)
		{
			for(int r=0; r<12; r++)
			{
				recipeUnlocked0[p,r] = PlayerPrefs.GetInt("0p" + p + "r" + r);
			}
		}
		for(int p=0; p<2; p++)
		{
			for(int r=0; r<12; r++)
			{
				recipeUnlocked1[p,r] = PlayerPrefs.GetInt("1p" + p + "r" + r);
			}
		}
		for(int p=0; p<6; p++)
		{
			for(int r=0; r<36; r++)
			{
				ultLocksUnlocked[p,r] = PlayerPrefs.GetInt("2p" + p + "r" + r);
			}
		}
		
		for(int n=0; n<20; n++)
		{
			questline[n] = PlayerPrefs.GetInt("quest"+n);
		}
		
		// A startingGear of 0 hands out the starting kit: the flag and the Menuu.curChar + "开始"
		// key are set to 1, and combat chip 0 is unlocked and saved at once. EraseCharacter sets
		// that same key back to 0.
		if(startingGear==0)
		{
			startingGear = 1;
			PlayerPrefs.SetInt(Menuu.curChar + "开始", 1);
			StartingGear();
			combatChips[0] = 1;
			PlayerPrefs.SetInt(Menuu.curChar + "cc" + 0,1);
		}
		
		// The refresh coroutines start only after all the arrays are filled. Unity runs each
		// started coroutine up to its first yield right here, before storageLevel is read below.
		StartCoroutine(RefreshInventory());
		StartCoroutine(RefreshStoragePage(0));
		
		storageLevel = PlayerPrefs.GetInt("storageLevel");
		// A stored 0 is raised to 1, so the lowest storage level in play is 1.
		if(storageLevel==0)
		{
			storageLevel = 1;
		}

		RefreshCombatBar();
		
		// A questline entry 2 holding 1 is advanced to 2 on load, and the new value is saved.
		if(questline[2]==1)
		{
			questline[2] = 2;
			PlayerPrefs.SetInt("quest2",2);
		}
		
		menuDeathing = false;
		
	}

	/// <summary>
	/// Picks the starting weapon id by class, with 300 for any class not listed. For example, class
	/// 6 gets 350, class 12 gets 500 and class 3 gets 550. The weapon goes into slot 36 and item
	/// 601 into slot 37. Item 60, which UseItemFinal uses to restore 2 HP, goes into slot 0. Each
	/// item gets fresh three-element arrays, which the save and load loops index.
	/// </summary>
	void StartingGear()
	{
		int weapon = 300;
		switch(Menuu.curClass)
		{
		case 6:
			weapon = 350;
			break;
		case 1:
		case 2:
		case 9:
		case 10:
		case 11:
			weapon = 400;
			break;
		case 12:
		case 13:
			weapon = 500;
			break;
		case 3:
		case 4:
		case 14:
			weapon = 550;
			break;
		}
		inventory[36] = new Item(weapon,1,0,0,0,new int[3],new int[3]);
		inventory[37] = new Item(601,1,0,0,0,new int[3],new int[3]);
		inventory[0] = new Item(60,3,0,0,0,new int[3],new int[3]);
	}

	/// <summary>
	/// Zeroes every key prefixed with character number c and empties its name; shared storage,
	/// gather, recipe, arena and quest keys are left alone. The empty string in the slot keys makes
	/// the concatenation textual, so c 2 with slot 5 gives "25id", not "7id".
	/// </summary>
	void EraseCharacter(int c)
	{
		PlayerPrefs.SetInt(c + "nodmg", 0);
		PlayerPrefs.SetInt(c + "urugorak", 0);
		PlayerPrefs.SetInt(c + "机械城", 0);
		PlayerPrefs.SetInt(c + "tyrannog", 0);
		PlayerPrefs.SetInt(c + "plague", 0);
		PlayerPrefs.SetInt(c + "molochP", 0);
		PlayerPrefs.SetInt(c + "caiusP", 0);
		PlayerPrefs.SetInt(c + "aq", 0);
		PlayerPrefs.SetString(c + "名称",string.Empty);
		PlayerPrefs.SetInt(c + "exp", 0);
		PlayerPrefs.SetInt(c + "isChar", 0);
		PlayerPrefs.SetInt(c + "开始", 0);
		PlayerPrefs.SetInt(c + "生命值",0);
		PlayerPrefs.SetInt(c + "法力",0);
		PlayerPrefs.SetInt(c + "生存时间",0);
		PlayerPrefs.SetInt(c + "choice",0);
		for(int n=0; n<11; n++)
		{
			PlayerPrefs.SetInt(c + "cS" + n,0);
		}
		for(int n=0; n<38; n++)
		{
			PlayerPrefs.SetInt(c + "cc" + n,0);
		}
		for(int n=0; n<45; n++)
		{
			PlayerPrefs.SetInt(c + "" + n + "id", 0);
			PlayerPrefs.SetInt(c + "" + n + "q", 0);
			PlayerPrefs.SetInt(c + "" + n + "exp", 0);
			PlayerPrefs.SetInt(c + "" + n + "层", 0);
			PlayerPrefs.SetInt(c + "" + n + "已损坏", 0);
			PlayerPrefs.SetInt(c + "" + n + "a0", 0);
			PlayerPrefs.SetInt(c + "" + n + "a1", 0);
			PlayerPrefs.SetInt(c + "" + n + "a2", 0);
			PlayerPrefs.SetInt(c + "" + n + "aL0", 0);
			PlayerPrefs.SetInt(c + "" + n + "aL1", 0);
			PlayerPrefs.SetInt(c + "" + n + "aL2", 0);
		}
	}

	/// <summary>
	/// Nothing happens while dead or while leaving combat mode. Only ids 1 to 299 and ids of 2000
	/// and up are usable; 0 is an empty slot, and ids 300 to 1999, which include the starting
	/// weapons, are ignored.
	/// </summary>
	void UseItem(int slot)
	{
		if(!dead && !exitingcombatmode)
		{
		
		if(inventory[slot].id < 300 && inventory[slot].id != 0)
		{
			if(!usingItem)
			{
				usingItem = true;
				StartCoroutine(UseItemFinal(slot));
			}
		}
		
		else
		{
			if(inventory[slot].id >= 2000 && inventory[slot].id != 0 && !usingItem)
			{
				usingItem = true;
				StartCoroutine(UseItemFinal(slot));
			}
		}
		
		}
	}

	/// <summary>
	/// The RPC shows the requested n, not the amount left after clamping. With energy 95 of 100 and
	/// n 10, it shows 10 and energy ends at 100.
	/// </summary>
	void RecoverStamina(int n)
	{
		energy += n;
		MenuScript.player.GetComponent<NetworkView>().RPC("ENERGYTEXT",RPCMode.All,n);
		if(energy > maxenergy)
		{
			energy = maxenergy;
		}
		UpdateEnergy();
	}
	
	void RecoverMana(int n)
	{
		mana += n;
		MenuScript.player.GetComponent<NetworkView>().RPC("MANATEXT",RPCMode.All,n);
		if(mana > maxmana)
		{
			mana = maxmana;
		}
		UpdateMana();
	}
	
	/// <summary>
	/// Healing applies only while hp is above 0, so it cannot raise a player who is at 0.
	/// </summary>
	public void RecoverHP(int n)
	{
		if(hp>0)
		{
		hp += n;
		MenuScript.player.GetComponent<NetworkView>().RPC("HEALTEXT",RPCMode.All,n);
		if(hp > maxhp)
		{
			hp = maxhp;
		}
			UpdateHP();
		}
	}

	/// <summary>
	/// Runs forever once started. Every 5 s it adds 1 plus half of MODS[13], rounded down by
	/// integer division, so MODS[13] of 3 gives 2 per tick. It skips the tick when dead, at 0 hp or
	/// already full.
	/// </summary>
	IEnumerator ReplenishHP()
	{
		while(true)
		{
			yield return new WaitForSeconds(5);
			if(!dead && hp > 0 && hp < maxhp)
			{
				hp += 1 + MODS[13]/2;
				if(hp > maxhp)
				{
					hp = maxhp;
				}
				UpdateHP();
			}
		}
	}

	/// <summary>
	/// Ticks every 2 s using MODS[14]. Unlike HP, it also refills from 0 mana.
	/// </summary>
	IEnumerator ReplenishMana()
	{
		while(true)
		{
			yield return new WaitForSeconds(2);
			if(!dead && mana < maxmana)
			{
				mana += 1 + MODS[14]/2;
				if(mana > maxmana)
				{
					mana = maxmana;
				}
				UpdateMana();
			}
		}
	}

	/// <summary>
	/// Ticks every 0.5 s using MODS[15], so MODS[15] of 0 gives 1 energy per tick, or 2 per second.
	/// </summary>
	IEnumerator ReplenishEnergy()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.5f);
			if(!dead && energy < maxenergy)
			{
				energy += 1 + MODS[15]/2;
				if(energy > maxenergy)
				{
					energy = maxenergy;
				}
				UpdateEnergy();
			}
		}
	}

	/// <summary>
	/// Sets the shared lightsworn key, which case 56 checks, so item 56 works only while that key
	/// is 0. It then calls TD three times with 9999.
	/// </summary>
	void LightSworn()
	{
		PlayerPrefs.SetInt("lightsworn",1);
		TD(9999);TD(9999);TD(9999);
	}
	
	/// <summary>
	/// Shows the crystal, with a click burst at its position, only for allegiance 0 once
	/// allegianceQuest passes 2, and hides it otherwise. From allegianceQuest 10 on, choice 3 hides
	/// both atlas and lenny and choice 2 hides only atlas; other choices leave them unchanged.
	/// </summary>
	public void AetherCrystal()
	{
		if(Menuu.curAllegiance == 0 && allegianceQuest>2)
		{
			crystalObj.SetActive(true);
			Instantiate(Resources.Load("clickBurst2"),crystalObj.transform.position,Quaternion.identity);
		}
		else{crystalObj.SetActive(false);}
		if(Menuu.curAllegiance == 0 && allegianceQuest>=10 && choice == 3)
		{
			atlas.SetActive(false);
			lenny.SetActive(false);
		}
		if(Menuu.curAllegiance == 0 && allegianceQuest>=10 && choice == 2)
		{
			atlas.SetActive(false);
		}
	}
	
	/// <summary>
	/// Puts the used id into equippedIDs[0] for the RPCs and keeps the previous id in tempID to
	/// restore at the end. Ids below 2000 get an effect by id; ids of 2000 and up become the
	/// current build block.
	/// </summary>
	IEnumerator UseItemFinal(int slot)
	{
		int tempID = equippedIDs[0];
		equippedIDs[0] = inventory[slot].id;
		// For consumables, the effect applies only after a 0.5 s wait. UsingItem then clears
		// usingItem 0.2 s later, so uses are spaced about 0.7 s apart.
		if(inventory[slot].id < 2000)
		{
			MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA",RPCMode.AllBuffered,equippedIDs,2,dead);
			
			MenuScript.player.SendMessage("Use");
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(UsingItem());
			inventoryBarObj[slot].GetComponent<Animation>().Play();
		}
		
		else
		{
			// Block ids release the lock at once.
			usingItem = false;
		}
		
		if(inventory[slot].id < 2000)
		{
			
			// Ids without a case do nothing and keep their quantity.
			switch(inventory[slot].id)
			{
			case 44:
				// Portal items add 3 uses to one portalUses entry and save it under a shared key.
				// Items 44, 48 and 55 differ only in the index they use.
				portalUses[12]+=3;
				PlayerPrefs.SetInt("portalUses12",portalUses[12]);
				GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/glitter") as AudioClip, Menuu.soundLevel/10f);
				inventory[slot].q-=1;
				RefreshSlot(slot);
				break;
			case 46:
				// Item 46 is spent only at x below -230 and y above 90, with allegianceQuest at 2
				// and allegiance 0; anywhere else nothing happens and the item is kept. Raising
				// allegianceQuest to 3 lets the AetherCrystal call show the crystal.
				if((MenuScript.player.transform.position.x<-230))
				{
					if((MenuScript.player.transform.position.y>90) && (allegianceQuest==2) && (Menuu.curAllegiance==0))
					{
						allegianceQuest=3;
						LevelUpAllegiance();AetherCrystal();
							inventory[slot].q-=1;
						RefreshSlot(slot);
					}
				}
				break;
			case 47:
				MenuScript.player.GetComponent<NetworkView>().RPC("PLATINUM",RPCMode.All);
				inventory[slot].q-=1;
				RefreshSlot(slot);
				break;
			case 48:
				portalUses[11]+=3;
				PlayerPrefs.SetInt("portalUses11",portalUses[11]);
				GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/glitter") as AudioClip, Menuu.soundLevel/10f);
				inventory[slot].q-=1;
				RefreshSlot(slot);
				break;
			case 50:
				GlobAether();inventory[slot].q-=1;
				RefreshSlot(slot);
				break;
			case 54:
				// The server calls MysteryBox directly, while a client sends its position to the
				// server over RPC. The item is spent either way.
				if(Network.isServer)
				{
					MysteryBox(MenuScript.player.transform.position);
				}
				
				else
				{
					GetComponent<NetworkView>().RPC("MysteryBox",RPCMode.Server,MenuScript.player.transform.position);
				}
				inventory[slot].q-=1;
				RefreshSlot(slot);
				break;
			case 55:
				portalUses[8]+=3;
				PlayerPrefs.SetInt("portalUses8",portalUses[8]);
				GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/glitter") as AudioClip, Menuu.soundLevel/10f);
				inventory[slot].q-=1;
				RefreshSlot(slot);
				break;
			case 56:
				if(PlayerPrefs.GetInt("lightsworn")==0)
				{
					LightSworn();
					inventory[slot].q-=1;
					RefreshSlot(slot);
				}
				break;
			case 58:
				if(Network.isServer)
				{
					EpicPrize(MenuScript.player.transform.position);
				}
				
				else
				{
					GetComponent<NetworkView>().RPC("EpicPrize",RPCMode.Server,MenuScript.player.transform.position);
				}
				inventory[slot].q-=1;
				RefreshSlot(slot);
				break;
				
			case 60:
				GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/drink") as AudioClip, Menuu.soundLevel/10f);
				RecoverHP(2);
				inventory[slot].q-=1;
				RefreshSlot(slot);
				break;
			case 61:
				GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/drink") as AudioClip, Menuu.soundLevel/10f);
				RecoverMana(5);
				inventory[slot].q-=1;
				RefreshSlot(slot);
				break;
			case 62:
				GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/drink") as AudioClip, Menuu.soundLevel/10f);
				RecoverStamina(10);
				inventory[slot].q-=1;
				RefreshSlot(slot);
				break;
			case 64:
				GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/drink") as AudioClip, Menuu.soundLevel/10f);
				// Cure items lower the status by 50 and clamp at 0, so poison 30 becomes 0.
				poison-=50;
				if(poison<0)
				{
					poison=0;
				}
				inventory[slot].q-=1;
				RefreshSlot(slot);
				break;
			case 65:
				GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/drink") as AudioClip, Menuu.soundLevel/10f);
				RecoverHP(5);
				inventory[slot].q-=1;
				RefreshSlot(slot);
				break;
			case 66:
				GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/drink") as AudioClip, Menuu.soundLevel/10f);
				RecoverMana(15);
				inventory[slot].q-=1;
				RefreshSlot(slot);
				break;
			case 67:
				GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/drink") as AudioClip, Menuu.soundLevel/10f);
				RecoverStamina(30);
				inventory[slot].q-=1;
				RefreshSlot(slot);
				break;
			case 68:
				GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/drink") as AudioClip, Menuu.soundLevel/10f);
				frost-=50;
				if(frost<0)
				{
					frost=0;
				}
				inventory[slot].q-=1;
				RefreshSlot(slot);
				break;
			case 69:
				GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/drink") as AudioClip, Menuu.soundLevel/10f);
				burn-=50;
				if(burn<0)
				{
					burn=0;
				}
				inventory[slot].q-=1;
				RefreshSlot(slot);
				break;
			case 70:
				GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/drink") as AudioClip, Menuu.soundLevel/10f);
				RecoverHP(12);
				inventory[slot].q-=1;
				RefreshSlot(slot);
				break;
			case 71:
				GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/drink") as AudioClip, Menuu.soundLevel/10f);
				RecoverMana(30);
				inventory[slot].q-=1;
				RefreshSlot(slot);
				break;
			case 72:
				GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/drink") as AudioClip, Menuu.soundLevel/10f);
				RecoverStamina(100);
				inventory[slot].q-=1;
				RefreshSlot(slot);
				break;
			case 73:
				// Applies the largest HP, mana and stamina amounts together.
				GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/drink") as AudioClip, Menuu.soundLevel/10f);
				RecoverHP(12);
				RecoverMana(30);
				RecoverStamina(100);
				inventory[slot].q-=1;
				RefreshSlot(slot);
				break;
			}
			
		}
		
		else
		{
			// For block ids, records which block and slot are selected for building and sets up
			// the hover sprite to preview it.
			inventoryBarObj[slot].GetComponent<Animation>().Play();
			curBlockID = inventory[slot].id;
			curBlockSlot = slot;
			Renderer rend = hoverSprite.GetComponent<Renderer>();
			// Ids 2100 to 2199 and 2400 up use their own material, "construct/c" plus the id, at
			// full scale. The rest share a spritesheet shown a quarter at a time at the GetOffset
			// cell, so 2001 uses the cell at (0.25, 0.25).
			if((curBlockID>=2100 && curBlockID<2200) || curBlockID>=2400)
			{
				rend.material = (Material)Resources.Load("construct/c" + curBlockID);
				rend.material.mainTextureScale = new Vector2(1f,1f);
			}
			else
			{
				rend.material = (Material)Resources.Load("construct/spritesheet");
				rend.material.mainTextureScale = new Vector2(0.25f,0.25f);
				rend.material.mainTextureOffset = GetOffset(curBlockID);
			}
			// Ids 2200 to 2299 place the hover sprite 2 units further along local z.
			if(curBlockID>=2200 && curBlockID<2300)
			{
				hoverSprite.transform.localPosition = new Vector3(0f,0f,2f);
			}
			else
			{
				hoverSprite.transform.localPosition = new Vector3(0f,0f,0f);
			}
			// If build mode is already on, choosing another block only swaps the sprite and plays
			// the sound.
			if(!buildMode)
			{
				EnterBuildMode();
			}
			else
			{
				GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/buildmode") as AudioClip);
			}
		}
		// After 0.1 s the earlier equippedIDs[0] is restored and sent again, with 0 in place of
		// the 2 sent earlier.
		yield return new WaitForSeconds(0.1f);
		equippedIDs[0] = tempID;
		MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA",RPCMode.AllBuffered,equippedIDs,0,dead);
	}
	/// <summary>
	/// Offsets are in texture UV units for a sheet drawn at quarter scale, so each 0.25 step moves
	/// one cell. Ids without a case, such as 2300, get (0,0), the same cell as 2000.
	/// </summary>
	Vector2 GetOffset(int id)
	{
		Vector2 offset = new Vector2(0f,0f);
		switch(id)
		{
		case 2000:
			offset = new Vector2(0f,0f);
			break;
		case 2001:
			offset = new Vector2(0.25f,0.25f);
			break;
		case 2002:
			offset = new Vector2(0.5f,0.0f);
			break;
		case 2200:
			offset = new Vector2(0.25f,0.0f);
			break;
		}
		
		return offset;
	}

	/// <summary>
	/// Does nothing in combat mode. Build mode opens only on the server while inShip; otherwise
	/// Error(9) is raised. Before opening, an open inventory is closed with all its submenus,
	/// EmblemForging is called if forging is active, and a held item and the craft items are
	/// dropped.
	/// </summary>
	void EnterBuildMode()
	{
		if (combatMode)
		{
			return;
		}

		if(Network.isServer && inShip)
		{
			txtBuild.SetActive(false);
			if(inventoryMain.activeSelf)
			{
				menuStorage.SetActive(false);
				menuBook.SetActive(false);
				menuEmblemForge.SetActive(false);
				menuGather.SetActive(false);
				menuCraft.SetActive(false);
				menuTrasher.SetActive(false);
				menuStory.SetActive(false);
				menuPrism.SetActive(false);
				inventoryOpen = false;
				inventoryMain.SetActive(false);
				hoverItem.SetActive(false);
				emblemAgain = false;
				
								
				
				if(emblemForging)
				{
					EmblemForging();
				}
				
				if(holdingItem.id != 0)
				{
					DropItem();
				}
				DropCraftItems();
				crafting = false;
				canCraft = false;
			}
			
			StartCoroutine(CameraZoom2(1));
			
			GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/buildmode") as AudioClip, Menuu.soundLevel/10f);
			buildMode = true;
			buildBar.SetActive(true);
			buildGrid.SetActive(true);
			hoverBuild.SetActive(true);
		}
		else
		{
			Error(9);
		}
	}
	/// <summary>
	/// Only the server leaves build mode here; on a client the call does nothing. The build prompt
	/// returns only inside the ship, where EnterBuildMode hid it.
	/// </summary>
	public void ExitBuildMode()
	{
		if(Network.isServer)
		{
			if(inShip)
			{
				txtBuild.SetActive(true);
			}
			StartCoroutine(CameraZoom2(0));
			GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/buildMode2") as AudioClip, Menuu.soundLevel/10f);
			buildMode = false;
			buildBar.SetActive(false);
			buildGrid.SetActive(false);
			hoverBuild.SetActive(false);
		}
		
	}
	/// <summary>
	/// Clears the usingItem lock 0.2 s after starting; UseItemFinal starts it only after its own
	/// 0.5 s wait.
	/// </summary>
	IEnumerator UsingItem()
	{
		yield return new WaitForSeconds(0.2f);
		usingItem=false;
	}
}
