/*
 * Fills one shared hover panel for whatever the cursor is over: inventory, storage, quest, gather,
 * craft and mod slots, droids, stats, planets and the difficulty option. It also holds experience
 * and levelling, tier rolls, the combat chip menu and some objective handlers. Every Hover method
 * writes into the same fields (hoverItem, itemName, itemLevel, itemAspect, itemStat, itemDesc,
 * txtHoverStat, aspectObj), so each one has to blank or hide the parts it does not use. Experience
 * enters through AddExp or the AddExpN RPC. GetPlayerLevel is compared with playerLevel, and
 * LevelUp runs once for each level gained.
 */
using UnityEngine;
using System.Collections;

public partial class GameScript : MonoBehaviour {
	/// <summary>
	/// Tooltip for a quest reward slot. Ids below 300 or from 1000 up use the plain description
	/// layout; the ids in between are treated as gear.
	/// </summary>
	private void HoverItemQuest(int slot){
		Item itm = inventoryQuest[slot];
		int id = inventoryQuest[slot].id;
		txtHoverStat[0].text = string.Empty;
		txtHoverStat[1].text = txtHoverStat[0].text;
		txtHoverStatInfo.text = string.Empty;
		if(Camera.main.ScreenToWorldPoint(Input.mousePosition).y < MenuScript.player.transform.position.y - 4.5f){
			hoverItem.transform.localPosition = new Vector3(5f,0,-4.55f);
		}else{
			hoverItem.transform.localPosition = new Vector3(5f,-4f,-4.55f);
		}
		hoverDroid.SetActive(false);
		// Id 0 is an empty slot, so the panel is hidden instead of filled.
		if(id != 0){
			itemName.text = GetItemName(id);
			// The plain layout turns off the level bar, the stat block and all three aspect rows,
			// so nothing from a previous gear hover remains.
			if(id < 300 || id >= 1000){
				itemexpbar.SetActive(false);
				itemName.color = Color.white;
				hoverItem.GetComponent<Renderer>().material = hoverItemMat1;
				itemLevel.text = string.Empty;
				itemAspect[0].text = string.Empty;
				itemAspect[1].text = string.Empty;
				itemAspect[2].text = string.Empty;
				txtStats.SetActive(false);
				aspectObj[0].SetActive(false);
				aspectObj[1].SetActive(false);
				aspectObj[2].SetActive(false);
				itemDesc.text = GetItemDesc(id);
			}else{
				itemexpbar.SetActive(true);
				// Tier picks the name colour: 0 white, 1 cyan, 2 magenta, 3 yellow. Any other tier
				// leaves the colour from the last hover.
				if(itm.tier == 0){
					itemName.color = Color.white;
				}else if(itm.tier == 1){
					itemName.color = Color.cyan;
				}else if(itm.tier == 2){
					itemName.color = Color.magenta;
				}else if(itm.tier == 3){
					itemName.color = Color.yellow;
				}
				hoverItem.GetComponent<Renderer>().material = hoverItemMat2;
				itemDesc.text = string.Empty;
				// GetItemLevel2 returns the level in element 0 (truncated to int here) and the exp
				// bar's x scale in element 1.
				float[] xpStat = GetItemLevel2(inventoryQuest[slot].exp);
				int curLevel = (int)xpStat[0];
				itemexpbar.transform.localScale = new Vector3(xpStat[1],.015f,1);
				// At level 10 or more the level text is replaced by the max label.
				if(curLevel < 10){
					itemLevel.text = "等级" + curLevel;
				}else{
					itemLevel.text = "最大";
				}
				for(int i = 0; i < 3; i++){
					// An aspect level of 0 marks an empty aspect socket. A filled socket shows the
					// aspect name, looked up from its code minus 200, followed by its level.
					if(inventoryQuest[slot].aspectLvl[i] > 0){
						itemAspect[i].text = GetGearAspect(inventoryQuest[slot].aspect[i] - 200) + " " + inventoryQuest[slot].aspectLvl[i];
					}else{
						itemAspect[i].text = "(空)";
					}
					aspectObj[i].SetActive(true);
				}
				// Each shown stat is base × level + 3 × tier, and only stats with a positive base
				// are shown. For example, base 2 at level 4 and tier 1 gives 2·4+3 = 11, shown as
				// "+11". Aspect levels are not added in this method.
				int[] sts = GetGearBaseStats(id);
				for(int i = 0; i < 6; i++){
					int s = 0;
					if(sts[i] > 0){
						s = sts[i] * curLevel + itm.tier * 3;
					}
					if(s > 0){
						itemStat[i].text = "+" + s;
					}else{
						itemStat[i].text = string.Empty;
					}
				}
				txtStats.SetActive(true);
			}
			hoverItem.SetActive(true);
		}else{
			hoverItem.SetActive(false);
		}
	}
	/// <summary>
	/// Tooltip for a storage slot on the current page.
	/// </summary>
	private void HoverItemStorage(int slot){
		// Storage is paged 30 slots at a time, so slot 5 on page 2 reads storage[65].
		int storageSlot = slot + curStoragePage * 30;
		Item itm = storage[storageSlot];
		int id = storage[storageSlot].id;
		txtHoverStat[0].text = string.Empty;
		txtHoverStat[1].text = txtHoverStat[0].text;
		txtHoverStatInfo.text = string.Empty;
		if(Camera.main.ScreenToWorldPoint(Input.mousePosition).y < MenuScript.player.transform.position.y - 4.5f){
			hoverItem.transform.localPosition = new Vector3(5f,0,-4.55f);
		}else{
			hoverItem.transform.localPosition = new Vector3(5f,-4f,-4.55f);
		}
		hoverDroid.SetActive(false);
		if(id != 0){
			itemName.text = GetItemName(id);
			// From here on, storage uses 1200 as the upper bound, so ids 1000–1199 get their own
			// branch below.
			if(id < 300 || id >= 1200){
				itemexpbar.SetActive(false);
				itemName.color = Color.white;
				hoverItem.GetComponent<Renderer>().material = hoverItemMat1;
				itemLevel.text = string.Empty;
				itemAspect[0].text = string.Empty;
				itemAspect[1].text = string.Empty;
				itemAspect[2].text = string.Empty;
				txtStats.SetActive(false);
				aspectObj[0].SetActive(false);
				aspectObj[1].SetActive(false);
				aspectObj[2].SetActive(false);
				itemDesc.text = GetItemDesc(id);
			}else if(id >= 1000 && id < 1200){
				itemexpbar.SetActive(true);
				itemName.color = Color.white;
				hoverItem.GetComponent<Renderer>().material = hoverItemMat1;
				float[] xpStat = GetItemLevel2(storage[storageSlot].exp);
				int curLevel = (int)xpStat[0];
				itemexpbar.transform.localScale = new Vector3(xpStat[1],.015f,1);
				if(curLevel < 10){
					itemLevel.text = "等级" + curLevel;
				}else{
					itemLevel.text = "最大";
				}
				itemAspect[0].text = string.Empty;
				itemAspect[1].text = string.Empty;
				itemAspect[2].text = string.Empty;
				txtStats.SetActive(false);
				aspectObj[0].SetActive(false);
				aspectObj[1].SetActive(false);
				aspectObj[2].SetActive(false);
				itemDesc.text = GetItemDesc(id);
			}else{
				itemexpbar.SetActive(true);
				if(itm.tier == 0){
					itemName.color = Color.white;
				}else if(itm.tier == 1){
					itemName.color = Color.cyan;
				}else if(itm.tier == 2){
					itemName.color = Color.magenta;
				}else if(itm.tier == 3){
					itemName.color = Color.yellow;
				}
				hoverItem.GetComponent<Renderer>().material = hoverItemMat2;
				itemDesc.text = string.Empty;
				float[] xpStat = GetItemLevel2(storage[storageSlot].exp);
				int curLevel = (int)xpStat[0];
				itemexpbar.transform.localScale = new Vector3(xpStat[1],.015f,1);
				if(curLevel < 10){
					itemLevel.text = "等级" + curLevel;
				}else{
					itemLevel.text = "最大";
				}
				for(int i = 0; i < 3; i++){
					if(storage[storageSlot].aspectLvl[i] > 0){
						itemAspect[i].text = GetGearAspect(storage[storageSlot].aspect[i] - 200) + " " + storage[storageSlot].aspectLvl[i];
					}else{
						itemAspect[i].text = "(空)";
					}
					aspectObj[i].SetActive(true);
				}
				int[] sts = GetGearBaseStats(id);
				for(int i = 0; i < 6; i++){
					int s = 0;
					int aspectBonus = 0;
					// An aspect code of 200+k adds its level to stat index k-1. For example,
					// aspects {203,203,0} with levels {2,1,0} give stat 2 a bonus of 3.
					for(int q = 0; q < 3; q++){
						if(storage[storageSlot].aspect[q] - 200 == i + 1){
							aspectBonus += storage[storageSlot].aspectLvl[q];
						}
					}
					if(sts[i] > 0){
						s = sts[i] * curLevel + itm.tier * 3;
					}
					// The aspect bonus is added even when the gear has no base value for that
					// stat, so a stat the base item lacks can still show as "+N".
					s += aspectBonus;
					if(s > 0){
						itemStat[i].text = "+" + s;
					}else{
						itemStat[i].text = string.Empty;
					}
				}
				txtStats.SetActive(true);
			}
			hoverItem.SetActive(true);
		}else{
			hoverItem.SetActive(false);
		}
	}
	/// <summary>
	/// Craft and mod slots share HoverItemOf, which takes the Item directly instead of an index.
	/// </summary>
	private void HoverItemCraft(int slot){
		HoverItemOf(craft[slot]);
	}
	private void HoverItemMod(int slot){
		HoverItemOf(modSlot[slot]);
	}
	/// <summary>
	/// Same three-way id split and stat formula as the storage tooltip, but it reads every value
	/// from the passed item.
	/// </summary>
	private void HoverItemOf(Item itm){
		int id = itm.id;
		txtHoverStat[0].text = string.Empty;
		txtHoverStat[1].text = txtHoverStat[0].text;
		txtHoverStatInfo.text = string.Empty;
		if(Camera.main.ScreenToWorldPoint(Input.mousePosition).y < MenuScript.player.transform.position.y - 4.5f){
			hoverItem.transform.localPosition = new Vector3(5f,0,-4.55f);
		}else{
			hoverItem.transform.localPosition = new Vector3(5f,-4f,-4.55f);
		}
		hoverDroid.SetActive(false);
		if(id != 0){
			itemName.text = GetItemName(id);
			if(id < 300 || id >= 1200){
				itemexpbar.SetActive(false);
				itemName.color = Color.white;
				hoverItem.GetComponent<Renderer>().material = hoverItemMat1;
				itemLevel.text = string.Empty;
				itemAspect[0].text = string.Empty;
				itemAspect[1].text = string.Empty;
				itemAspect[2].text = string.Empty;
				txtStats.SetActive(false);
				aspectObj[0].SetActive(false);
				aspectObj[1].SetActive(false);
				aspectObj[2].SetActive(false);
				itemDesc.text = GetItemDesc(id);
			}else if(id >= 1000 && id < 1200){
				itemexpbar.SetActive(true);
				itemName.color = Color.white;
				hoverItem.GetComponent<Renderer>().material = hoverItemMat1;
				float[] xpStat = GetItemLevel2(itm.exp);
				int curLevel = (int)xpStat[0];
				itemexpbar.transform.localScale = new Vector3(xpStat[1],.015f,1);
				if(curLevel < 10){
					itemLevel.text = "等级" + curLevel;
				}else{
					itemLevel.text = "最大";
				}
				itemAspect[0].text = string.Empty;
				itemAspect[1].text = string.Empty;
				itemAspect[2].text = string.Empty;
				txtStats.SetActive(false);
				aspectObj[0].SetActive(false);
				aspectObj[1].SetActive(false);
				aspectObj[2].SetActive(false);
				itemDesc.text = GetItemDesc(id);
			}else{
				itemexpbar.SetActive(true);
				if(itm.tier == 0){
					itemName.color = Color.white;
				}else if(itm.tier == 1){
					itemName.color = Color.cyan;
				}else if(itm.tier == 2){
					itemName.color = Color.magenta;
				}else if(itm.tier == 3){
					itemName.color = Color.yellow;
				}
				hoverItem.GetComponent<Renderer>().material = hoverItemMat2;
				itemDesc.text = string.Empty;
				float[] xpStat = GetItemLevel2(itm.exp);
				int curLevel = (int)xpStat[0];
				itemexpbar.transform.localScale = new Vector3(xpStat[1],.015f,1);
				if(curLevel < 10){
					itemLevel.text = "等级" + curLevel;
				}else{
					itemLevel.text = "最大";
				}
				for(int i = 0; i < 3; i++){
					if(itm.aspectLvl[i] > 0){
						itemAspect[i].text = GetGearAspect(itm.aspect[i] - 200) + " " + itm.aspectLvl[i];
					}else{
						itemAspect[i].text = "(空)";
					}
					aspectObj[i].SetActive(true);
				}
				int[] sts = GetGearBaseStats(id);
				for(int i = 0; i < 6; i++){
					int s = 0;
					int aspectBonus = 0;
					for(int q = 0; q < 3; q++){
						if(itm.aspect[q] - 200 == i + 1){
							aspectBonus += itm.aspectLvl[q];
						}
					}
					if(sts[i] > 0){
						s = sts[i] * curLevel + itm.tier * 3;
					}
					s += aspectBonus;
					if(s > 0){
						itemStat[i].text = "+" + s;
					}else{
						itemStat[i].text = string.Empty;
					}
				}
				txtStats.SetActive(true);
			}
			hoverItem.SetActive(true);
		}else{
			hoverItem.SetActive(false);
		}
	}
	/// <summary>
	/// Reloads only the first six chip materials, the ones on the combat bar. Each material is
	/// loaded from Resources as "cc/cc" plus the chip's id.
	/// </summary>
	private void RefreshCombatBar(){
		for(int i = 0; i < 6; i++){
			combatChipObj[i].GetComponent<Renderer>().material = (Material)Resources.Load("cc/cc" + combatChips[i]);
		}
	}
	private void RefreshCombatChipMenu(){
		StartCoroutine(RefreshCombatChipMenu2());
	}
	/// <summary>
	/// Sets the menu title from the character name and reloads all 38 chip materials, then yields
	/// one frame.
	/// </summary>
	private IEnumerator RefreshCombatChipMenu2(){
		txtChipTitle[0].text = Menuu.curName + "的战斗芯片";
		txtChipTitle[1].text = txtChipTitle[0].text;
		for(int i = 0; i < 38; i++){
			combatChipObj[i].GetComponent<Renderer>().material = (Material)Resources.Load("cc/cc" + combatChips[i]);
		}
		yield return null;
	}
	/// <summary>
	/// Any item held on the cursor is dropped before the chip menu opens. The main inventory panel
	/// is hidden while the chip menu and skill bar are shown.
	/// </summary>
	public void CombatChipMenu(){
		if(holdingItem.id != 0){
			DropItem();
		}
		RefreshCombatChipMenu();
		menuCombat.SetActive(true);
		skillBar.SetActive(true);
		inventoryOpen = true;
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"), Menuu.soundLevel/10f);
		inventoryMain.SetActive(false);
	}
	/// <summary>
	/// Upgrade price for droid levels 1 to 5. Any other level returns 0.
	/// </summary>
	private int GetDroidCost(int lvl){
		int cost = 0;
		switch(lvl){
			case 1: cost = 100; break;
			case 2: cost = 500; break;
			case 3: cost = 1000; break;
			case 4: cost = 5000; break;
			case 5: cost = 9999; break;
			default: cost = 0; break;
		}
		return cost;
	}
	/// <summary>
	/// Droid tooltip. It always sits at local y -4 and clears every item field, showing only the
	/// upgrade line and the cost.
	/// </summary>
	private void HoverDroid(int slot){
		hoverItem.transform.localPosition = new Vector3(5f,-4f,-4.55f);
		hoverItem.GetComponent<Renderer>().material = hoverDroidMaterial;
		// Below level 5 the panel shows the next level and its price; for example, a level 2 droid
		// shows level 3 and a cost of 1000. At 5 it shows the max text and no cost.
		if(shipDroid[slot] < 5){
			txtHoverStat[0].text = "升级" + (shipDroid[slot] + 1);
			txtCost.text = string.Empty + GetDroidCost(shipDroid[slot] + 1);
		}else{
			txtHoverStat[0].text = "满级";
			txtCost.text = string.Empty;
		}
		txtHoverStat[1].text = txtHoverStat[0].text;
		hoverDroid.SetActive(true);
		txtHoverStatInfo.text = string.Empty;
		itemName.text = string.Empty;
		itemLevel.text = string.Empty;
		itemAspect[0].text = string.Empty;
		itemAspect[1].text = string.Empty;
		itemAspect[2].text = string.Empty;
		txtStats.SetActive(false);
		aspectObj[0].SetActive(false);
		aspectObj[1].SetActive(false);
		aspectObj[2].SetActive(false);
		itemDesc.text = string.Empty;
		hoverItem.SetActive(true);
	}
	/// <summary>
	/// Chip tooltip. Name and description are copied into both TextMeshes of each pair.
	/// </summary>
	private void HoverCombatChip(int slot){
		txtChipName[0].text = GetChipName(combatChips[slot]);
		txtChipName[1].text = txtChipName[0].text;
		txtChipDesc[0].text = GetChipDesc(combatChips[slot]);
		txtChipDesc[1].text = txtChipDesc[0].text;
		int cost = GetChipCost(combatChips[slot]);
		// A cost of -1 marks a passive chip, but only when the chip has a non-empty name. A
		// positive cost is shown as mana, and anything else leaves the cost blank.
		if(cost == -1 && txtChipName[0].text != string.Empty){
			// The hover sound plays only when the slot index differs from lastHoveredSlot.
			// HoverStat and HoverPlanet share that field, so moving between equal indices of
			// different kinds plays no sound.
			if(slot != lastHoveredSlot){
				lastHoveredSlot = slot;
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/hover"), Menuu.soundLevel/10f);
			}
			txtChipCost[0].text = "被动";
		}else if(cost > 0){
			if(slot != lastHoveredSlot){
				lastHoveredSlot = slot;
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/hover"), Menuu.soundLevel/10f);
			}
			txtChipCost[0].text = cost + "法力";
		}else{
			txtChipCost[0].text = string.Empty;
		}
		txtChipCost[1].text = txtChipCost[0].text;
	}
	/// <summary>
	/// Stat tooltip. It uses the stat material and the GetStatInfo texts, and clears every item
	/// field.
	/// </summary>
	private void HoverStat(int slot){
		if(slot != lastHoveredSlot){
			lastHoveredSlot = slot;
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/hover"), Menuu.soundLevel/10f);
		}
		itemexpbar.SetActive(false);
		hoverItem.transform.localPosition = new Vector3(5f,-4f,-4.55f);
		hoverItem.GetComponent<Renderer>().material = hoverStat2Material;
		txtHoverStat[0].text = string.Empty + GetStatInfo(slot);
		txtHoverStat[1].text = txtHoverStat[0].text;
		txtHoverStatInfo.text = string.Empty + GetStatInfo2(slot);
		hoverDroid.SetActive(false);
		itemName.text = string.Empty;
		itemLevel.text = string.Empty;
		itemAspect[0].text = string.Empty;
		itemAspect[1].text = string.Empty;
		itemAspect[2].text = string.Empty;
		txtStats.SetActive(false);
		aspectObj[0].SetActive(false);
		aspectObj[1].SetActive(false);
		aspectObj[2].SetActive(false);
		itemDesc.text = string.Empty;
		hoverItem.SetActive(true);
	}
	/// <summary>
	/// Planet tooltip. It shows the planet name, the enemy level and how many portal uses remain.
	/// </summary>
	private void HoverPlanet(int slot){
		if(slot != lastHoveredSlot){
			lastHoveredSlot = slot;
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/hover"), Menuu.soundLevel/10f);
		}
		hoverDroid.SetActive(false);
		txtHoverStat[0].text = string.Empty;
		txtHoverStat[1].text = txtHoverStat[0].text;
		txtHoverStatInfo.text = string.Empty;
		hoverItem.transform.localPosition = new Vector3(5f,0,-4.55f);
		itemName.text = GetPlanetName(slot);
		itemexpbar.SetActive(false);
		itemName.color = Color.white;
		hoverItem.GetComponent<Renderer>().material = hoverItemMat3;
		itemLevel.text = "敌人等级" + GetPlanetHostile(slot);
		itemAspect[0].text = string.Empty;
		itemAspect[1].text = string.Empty;
		itemAspect[2].text = string.Empty;
		txtStats.SetActive(false);
		aspectObj[0].SetActive(false);
		aspectObj[1].SetActive(false);
		aspectObj[2].SetActive(false);
		// A portalUses value of -1 means unlimited uses.
		if(portalUses[slot] == -1){
			itemDesc.text = "传送门使用：无限";
		}else{
			itemDesc.text = "传送门使用：" + portalUses[slot];
		}
		hoverItem.SetActive(true);
	}
	/// <summary>
	/// Gather result tooltip. Like the quest tooltip it uses 1000 as the upper cutoff, but it does
	/// add aspect bonuses to stats.
	/// </summary>
	private void HoverItemGather(int slot){
		Item itm = gatherStorage[slot];
		int id = gatherStorage[slot].id;
		hoverDroid.SetActive(false);
		txtHoverStat[0].text = string.Empty;
		txtHoverStat[1].text = txtHoverStat[0].text;
		txtHoverStatInfo.text = string.Empty;
		if(Camera.main.ScreenToWorldPoint(Input.mousePosition).y < MenuScript.player.transform.position.y - 4.5f){
			hoverItem.transform.localPosition = new Vector3(5f,0,-4.55f);
		}else{
			hoverItem.transform.localPosition = new Vector3(5f,-4f,-4.55f);
		}
		if(id != 0){
			itemName.text = GetItemName(id);
			if(id < 300 || id >= 1000){
				itemexpbar.SetActive(false);
				itemName.color = Color.white;
				hoverItem.GetComponent<Renderer>().material = hoverItemMat1;
				itemLevel.text = string.Empty;
				itemAspect[0].text = string.Empty;
				itemAspect[1].text = string.Empty;
				itemAspect[2].text = string.Empty;
				txtStats.SetActive(false);
				aspectObj[0].SetActive(false);
				aspectObj[1].SetActive(false);
				aspectObj[2].SetActive(false);
				itemDesc.text = GetItemDesc(id);
			}else{
				itemexpbar.SetActive(true);
				if(itm.tier == 0){
					itemName.color = Color.white;
				}else if(itm.tier == 1){
					itemName.color = Color.cyan;
				}else if(itm.tier == 2){
					itemName.color = Color.magenta;
				}else if(itm.tier == 3){
					itemName.color = Color.yellow;
				}
				hoverItem.GetComponent<Renderer>().material = hoverItemMat2;
				itemDesc.text = string.Empty;
				float[] xpStat = GetItemLevel2(gatherStorage[slot].exp);
				int curLevel = (int)xpStat[0];
				itemexpbar.transform.localScale = new Vector3(xpStat[1],.015f,1);
				if(curLevel < 10){
					itemLevel.text = "等级" + curLevel;
				}else{
					itemLevel.text = "最大";
				}
				for(int i = 0; i < 3; i++){
					if(gatherStorage[slot].aspectLvl[i] > 0){
						itemAspect[i].text = GetGearAspect(gatherStorage[slot].aspect[i] - 200) + " " + gatherStorage[slot].aspectLvl[i];
					}else{
						itemAspect[i].text = "(空)";
					}
					aspectObj[i].SetActive(true);
				}
				int[] sts = GetGearBaseStats(id);
				for(int i = 0; i < 6; i++){
					int s = 0;
					int aspectBonus = 0;
					for(int q = 0; q < 3; q++){
						if(gatherStorage[slot].aspect[q] - 200 == i + 1){
							aspectBonus += gatherStorage[slot].aspectLvl[q];
						}
					}
					if(sts[i] > 0){
						s = sts[i] * curLevel + itm.tier * 3;
					}
					s += aspectBonus;
					if(s > 0){
						itemStat[i].text = "+" + s;
					}else{
						itemStat[i].text = string.Empty;
					}
				}
				txtStats.SetActive(true);
			}
			hoverItem.SetActive(true);
		}else{
			hoverItem.SetActive(false);
		}
	}
	/// <summary>
	/// Walks the same level thresholds as GetPlayerLevel and returns progress toward the next
	/// threshold, scaled so a full level gives 1.75. As a side effect it stores the surrounding
	/// thresholds in the levelCap and pastCap fields.
	/// </summary>
	private float GetPercentNextLevel(int exp){
		int lvl = 1;
		levelCap = 10;
		float val = 1.2f;
		pastCap = 0;
		int bonus = 0;
		// Thresholds run 10, 36, 71, ..., each 20 plus a growing bonus above the last. For exp 20
		// the range is 10 to 36, giving (10/26)·1.75 ≈ 0.67.
		while(exp >= levelCap){
			lvl++;
			pastCap = levelCap;
			bonus += lvl * 3;
			levelCap = pastCap + 20 + bonus;
		}
		return (float)(exp - pastCap) / (levelCap - pastCap) * 1.75f;
	}
	/// <summary>
	/// Derives the level from playerExp by stepping through the thresholds. For example, exp 36
	/// passes 10 and 36 and stops below 71, giving level 3.
	/// </summary>
	private int GetPlayerLevel(){
		int level = 1;
		int baseXP = 10;
		int previousBaseXP = 0;
		int bonusXP = 0;
		while(playerExp >= baseXP){
			level++;
			previousBaseXP = baseXP;
			bonusXP += level * 3;
			baseXP = previousBaseXP + 20 + bonusXP;
		}
		return level;
	}
	/// <summary>
	/// GetPercentNextLevel must run before the text is built, because the text reads the levelCap
	/// value that call leaves behind.
	/// </summary>
	private IEnumerator RefreshExpBar(){
		float perc = GetPercentNextLevel(playerExp);
		barExp.transform.localScale = new Vector3(perc, barExp.transform.localScale.y, barExp.transform.localScale.z);
		txtEXP[0].text = string.Empty + playerExp + "/" + levelCap;
		txtEXP[1].text = txtEXP[0].text;
		yield return null;
	}
	/// <summary>
	/// Fixed tooltip for the difficulty option. The description text is hard-coded and all item
	/// fields are cleared.
	/// </summary>
	private void HoverDifficulty(){
		hoverDroid.SetActive(false);
		txtHoverStat[0].text = string.Empty;
		txtHoverStat[1].text = txtHoverStat[0].text;
		txtHoverStatInfo.text = string.Empty;
		hoverItem.transform.localPosition = new Vector3(5f,0,-4.55f);
		itemName.text = string.Empty;
		itemexpbar.SetActive(false);
		itemName.color = Color.white;
		hoverItem.GetComponent<Renderer>().material = hoverItemMat3;
		itemLevel.text = string.Empty;
		itemAspect[0].text = string.Empty;
		itemAspect[1].text = string.Empty;
		itemAspect[2].text = string.Empty;
		txtStats.SetActive(false);
		aspectObj[0].SetActive(false);
		aspectObj[1].SetActive(false);
		aspectObj[2].SetActive(false);
		itemDesc.text = "打败更强的敌人\n获得更多的\n经验，金钱，和稀有\n稀有道具。";
		hoverItem.SetActive(true);
	}
	/// <summary>
	/// Tooltip for a main inventory slot. It has the same three-way id split as storage.
	/// </summary>
	private void HoverItem(int slot){
		hoverDroid.SetActive(false);
		Item itm = inventory[slot];
		int id = inventory[slot].id;
		txtHoverStat[0].text = string.Empty;
		txtHoverStat[1].text = txtHoverStat[0].text;
		txtHoverStatInfo.text = string.Empty;
		if(Camera.main.ScreenToWorldPoint(Input.mousePosition).y < MenuScript.player.transform.position.y - 4.5f){
			hoverItem.transform.localPosition = new Vector3(5f,0,-4.55f);
		}else{
			hoverItem.transform.localPosition = new Vector3(5f,-4f,-4.55f);
		}
		if(id != 0){
			itemName.text = GetItemName(id);
			if(id < 300 || id >= 1200){
				itemexpbar.SetActive(false);
				itemName.color = Color.white;
				hoverItem.GetComponent<Renderer>().material = hoverItemMat1;
				itemLevel.text = string.Empty;
				itemAspect[0].text = string.Empty;
				itemAspect[1].text = string.Empty;
				itemAspect[2].text = string.Empty;
				txtStats.SetActive(false);
				aspectObj[0].SetActive(false);
				aspectObj[1].SetActive(false);
				aspectObj[2].SetActive(false);
				itemDesc.text = GetItemDesc(id);
			}else if(id >= 1000 && id < 1200){
				itemexpbar.SetActive(true);
				itemName.color = Color.white;
				hoverItem.GetComponent<Renderer>().material = hoverItemMat1;
				float[] xpStat = GetItemLevel2(inventory[slot].exp);
				int curLevel = (int)xpStat[0];
				itemexpbar.transform.localScale = new Vector3(xpStat[1],.015f,1);
				if(curLevel < 10){
					itemLevel.text = "等级" + curLevel;
				}else{
					itemLevel.text = "最大";
				}
				itemAspect[0].text = string.Empty;
				itemAspect[1].text = string.Empty;
				itemAspect[2].text = string.Empty;
				txtStats.SetActive(false);
				aspectObj[0].SetActive(false);
				aspectObj[1].SetActive(false);
				aspectObj[2].SetActive(false);
				itemDesc.text = GetItemDesc(id);
			}else{
				itemexpbar.SetActive(true);
				if(itm.tier == 0){
					itemName.color = Color.white;
				}else if(itm.tier == 1){
					itemName.color = Color.cyan;
				}else if(itm.tier == 2){
					itemName.color = Color.magenta;
				}else if(itm.tier == 3){
					itemName.color = Color.yellow;
				}
				hoverItem.GetComponent<Renderer>().material = hoverItemMat2;
				itemDesc.text = string.Empty;
				float[] xpStat = GetItemLevel2(inventory[slot].exp);
				int curLevel = (int)xpStat[0];
				itemexpbar.transform.localScale = new Vector3(xpStat[1],.015f,1);
				if(curLevel < 10){
					itemLevel.text = "等级" + curLevel;
				}else{
					itemLevel.text = "最大";
				}
				for(int i = 0; i < 3; i++){
					if(inventory[slot].aspectLvl[i] > 0){
						itemAspect[i].text = GetGearAspect(inventory[slot].aspect[i] - 200) + " " + inventory[slot].aspectLvl[i];
					}else{
						itemAspect[i].text = "(空)";
					}
					aspectObj[i].SetActive(true);
				}
				int[] sts = GetGearBaseStats(id);
				for(int i = 0; i < 6; i++){
					int s = 0;
					int aspectBonus = 0;
					for(int q = 0; q < 3; q++){
						if(inventory[slot].aspect[q] - 200 == i + 1){
							aspectBonus += inventory[slot].aspectLvl[q];
						}
					}
					// Here the aspect bonus is added in both branches, so a stat with no base
					// value still gets its aspect levels.
					if(sts[i] > 0){
						s = sts[i] * curLevel + itm.tier * 3 + aspectBonus;
					}else{
						s = aspectBonus;
					}
					if(s > 0){
						itemStat[i].text = "+" + s;
					}else{
						itemStat[i].text = string.Empty;
					}
				}
				txtStats.SetActive(true);
			}
			hoverItem.SetActive(true);
		}else{
			hoverItem.SetActive(false);
		}
	}
	/// <summary>
	/// Rolls a gear tier from 0–99, where lower is better: below 1 gives tier 3, below 6 tier 2,
	/// below 16 tier 1. Base odds are therefore 1%, 5%, 10% and 84%.
	/// </summary>
	private int GetRandomTier(){
		int val = Random.Range(0,100);
		int tier = 0;
		// Having item 325 in slot 36 lowers the roll by 7, which raises tier 3 to 8% while tiers 2
		// and 1 keep 5% and 10%.
		if(inventory[36].id == 325){
			print("使用武器锻造次数" + val);
			val -= 7;
			print("使用武器锻造次数" + val);
		}
		// Uniform 8 lowers the roll by one for every 20 player levels, starting from level 20.
		if(Menuu.curUniform == 8){
			int pl = GetPlayerLevel();
			if(pl >= 20){
				val -= pl/20;
			}
		}
		if(val < 1){
			tier = 3;
		}else if(val < 6){
			tier = 2;
		}else if(val < 16){
			tier = 1;
		}else{
			tier = 0;
		}
		return tier;
	}
	/// <summary>
	/// Display name for stat indices 0–5. Other indices return an empty string.
	/// </summary>
	private string GetStatName(int i){
		string s = string.Empty;
		switch(i){
			case 0: s = "体力"; break;
			case 1: s = "力量"; break;
			case 2: s = "敏捷"; break;
			case 3: s = "技巧"; break;
			case 4: s = "魔法"; break;
			case 5: s = "信仰"; break;
		}
		return s;
	}
	private void LevelUpAllegiance(){
		StartCoroutine(LevelUpAllegiance2());
	}
	/// <summary>
	/// Sends LevelUp2 to every peer through the player's NetworkView, then refreshes the local
	/// stats.
	/// </summary>
	private IEnumerator LevelUpAllegiance2(){
		MenuScript.player.GetComponent<NetworkView>().RPC("LevelUp2",RPCMode.All);
		RefreshStats();
		yield return null;
	}
	private void LevelUp(){
		StartCoroutine(LevelUp2());
	}
	/// <summary>
	/// Starts with a LevelUp RPC to all peers. LevelUp runs this from AddExp right after
	/// playerLevel is incremented, so the level check below sees the new level.
	/// </summary>
	private IEnumerator LevelUp2(){
		MenuScript.player.GetComponent<NetworkView>().RPC("LevelUp",RPCMode.All);
		// Above level 100 no stats are gained; instead an item with id 49 is spawned at the
		// player's position.
		if(playerLevel > 100){
			Item tierup = new Item(49,1,0,1,0,new int[]{2,2,2},new int[]{0,0,0});
			// The item is flattened in this order: id, q, exp, tier, corrupted, the three aspects,
			// then the three aspect levels. Init and SpawnItem receive the array in that order.
			int[] serializeItem = {tierup.id,tierup.q,tierup.exp,tierup.tier,tierup.corrupted,tierup.aspect[0],tierup.aspect[1],tierup.aspect[2],tierup.aspectLvl[0],tierup.aspectLvl[1],tierup.aspectLvl[2]};
			// The server creates the network item itself and sends a buffered Init so later
			// joiners receive it. A client instead asks the server to spawn it.
			if(Network.isServer){
				GameObject clone = (GameObject)Network.Instantiate(Resources.Load("i"),MenuScript.player.transform.position, Quaternion.identity,0);
				clone.GetComponent<NetworkView>().RPC("Init",RPCMode.AllBuffered,serializeItem);
			}else{
				GetComponent<NetworkView>().RPC("SpawnItem",RPCMode.Server, serializeItem, MenuScript.player.transform.position);
			}
		}else{
			// Per-stat bonus for this level, indexed like GetStatName. The current uniform adds 1
			// to a fixed or coin-flipped stat, or 2 to a random stat for uniform 12.
			int[] bonus = new int[6];
			if(Menuu.curUniform == 5){
				bonus[5] = 1;
			}else if(Menuu.curUniform == 6){
				if(Random.Range(0,2) == 0){
					bonus[5] = 1;
				}else{
					bonus[4] = 1;
				}
			}else if(Menuu.curUniform == 7){
				bonus[2] = 1;
			}else if(Menuu.curUniform == 10){
				bonus[3] = 1;
			}else if(Menuu.curUniform == 11){
				if(Random.Range(0,2) == 0){
					bonus[0] = 1;
				}else{
					bonus[5] = 1;
				}
			}else if(Menuu.curUniform == 12){
				bonus[Random.Range(0,6)] = 2;
			}else if(Menuu.curUniform == 16){
				if(Random.Range(0,2) == 0){
					bonus[3] = 1;
				}else{
					bonus[4] = 1;
				}
			}else if(Menuu.curUniform == 17){
				if(Random.Range(0,2) == 0){
					bonus[1] = 1;
				}else{
					bonus[5] = 1;
				}
			}else if(Menuu.curUniform == 18){
				if(Random.Range(0,2) == 0){
					bonus[2] = 1;
				}else{
					bonus[3] = 1;
				}
			}else if(Menuu.curUniform == 19){
				if(Random.Range(0,2) == 0){
					bonus[1] = 1;
				}else{
					bonus[3] = 1;
				}
			}else if(Menuu.curUniform == 21){
				bonus[4] = 1;
			}
			// Augments add on top of the uniform bonus. Augment 14 also sets hp to 1 before adding
			// 3 to a random stat.
			if(Menuu.curAugment == 3){
				bonus[1] += 1;
			}else if(Menuu.curAugment == 13){
				if(Random.Range(0,2) == 0){
					bonus[3] += 1;
				}
			}else if(Menuu.curAugment == 14){
				hp = 1;
				UpdateHP();
				bonus[Random.Range(0,6)] += 3;
			}else if(Menuu.curAugment == 17){
				bonus[1] += 3;
			}
			// Every third level, each stat gains its race value minus 2, plus the bonus. For
			// example, race 4 with bonus 1 gives +3. A result of zero or less changes nothing.
			if(playerLevel % 3 == 0){
				for(int i = 0; i < 6; i++){
					// Race values below 2 can make the gain negative, but the check below skips
					// any gain that is not positive.
					int statGain = Menuu.raceStat[i] - 2;
					statGain += bonus[i];
					if(statGain > 0){
						playerBaseStat[i] += statGain;
						statUptxt[i].text = GetStatName(i) + "+" + statGain;
						// Element i+6 mirrors element i, as with the other paired texts. The
						// matching statUp object then plays its level-up animation.
						statUptxt[i + 6].text = statUptxt[i].text;
						statUp[i].SendMessage("Play");
					}
				}
			}else{
				// On other levels, a stat gains its bonus plus 1 if it matches either trait.
				// Because of the else-if, a stat named by both traits still gets only 1.
				for(int i = 0; i < 6; i++){
					int statGain = 0;
					if(bonus[i] > 0){
						statGain += bonus[i];
					}
					if(Menuu.curTrait0 == i){
						statGain++;
					}else if(Menuu.curTrait1 == i){
						statGain++;
					}
					if(statGain > 0){
						playerBaseStat[i] += statGain;
						statUptxt[i].text = GetStatName(i) + "+" + statGain;
						statUptxt[i + 6].text = statUptxt[i].text;
						statUp[i].SendMessage("Play");
					}
				}
			}
		}
		// Only a living player gets the extra hit point, but the bars and stats are refreshed
		// either way.
		if(!dead){
			hp += 1;
		}
		UpdateHP();
		UpdateEnergy();
		UpdateMana();
		RefreshStats();
		yield return null;
	}
	/// <summary>
	/// Adds experience and plays the pickup sound and floating text. It then calls LevelUp once for
	/// each level crossed: going from level 1 to exp 40 reaches level 3, so LevelUp runs twice.
	/// </summary>
	public void AddExp(int exp){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/pickupEXP"),Menuu.soundLevel/10f);
		GameObject expText = (GameObject)Instantiate(Resources.Load("txtGet2"),MenuScript.player.transform.position, Quaternion.identity);
		expText.SendMessage("InitExp",exp);
		playerExp += exp;
		int pl = GetPlayerLevel();
		while(pl > playerLevel){
			playerLevel++;
			LevelUp();
		}
	}
	/// <summary>
	/// RPC entry point with the same body as AddExp.
	/// </summary>
	[RPC]
	private void AddExpN(int exp){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/pickupEXP"),Menuu.soundLevel/10f);
		GameObject expText = (GameObject)Instantiate(Resources.Load("txtGet2"),MenuScript.player.transform.position, Quaternion.identity);
		expText.SendMessage("InitExp",exp);
		playerExp += exp;
		int pl = GetPlayerLevel();
		while(pl > playerLevel){
			playerLevel++;
			LevelUp();
		}
	}
	/// <summary>
	/// Resets the immobile counter and empties the half bar before TickWait starts, so the
	/// countdown begins from zero.
	/// </summary>
	public void ActivateWait(){
		immobile = 0;
		halfBarImmobile.transform.localScale = new Vector3(0,halfBarImmobile.transform.localScale.y,halfBarImmobile.transform.localScale.z);
		activateWaiting = true;
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/objective"), Menuu.soundLevel/10f);
		StartCoroutine(TickWait());
		barImmobile.SetActive(true);
	}
	public void acube(){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/acube"), Menuu.soundLevel/10f);
	}
	/// <summary>
	/// Marks a relic as spawned and increments the relic count for the current biome. The new total
	/// goes into both relic TextMeshes.
	/// </summary>
	public void Relic(){
		spawnedRelic = true;
		planetRelics[SpawnerScript.curBiome]++;
		txtRelics[0].text = "遗物：" + planetRelics[SpawnerScript.curBiome];
		txtRelics[1].text = txtRelics[0].text;
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/glitter"), Menuu.soundLevel/10f);
	}
	/// <summary>
	/// On the server, the worm boss counter and the relic flag are reset and Wipe starts. Portal 0
	/// is changed at the current challenge level, either directly on the server or by an RPC from a
	/// client to the server.
	/// </summary>
	public void DisableObjectives(){
		if(Network.isServer){
			wormBossCounter = 0;
			spawnedRelic = false;
			StartCoroutine(Wipe());
		}
		if(Network.isServer){
			ChangePortal(0,challengeLevel);
		}else{
			GetComponent<NetworkView>().RPC("ChangePortal", RPCMode.Server, 0,challengeLevel);
		}
		// Every peer then turns off the particle objects and sets both planet indices back to 0.
		for(int i = 0; i < particles.Length; i++){
			particles[i].SetActive(false);
		}
		curPlanet = 0;
		curPlanetTrue = 0;
	}
	/// <summary>
	/// RPC wrapper that starts the Boss coroutine with the given argument.
	/// </summary>
	[RPC]
	private void BOSS(int a){
		StartCoroutine(Boss(a));
	}
}
