/*
 * Handles what happens when the player clicks an item slot while managing items. A click can pick
 * a whole stack up into the single held item (`holdingItem`), split a stack in half, merge the
 * held stack into a slot, swap the two, or (for shift-click) move a stack straight between the
 * 36-slot inventory, the current 30-slot storage page, the gather slots and the three craft slots.
 * Every action edits the shared arrays first and then calls the matching Refresh method, so the UI
 * always redraws from the changed data. Equipment slots 36 to 41 also feed `GEARSTAT`, the
 * equipped-appearance RPC and HP/energy/mana. Droid slots 42 to 44 keep `droidCount` in step. Mod
 * slot 0 and the six combat chips feed the stat totals that `GetFinalStat` adds up.
 */
using UnityEngine;
using System.Collections;

public partial class GameScript : MonoBehaviour {

	/// <summary>
	/// Spawns experience pickups beside the player, one every 0.1 s, until the total reaches zero.
	/// The loop is greedy: each step uses the largest size that still leaves something over,
	/// because the tests are strict. Example: tier 1 gives 350, which spawns exp6 (100 left), exp5
	/// (40 left), exp4 (20 left) and exp3 (5 left). The last 5 comes out as five exp0 pickups,
	/// because 5-5 is not greater than zero.
	/// </summary>
	IEnumerator QuestEXP(int tier){
		int exp = 100+tier*250;
		// The pickups appear 5 units to the right of the player, with z set to 0. The position is
		// taken once, so later pickups do not follow the player.
		Vector3 pos = new Vector3(MenuScript.player.transform.position.x+5,MenuScript.player.transform.position.y,0);
		while(exp > 0){
			if((exp - 1000) > 0){
				exp -= 1000;
				Instantiate(Resources.Load("exp/exp7"),pos,Quaternion.identity);
			}
			else if((exp - 250) > 0){
				exp -= 250;
				Instantiate(Resources.Load("exp/exp6"),pos,Quaternion.identity);
			}
			else if((exp - 60) > 0){
				exp -= 60;
				Instantiate(Resources.Load("exp/exp5"),pos,Quaternion.identity);
			}
			else if((exp - 20) > 0){
				exp -= 20;
				Instantiate(Resources.Load("exp/exp4"),pos,Quaternion.identity);
			}
			else if((exp - 15) > 0){
				exp -= 15;
				Instantiate(Resources.Load("exp/exp3"),pos,Quaternion.identity);
			}
			else if((exp - 10) > 0){
				exp -= 10;
				Instantiate(Resources.Load("exp/exp2"),pos,Quaternion.identity);
			}
			else if((exp - 5) > 0){
				exp -= 5;
				Instantiate(Resources.Load("exp/exp1"),pos,Quaternion.identity);
			}
			else{
				exp -= 1;
				Instantiate(Resources.Load("exp/exp0"),pos,Quaternion.identity);
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	/// <summary>
	/// Returns false if the held mod id already sits in any of the other two aspect slots of mod
	/// slot 0, so one mod type can only occupy one aspect. Slot `a` itself is skipped, so stacking
	/// the same id onto `a` is still allowed.
	/// </summary>
	bool CanAddMod(int a){
		bool canAdd = true;
		int i = 0;
		for(i=0;i<3;i++){
			if(i!=a){
				if(modSlot[0].aspect[i]==holdingItem.id){
					canAdd = false;
				}
			}
		}
		return canAdd;
	}
	void AddMod(int a){
		print("a: "+a+" aspectid: "+modSlot[0].aspect[a]+" aspectlvl "+modSlot[0].aspectLvl[a]);
		// Only ids 201 to 229 count as mods. Mod slot 0 must hold an item, and the chosen aspect
		// must be below level 5.
		if(holdingItem.id > 200 && holdingItem.id < 230){
			if(modSlot[0].id != 0){
				//if its not at lvl5 yet
				if(modSlot[0].aspectLvl[a] < 5){
					//if the aspect id is the same or you are empty
					if(modSlot[0].aspect[a] == holdingItem.id || modSlot[0].aspect[a] == 0){
						if(CanAddMod(a)){
							modSlot[0].aspectLvl[a]+=1;
							modObj[a].GetComponent<Animation>().Play();
							GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/addmod"),Menuu.soundLevel/10);
							modSlot[0].aspect[a]=holdingItem.id;
							// One mod is consumed per click. The held stack is redrawn, and both
							// mod text rows are redrawn.
							holdingItem.q-=1;
							RefreshHoldingSlot();
							RefreshGearMods();
						}
					}
					else if(modSlot[0].aspectLvl[a]==0){
						if(CanAddMod(a)){
							modSlot[0].aspectLvl[a]+=1;
							modObj[a].GetComponent<Animation>().Play();
							GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/addmod"),Menuu.soundLevel/10);
							modSlot[0].aspect[a]=holdingItem.id;
							holdingItem.q-=1;
							RefreshHoldingSlot();
							RefreshGearMods();
						}
					}
				}
				else{
					print("错误。层面等级需要到达5级或者更高");
				}
			}
			else{
				print("错误。无可用模组槽");
			}
		}
		else{
			print("错误。无法放置此道具，不在包含范围内");
		}
	}
	/// <summary>
	/// Turns in a quest. The quest tier is read for the experience reward before `quest[slot].type`
	/// is cleared. The quest's item moves into the hand and its slot is emptied.
	/// </summary>
	void SelectItemQuest(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/questC"),Menuu.soundLevel/10);
		questObj[slot].GetComponent<Animation>().Play();
		questsCompleted+=1;
		StartCoroutine(QuestEXP(quest[slot].tier));
		holdingItem = inventoryQuest[slot];
		inventoryQuest[slot] = EmptyItem();
		quest[slot].type = 0;
		RefreshQuests();
		RefreshHoldingSlot();
	}
	void SelectItemMod(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK1"),Menuu.soundLevel/10);
		// Picking up the modded item empties mod slot 0, so `RefreshGearMods` then shows "-" for
		// all three aspects.
		holdingItem = modSlot[slot];
		modSlot[slot] = EmptyItem();
		modWires.gameObject.SendMessage("Animd2");
		RefreshGearMods();
		RefreshSlotMod(slot);
		RefreshHoldingSlot();
	}
	void SelectItemStorage(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK1"),Menuu.soundLevel/10);
		// Storage is one flat array paged 30 at a time. For example, page 2 slot 5 maps to index
		// 65, while `RefreshSlotStorage` still takes the on-page slot number.
		int trueI = slot+(curStoragePage*30);
		holdingItem = storage[trueI];
		storage[trueI] = EmptyItem();
		RefreshSlotStorage(slot);
		RefreshHoldingSlot();
	}
	void SelectItemGather(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK1"),Menuu.soundLevel/10);
		holdingItem = gatherStorage[slot];
		gatherStorage[slot] = EmptyItem();
		RefreshSlotGather(slot);
		RefreshHoldingSlot();
	}
	/// <summary>
	/// Moves a gather slot's whole stack into the inventory (slots 0 to 35). The `shiftclicking`
	/// flag makes a call that starts while another is running do nothing. All the work happens
	/// before the only yield.
	/// </summary>
	IEnumerator ShiftClickGather(int slot){
		print("shift click craft");
		if(!shiftclicking){
			shiftclicking = true;
			bool foundStack = false;
			int foundSlot = 0;
			int id = gatherStorage[slot].id;
			int i = 0;
			// Ids 300 to 1999 never merge. Everything else first looks for a matching inventory
			// stack that stays at or under 9999 after the add, and uses the first one found.
			if((id >= 300 && id < 2000)==false){
				for(i=0;i<36;i++){
					if(inventory[i].id == id){
						if(inventory[i].q+gatherStorage[slot].q<=9999){
							foundStack = true;
							foundSlot = i;
							break;
						}
					}
				}
				if(foundStack){
					GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK3"),Menuu.soundLevel/10);
					inventory[foundSlot].q+=gatherStorage[slot].q;
					gatherStorage[slot] = EmptyItem();
					RefreshSlot(foundSlot);
					RefreshSlotGather(slot);
				}
				else{
					for(i=0;i<36;i++){
						if(inventory[i].id==0){
							GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK3"),Menuu.soundLevel/10);
							inventory[i] = gatherStorage[slot];
							gatherStorage[slot] = EmptyItem();
							RefreshSlot(i);
							RefreshSlotGather(slot);
							break;
						}
					}
				}
			}
			else{
				for(i=0;i<36;i++){
					if(inventory[i].id==0){
						GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK3"),Menuu.soundLevel/10);
						inventory[i] = gatherStorage[slot];
						gatherStorage[slot] = EmptyItem();
						RefreshSlot(i);
						RefreshSlotGather(slot);
						break;
					}
				}
			}
			shiftclicking = false;
		}
		yield return null;
	}
	/// <summary>
	/// Same flow as the gather version, but the source is one of the craft slots. `CraftCheck` runs
	/// after any move, so the recipe state reflects the emptied slot.
	/// </summary>
	IEnumerator ShiftClickCraft(int slot){
		print("shift click craft");
		if(!shiftclicking){
			shiftclicking = true;
			bool foundStack = false;
			int foundSlot = 0;
			int id = craft[slot].id;
			int i = 0;
			if((id >= 300 && id < 2000)==false){
				for(i=0;i<36;i++){
					if(inventory[i].id == id){
						if(inventory[i].q+craft[slot].q<=9999){
							foundStack = true;
							foundSlot = i;
							break;
						}
					}
				}
				if(foundStack){
					GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK3"),Menuu.soundLevel/10);
					inventory[foundSlot].q+=craft[slot].q;
					craft[slot] = EmptyItem();
					RefreshSlot(foundSlot);
					RefreshSlotCraft(slot);
					CraftCheck();
				}
				else{
					for(i=0;i<36;i++){
						if(inventory[i].id==0){
							GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK3"),Menuu.soundLevel/10);
							inventory[i] = craft[slot];
							craft[slot] = EmptyItem();
							RefreshSlot(i);
							RefreshSlotCraft(slot);
							CraftCheck();
							break;
						}
					}
				}
			}
			else{
				for(i=0;i<36;i++){
					if(inventory[i].id==0){
						GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK3"),Menuu.soundLevel/10);
						inventory[i] = craft[slot];
						craft[slot] = EmptyItem();
						RefreshSlot(i);
						RefreshSlotCraft(slot);
						CraftCheck();
						break;
					}
				}
			}
			shiftclicking = false;
		}
		yield return null;
	}
	/// <summary>
	/// Moves a stack from the current storage page into the inventory, merging for stackable ids
	/// and using the first empty slot otherwise.
	/// </summary>
	IEnumerator ShiftClickStorage(int slot){
		if(!shiftclicking){
			shiftclicking = true;
			int trueI = slot+(curStoragePage*30);
			bool foundStack = false;
			int foundSlot = 0;
			int id = storage[trueI].id;
			int i = 0;
			if((id >= 300 && id < 2000)==false){
				for(i=0;i<36;i++){
					if(inventory[i].id == id){
						if(inventory[i].q+storage[trueI].q<=9999){
							foundStack = true;
							foundSlot = i;
							break;
						}
					}
				}
				if(foundStack){
					GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK3"),Menuu.soundLevel/10);
					inventory[foundSlot].q+=storage[trueI].q;
					storage[trueI] = EmptyItem();
					RefreshSlot(foundSlot);
					StartCoroutine(RefreshStoragePage(curStoragePage));
				}
				else{
					for(i=0;i<36;i++){
						if(inventory[i].id==0){
							GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK3"),Menuu.soundLevel/10);
							inventory[i] = storage[trueI];
							storage[trueI] = EmptyItem();
							RefreshSlot(i);
							StartCoroutine(RefreshStoragePage(curStoragePage));
							break;
						}
					}
				}
			}else{
				for(i=0;i<36;i++){
					if(inventory[i].id==0){
						// Items with ids 1000 and up cannot land in the first six inventory slots
						// once three droids are counted. `Error(2)` is shown and the loop stops,
						// so no later empty slot is tried.
						if(storage[trueI].id >= 1000 && i < 6 && droidCount >= 3){
							Error(2);
						}else{
							GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK3"),Menuu.soundLevel/10);
							inventory[i] = storage[trueI];
							storage[trueI] = EmptyItem();
							RefreshSlot(i);
							StartCoroutine(RefreshStoragePage(curStoragePage));
							// A droid-range item that lands in slots 0 to 5 raises `droidCount`,
							// and `UpdateDroids` is told.
							if(inventory[i].id >= 1000 && inventory[i].id < 2000 && i < 6){
								droidCount+=1;
								UpdateDroids();
							}
						}
						break;
					}
				}
			}
			shiftclicking = false;
		}
		yield return null;
	}
	/// <summary>
	/// Moves an inventory stack onto the current storage page only (indices `pageStart` to
	/// `pageStart`+29). Other pages are never searched, so a full page blocks the move.
	/// </summary>
	IEnumerator ShiftClick(int slot){
		if(!shiftclicking){
			shiftclicking = true;
			int id = inventory[slot].id;
			bool foundStack = false;
			int foundSlot = 0;
			int pageStart = curStoragePage*30;
			int limit = pageStart+30;
			int i = 0;
			if((id >= 300 && id < 2000)==false){
				for(i=pageStart;i<limit;i++){
					if(storage[i].id == id){
						if(storage[i].q+inventory[slot].q<=9999){
							foundStack = true;
							foundSlot = i;
							break;
						}
					}
				}
				if(foundStack){
					GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK3"),Menuu.soundLevel/10);
					storage[foundSlot].q+=inventory[slot].q;
					inventory[slot] = EmptyItem();
					RefreshSlot(slot);
					StartCoroutine(RefreshStoragePage(curStoragePage));
				}
				else{
					for(i=pageStart;i<limit;i++){
						if(storage[i].id==0){
							GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK3"),Menuu.soundLevel/10);
							storage[i] = inventory[slot];
							inventory[slot] = EmptyItem();
							RefreshSlot(slot);
							StartCoroutine(RefreshStoragePage(curStoragePage));
							break;
						}
					}
				}
			}
			else{
				for(i=pageStart;i<limit;i++){
					if(storage[i].id==0){
						// Slots above 35 are equipment. Their appearance id is reset: 36 to 39 go
						// to 0, 40 goes back to the race id and 41 back to the variant. This only
						// happens once an empty storage slot has been found.
						if(slot > 35){
							if(slot == 36){
								equippedIDs[0] = 0;
							}
							else if(slot == 37){
								equippedIDs[1] = 0;
							}
							else if(slot == 38){
								equippedIDs[2] = 0;
							}
							else if(slot == 39){
								equippedIDs[3] = 0;
							}
							else if(slot == 40){
								equippedIDs[4] = Menuu.curRace;
							}
							else if(slot == 41){
								equippedIDs[5] = Menuu.curVariant;
							}
							// Removes the item's gear bonus from each of the six stats. A stat
							// with a positive base loses tier*3 + base*level; for example tier 2,
							// base 4 and level 3 removes 18. An aspect id of 201 to 206 maps to
							// stat 0 to 5, and that stat loses the aspect's level.
							int[] baseStats = GetGearBaseStats(inventory[slot].id);
							int iLevel = GetItemLevel(inventory[slot].exp);
							for(int b=0;b<6;b++){
								if(baseStats[b]>0){
									GEARSTAT[b]-=inventory[slot].tier*3+baseStats[b]*iLevel;
									txtPlayerStat[b].GetComponent<Animation>().Play();
								}
								for(int a=0;a<3;a++){
									if(inventory[slot].aspect[a]-200==b+1){
										GEARSTAT[b]-=inventory[slot].aspectLvl[a];
										txtPlayerStat[b].GetComponent<Animation>().Play();
									}
								}
							}
							RefreshStats();
							// Buffered RPCs for the appearance view are removed before the new
							// "UA" call is buffered. Players who join later then receive only the
							// latest equipment, not every past change.
							Network.RemoveRPCs(MenuScript.playerAppearance.GetComponent<NetworkView>().viewID);
							MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA",RPCMode.AllBuffered,equippedIDs,0,dead);
							UpdateHP();
							UpdateEnergy();
							UpdateMana();
						}
						GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK3"),Menuu.soundLevel/10);
						storage[i] = inventory[slot];
						inventory[slot] = EmptyItem();
						RefreshSlot(slot);
						StartCoroutine(RefreshStoragePage(curStoragePage));
						// `droidCount` is lowered when a droid-range item leaves any slot above
						// 41.
						if(storage[i].id >= 1000 && storage[i].id < 2000 && slot > 41){
							droidCount-=1;
							UpdateDroids();
						}
						break;
					}
				}
			}
			shiftclicking = false;
		}
		yield return null;
	}
	/// <summary>
	/// Sends an inventory stack to the three craft slots, and what is accepted depends on
	/// `craftType`. Type 0 takes ids 101 to 199, and type 1 takes ids below 50. Other ids, or other
	/// craft types, move nothing.
	/// </summary>
	IEnumerator ShiftClick2(int slot){
		if(!shiftclicking){
			shiftclicking = true;
			int id = inventory[slot].id;
			bool foundStack = false;
			int foundSlot = 0;
			int i = 0;
			if(craftType == 0){
				if(id < 200 && id > 100){
					for(i=0;i<3;i++){
						if(craft[i].id == id){
							//if its not a full stack
							if(craft[i].q+inventory[slot].q <= 9999){
								foundStack = true;
								foundSlot = i;
								break;
							}
						}
					}
					if(foundStack){
						GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK3"),Menuu.soundLevel/10);
						craft[foundSlot].q+=inventory[slot].q;
						inventory[slot] = EmptyItem();
						RefreshSlot(slot);
						RefreshSlotCraft(foundSlot);
					}
					else{
						for(i=0;i<3;i++){
							if(craft[i].id==0){
								GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK3"),Menuu.soundLevel/10);
								craft[i] = inventory[slot];
								inventory[slot] = EmptyItem();
								RefreshSlot(slot);
								RefreshSlotCraft(i);
								break;
							}
						}
					}
				}
			}
			else if(craftType == 1){
				if(id < 50){
					for(i=0;i<3;i++){
						if(craft[i].id == id){
							//if its not a full stack
							if(craft[i].q+inventory[slot].q <= 9999){
								GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK3"),Menuu.soundLevel/10);
								foundStack = true;
								foundSlot = i;
								break;
							}
						}
					}
					if(foundStack){
						GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK3"),Menuu.soundLevel/10);
						craft[foundSlot].q+=inventory[slot].q;
						inventory[slot] = EmptyItem();
						RefreshSlot(slot);
						RefreshSlotCraft(foundSlot);
					}
					else{
						for(i=0;i<3;i++){
							if(craft[i].id==0){
								GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK3"),Menuu.soundLevel/10);
								craft[i] = inventory[slot];
								inventory[slot] = EmptyItem();
								RefreshSlot(slot);
								RefreshSlotCraft(i);
								break;
							}
						}
					}
				}
			}
			shiftclicking = false;
		}
		// `CraftCheck` runs even when the `shiftclicking` flag blocked the move.
		CraftCheck();
		yield return null;
	}
	/// <summary>
	/// Picks up the whole stack from an inventory slot into the hand.
	/// </summary>
	void SelectItem(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK1"),Menuu.soundLevel/10);
		holdingItem = inventory[slot];
		inventory[slot] = EmptyItem();
		RefreshSlot(slot);
		RefreshHoldingSlot();
		// Slots 42 to 44 are droid slots, mapped to index 0 to 2 of `activated` and `droid`. The
		// droid object gets "Deactivate" without requiring a receiver.
		if(holdingItem.id >= 1000 && holdingItem.id < 2000 && slot > 41 && slot < 45){
			droidCount-=1;
			activated[slot-42]=false;
			droid[slot-42].gameObject.SendMessage("Deactivate",SendMessageOptions.DontRequireReceiver);
			UpdateDroids();
		}
		// The slot has already been replaced by `EmptyItem()`, so slots 36 to 39 store the empty
		// item's id as the equipped id. This block covers every slot above 35, including droid
		// slots 42 to 44, and uses the same tier/base/aspect subtraction as `ShiftClick`.
		if(slot > 35){
			if(slot == 36){
				equippedIDs[0] = inventory[slot].id;
			}
			else if(slot == 37){
				equippedIDs[1] = inventory[slot].id;
			}
			else if(slot == 38){
				equippedIDs[2] = inventory[slot].id;
			}
			else if(slot == 39){
				equippedIDs[3] = inventory[slot].id;
			}
			int[] baseStats = GetGearBaseStats(holdingItem.id);
			int iLevel = GetItemLevel(holdingItem.exp);
			int b = 0;
			for(b=0;b<6;b++){
				if(baseStats[b]>0){
					GEARSTAT[b]-=holdingItem.tier*3+baseStats[b]*iLevel;
					txtPlayerStat[b].GetComponent<Animation>().Play();
				}
				for(int i=0;i<3;i++){
					if(holdingItem.aspect[i]-200==b+1){
						GEARSTAT[b]-=holdingItem.aspectLvl[i];
						txtPlayerStat[b].GetComponent<Animation>().Play();
					}
				}
			}
			RefreshStats();
			Network.RemoveRPCs(MenuScript.playerAppearance.GetComponent<NetworkView>().viewID);
			MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA",RPCMode.AllBuffered,equippedIDs,0,dead);
			// Unlike `ShiftClick`, this path also calls `RefreshMODS`.
			RefreshMODS();
			UpdateHP();
			UpdateEnergy();
			UpdateMana();
		}
	}
	/// <summary>
	/// Splits a stack with integer halving: the slot keeps the floor and the hand takes the rest.
	/// For example, 7 leaves 3 in the slot and puts 4 in the hand. A stack of 1 or less is left
	/// alone, though the click sound still plays.
	/// </summary>
	void SplitItemCraft(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK2"),Menuu.soundLevel/10);
		if(craft[slot].q > 1){
			int total = craft[slot].q;
			craft[slot].q/=2;
			int taken = total-craft[slot].q;
			print(taken+" minus "+craft[slot].q);
			// The new held item copies id, exp, tier, corrupted and the aspect data from the
			// source, with the taken quantity.
			holdingItem = new Item(craft[slot].id,taken,craft[slot].exp,craft[slot].tier,craft[slot].corrupted,craft[slot].aspect,craft[slot].aspectLvl);
			RefreshSlotCraft(slot);
			RefreshHoldingSlot();
			CraftCheck();
		}
	}
	void SplitItemStorage(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK2"),Menuu.soundLevel/10);
		// The on-page slot is turned into a flat storage index the same way as in
		// `SelectItemStorage`.
		int trueI = slot+(30*curStoragePage);
		if(storage[trueI].q > 1){
			int total = storage[trueI].q;
			storage[trueI].q/=2;
			int taken = total-storage[trueI].q;
			print(taken+" minus "+storage[trueI].q);
			holdingItem = new Item(storage[trueI].id,taken,storage[trueI].exp,storage[trueI].tier,storage[trueI].corrupted,storage[trueI].aspect,storage[trueI].aspectLvl);
			RefreshSlotStorage(slot);
			RefreshHoldingSlot();
		}
	}
	void SplitItem(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK2"),Menuu.soundLevel/10);
		if(inventory[slot].q > 1){
			int total = inventory[slot].q;
			inventory[slot].q/=2;
			int taken = total-inventory[slot].q;
			print(taken+" minus "+inventory[slot].q);
			holdingItem = new Item(inventory[slot].id,taken,inventory[slot].exp,inventory[slot].tier,inventory[slot].corrupted,inventory[slot].aspect,inventory[slot].aspectLvl);
			RefreshSlot(slot);
			RefreshHoldingSlot();
		}
	}
	/// <summary>
	/// Adds the held quantity to the craft slot and caps it at 9999, leaving any extra in the hand.
	/// For example, 9000 + 1500 leaves 9999 in the slot and 501 held. This method does not compare
	/// item ids.
	/// </summary>
	void CombineItemCraft(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK1"),Menuu.soundLevel/10);
		craft[slot].q+=holdingItem.q;
		holdingItem.q = 0;
		if(craft[slot].q > 9999){
			int newVal = (craft[slot].q - 9999);
			craft[slot].q = 9999;
			holdingItem.q = newVal;
			RefreshSlotCraft(slot);
			RefreshHoldingSlot();
			CraftCheck();
		}
		else{
			RefreshSlotCraft(slot);
			RefreshHoldingSlot();
			CraftCheck();
		}
	}
	void CombineItemStorage(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK1"),Menuu.soundLevel/10);
		int trueI = slot+(curStoragePage*30);
		// The held quantity is zeroed before the cap check, so with no overflow the hand is left
		// with q 0.
		storage[trueI].q+=holdingItem.q;
		holdingItem.q = 0;
		if(storage[trueI].q > 9999){
			int newVal = (storage[trueI].q - 9999);
			storage[trueI].q = 9999;
			holdingItem.q = newVal;
			RefreshSlotStorage(slot);
			RefreshHoldingSlot();
		}
		else{
			RefreshSlotStorage(slot);
			RefreshHoldingSlot();
		}
	}
	/// <summary>
	/// Redraws the three aspect rows of the item in mod slot 0. Yellow text with the mod's icon
	/// means a filled aspect. "Place Mod" in white means an empty aspect on an item, and a grey "-"
	/// means no item at all.
	/// </summary>
	void RefreshGearMods(){
		int modItemId = modSlot[0].id;
			for(int i=0;i<3;i++){
				if(modItemId>0){
					if(modSlot[0].aspect[i]>0 && modSlot[0].aspectLvl[i]>0){
						// The icon material is loaded by id from "i/i" + aspect id, and "i/i0" is
						// the blank icon.
						modObj[i].GetComponent<Renderer>().material = (Material) Resources.Load("i/i"+modSlot[0].aspect[i]);
						txtMods[i].text = GetItemName(modSlot[0].aspect[i])+" "+modSlot[0].aspectLvl[i];
						txtMods[i].color = Color.yellow;
					}
					//else just leave blank
					else{
						modObj[i].GetComponent<Renderer>().material = (Material) Resources.Load("i/i0");
						txtMods[i].text = "Place Mod";
						txtMods[i].color = Color.white;
					}
				}
				else{
					modObj[i].GetComponent<Renderer>().material = (Material) Resources.Load("i/i0");
					txtMods[i].text = "-";
					txtMods[i].color = Color.gray;
				}
				// Text rows 3 to 5 mirror rows 0 to 2.
				txtMods[i+3].text = txtMods[i].text;
			}
	}
	/// <summary>
	/// Rebuilds `CHIPSTAT` from scratch each call, so chips that were removed stop counting. Chip
	/// ids 2 to 7 add 3, 52 to 57 add 7 and 102 to 107 add 15, each to stat (id mod 50) - 2. For
	/// example, chip 54 gives stat 2 (res) +7. Any other id adds nothing.
	/// </summary>
	void RefreshChipStats(){
		//this will update all combat chips stat mods before attempting to read any healthbits
		for(int j=0;j<6;j++){
			CHIPSTAT[j] = 0;
		}
		for(int i=0;i<6;i++){
			//hp
			if(combatChips[i]==2){
				CHIPSTAT[0]+=3;
			}
			else if(combatChips[i]==52){
				CHIPSTAT[0]+=7;
			}
			else if(combatChips[i]==102){
				CHIPSTAT[0]+=15;
			}
			
			//def
			else if(combatChips[i]==3){
				CHIPSTAT[1]+=3;
			}
			else if(combatChips[i]==53){
				CHIPSTAT[1]+=7;
			}
			else if(combatChips[i]==103){
				CHIPSTAT[1]+=15;
			}
			
			//res
			else if(combatChips[i]==4){
				CHIPSTAT[2]+=3;
			}
			else if(combatChips[i]==54){
				CHIPSTAT[2]+=7;
			}
			else if(combatChips[i]==104){
				CHIPSTAT[2]+=15;
			}
			
			//TEC
			else if(combatChips[i]==5){
				CHIPSTAT[3]+=3;
			}
			else if(combatChips[i]==55){
				CHIPSTAT[3]+=7;
			}
			else if(combatChips[i]==105){
				CHIPSTAT[3]+=15;
			}
			
			//MP
			else if(combatChips[i]==6){
				CHIPSTAT[4]+=3;
			}
			else if(combatChips[i]==56){
				CHIPSTAT[4]+=7;
			}
			else if(combatChips[i]==106){
				CHIPSTAT[4]+=15;
			}
			
			//DIS
			else if(combatChips[i]==7){
				CHIPSTAT[5]+=3;
			}
			else if(combatChips[i]==57){
				CHIPSTAT[5]+=7;
			}
			else if(combatChips[i]==107){
				CHIPSTAT[5]+=15;
			}
		}
	}
	/// <summary>
	/// Sums base, gear, race and chip values for one stat, and recomputes the chips first. Only
	/// stat 0 (hp) halves its gear value, using integer division: base 10, gear 15 (counted as 7),
	/// race 2 and chips 3 give 22.
	/// </summary>
	public int GetFinalStat(int a){
		RefreshChipStats();
		int gear = GEARSTAT[a];
		if(a==0){
			gear = gear/2;
		}
		return playerBaseStat[a]+gear+Menuu.raceStat[a]+CHIPSTAT[a];
	}
	/// <summary>
	/// Merges the held stack into an inventory slot with the same 9999 cap and overflow as the
	/// craft and storage versions.
	/// </summary>
	void CombineItem(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK1"),Menuu.soundLevel/10);
		inventory[slot].q+=holdingItem.q;
		// `EmblemForging` runs after the slot has gained the held amount but before
		// `holdingItem.q` is zeroed.
		if(emblemAgain){
			EmblemForging();
		}
		holdingItem.q = 0;
		if(inventory[slot].q > 9999){
			int overflow = (inventory[slot].q - 9999);
			inventory[slot].q = 9999;
			holdingItem.q = overflow;
			RefreshSlot(slot);
			RefreshHoldingSlot();
		}
		else{
			RefreshSlot(slot);
			RefreshHoldingSlot();
		}
	}
	void SwapItemCraft(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK1"),Menuu.soundLevel/10);
		// A plain exchange of held item and craft slot. `CraftCheck` follows because the slot's
		// contents changed.
		Item held = holdingItem;
		holdingItem = craft[slot];
		craft[slot] = held;
		RefreshSlotCraft(slot);
		RefreshHoldingSlot();
		CraftCheck();
	}
	/// <summary>
	/// Only the id is exchanged. The held item keeps its other fields, and combat chips are stored
	/// as bare ids.
	/// </summary>
	void SwapCombatChip(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK1"),Menuu.soundLevel/10);
		int heldChip = holdingItem.id;
		holdingItem.id = combatChips[slot];
		combatChips[slot] = heldChip;
		RefreshCombatChipMenu();
		RefreshHoldingSlot();
		// HP and mana are refreshed because chip stats feed them through `GetFinalStat`.
		UpdateHP();
		UpdateMana();
	}
	void SwapItemMod(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK1"),Menuu.soundLevel/10);
		Item held = holdingItem;
		holdingItem = modSlot[slot];
		modSlot[slot] = held;
		// Gear mods are redrawn because mod slot 0 may now hold a different item.
		RefreshGearMods();
		RefreshSlotMod(slot);
		RefreshHoldingSlot();
	}
	void SwapItemStorage(int slot){
		GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/CLICK1"),Menuu.soundLevel/10);
		// The slot is turned into a flat storage index before the swap, as in the other storage
		// actions.
		int trueI = slot+(curStoragePage*30);
		Item held = holdingItem;
		holdingItem = storage[trueI];
		storage[trueI] = held;
		RefreshSlotStorage(slot);
		RefreshHoldingSlot();
	}
}
