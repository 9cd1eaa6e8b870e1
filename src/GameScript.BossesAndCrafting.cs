/*
 * Runs boss encounters, portal and challenge-level syncing, and the recipe crafting screen for the
 * shared game controller. Bully, Scarab and WormBoss advance per-boss counters and, once a
 * threshold passes, broadcast a BOSS RPC so every peer runs the Boss coroutine (camera shake,
 * roar, dialogue), while one network-instantiated enemy spawns. Portal and challenge changes
 * follow the same pattern: the server applies the value, then forwards it to the other peers. The
 * crafting side pairs a page grid (GetRecipeItem, GetBaseRecipe) with QuickCraft, which looks up a
 * fixed three-material list per item and spends one of each from the inventory or the craft grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public partial class GameScript : MonoBehaviour {
	
	/// <summary>
	/// Shared by every peer through the BOSS RPC; a selects the sound and the dialogue line. Values
	/// 10, 11, 13 and 14 open dialogue without a sound, and 12 reuses the value-3 scream.
	/// </summary>
	IEnumerator Boss(int a){
		
		Camera.main.GetComponent<Animation>().Play("shake");
		if(a == 0)
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/urugorak"),Menuu.soundLevel/10);
		else if(a == 1)
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/hivemind"),Menuu.soundLevel/10);
		else if(a == 2)
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/scarab"),Menuu.soundLevel/10);
		else if(a == 3)
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bullyScream"),Menuu.soundLevel/10);
		else if(a == 12)
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bullyScream"),Menuu.soundLevel/10);
		// The half-second delay lets the shake and roar start before the dialogue opens.
		yield return new WaitForSeconds(.5f);
		
		// With allegiance 0, allegianceQuest at 10 or more and choice 2, the boss line is skipped,
		// but the shake still runs and is still stopped below.
		if(Menuu.curAllegiance == 0 && allegianceQuest >= 10 && choice == 2){
		}else if(a == 0){
			StartCoroutine(EnterTalking2());
			Talk(99,0,0);
		}else if(a == 1){
			StartCoroutine(EnterTalking2());
			Talk(99,3,0);
		}else if(a == 2){
			StartCoroutine(EnterTalking2());
			Talk(99,6,0);
		}else if(a == 3){
			StartCoroutine(EnterTalking2());
			Talk(99,9,0);
		}else if(a == 10){
			StartCoroutine(EnterTalking2());
			Talk(99,17,0);
		}else if(a == 11){
			StartCoroutine(EnterTalking2());
			Talk(99,18,0);
		}else if(a == 12){
			StartCoroutine(EnterTalking2());
			Talk(99,19,0);
		}else if(a == 13){
			StartCoroutine(EnterTalking2());
			Talk(99,20,0);
		}else if(a == 14){
			StartCoroutine(EnterTalking2());
			Talk(99,21,0);
		}
		// Stopping the animation can leave the camera mid-tilt, so the rotation is reset to zero
		// explicitly.
		yield return new WaitForSeconds(3);
		Camera.main.GetComponent<Animation>().Stop();
		Camera.main.transform.eulerAngles = new Vector3(0,0,0);
	}
	public void Plague(){
		GetComponent<NetworkView>().RPC("EPICTEXT",RPCMode.All,14);
	}
	public void Plague2(){
		GetComponent<NetworkView>().RPC("EPICTEXT",RPCMode.All,15);
	}
	public void Bully(){
		// Random.Range on ints excludes the upper bound, so a is 0, 1 or 2 and each call advances
		// the counter one time in three.
		int a = Random.Range(0,3);
		// The counter only moves while endPortal[1] exists, because that portal is the spawn
		// point.
		if(a == 0 && endPortal[1] != null){
			bullyCounter++;
			if(bullyCounter > 2){
				// Resetting to -99 delays the next cycle: from -99 the counter needs 102 more
				// successful rolls to exceed 2 again, with warnings 7 and 8 shown at counts 1 and
				// 2 along the way.
				bullyCounter = -99;
				GetComponent<NetworkView>().RPC("BOSS",RPCMode.All,3);
				Network.Instantiate(Resources.Load("e/bully"),new Vector3(endPortal[1].transform.position.x,endPortal[1].transform.position.y + 5,0),Quaternion.identity,0);
			}else if(bullyCounter > 1){
				GetComponent<NetworkView>().RPC("EPICTEXT",RPCMode.All,8);
			}else if(bullyCounter > 0){
				GetComponent<NetworkView>().RPC("EPICTEXT",RPCMode.All,7);
			}
		}
	}
	public void Scarab(){
		int a = 0;
		// Higher challenge levels raise the chance per call: 1 in 3 at level 0, 1 in 2 at level 1,
		// and every call at level 2 or above.
		if(challengeLevel == 0)
			a = Random.Range(0,3);
		else if(challengeLevel == 1)
			a = Random.Range(0,2);
		else
			a = 0;
		if(a == 0){
			scarabCounter++;
			if(scarabCounter > 2){
				// Unlike the bully counter, this one restarts at 0, so each third successful roll
				// spawns another scarab, 50 units above the local player.
				scarabCounter = 0;
				GetComponent<NetworkView>().RPC("BOSS",RPCMode.All,2);
				Network.Instantiate(Resources.Load("e/scarab"),new Vector3(MenuScript.player.transform.position.x,MenuScript.player.transform.position.y + 50,0),Quaternion.identity,0);
			}else if(scarabCounter > 1){
				GetComponent<NetworkView>().RPC("EPICTEXT",RPCMode.All,5);
			}else if(scarabCounter > 0){
				GetComponent<NetworkView>().RPC("EPICTEXT",RPCMode.All,4);
			}
		}
	}
	public void WormBoss(){
		// Only checks and resets the counter. At level 3 a second millipede drops 35 units left of
		// the player, mirroring the first one on the right.
		if(wormBossCounter >= 5){
			GetComponent<NetworkView>().RPC("BOSS",RPCMode.All,0);
			Network.Instantiate(Resources.Load("e/millipede"),new Vector3(MenuScript.player.transform.position.x + 35,MenuScript.player.transform.position.y + 50,0),Quaternion.identity,0);
			if(challengeLevel > 2)
				Network.Instantiate(Resources.Load("e/millipede"),new Vector3(MenuScript.player.transform.position.x - 35,MenuScript.player.transform.position.y + 60,0),Quaternion.identity,0);
			// From -50 the counter has to climb by 55 before the ≥5 test passes again.
			wormBossCounter = -50;
		}
	}
	IEnumerator TickWait(){
		// immobile rises by 0.1 every 0.1 s until it reaches 2, so starting from 0 the wait lasts
		// about two seconds (20 ticks).
		while(immobile < 2){
			immobile += .1f;
			yield return new WaitForSeconds(.1f);
		}
		barImmobile.SetActive(false);
		// The interaction completes only if the player is still alive and still has a target when
		// the timer ends.
		if(hp > 0 && PlayerScript.curInteractObj){
			// The server calls Complete on its own object directly; a client asks the server to
			// run it through the object's NetworkView.
			if(Network.isServer){
				PlayerScript.curInteractObj.SendMessage("Complete",RPCMode.Server,SendMessageOptions.DontRequireReceiver);
			}else{
				PlayerScript.curInteractObj.GetComponent<NetworkView>().RPC("Complete",RPCMode.Server);
			}
			MenuScript.player.SendMessage("ResetCurNPC");
			// Clearing the target after completion keeps a later timer from completing the same
			// object twice.
			PlayerScript.curInteractObj = null;
		}
		yield return new WaitForSeconds(.2f);
		// Movement is restored after the short pause whether or not anything was completed.
		MenuScript.player.SendMessage("UnImmobile");
	}
	public void CheckObjectives(){
		if(isTown){
			txtObjectives[0].text = string.Empty;
		}else{
			// Shows the count as "n/3" outside town; index 1 mirrors index 0, as with the other
			// paired labels in this file.
			txtObjectives[0].text = "目标"+objectivesComplete+"/3";
		}
		txtObjectives[1].text = txtObjectives[0].text;
		// Runs on every call while the count is 3 or more, so each later refresh replays the
		// completion banner and sound.
		if(objectivesComplete >= 3){
			StartCoroutine(ObjectivesComplete());
		}
	}
	IEnumerator ObjectivesComplete(){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/questC"),Menuu.soundLevel/10);
		menuObjectivesComplete.SetActive(true);
		yield return new WaitForSeconds(2.5f);
		menuObjectivesComplete.SetActive(false);
	}
	void Fullscreen(){
		// The stored preference, not the current window state, drives the toggle: a stored 0
		// switches to fullscreen at the desktop resolution and saves 1, and any other value
		// switches to windowed and saves 0.
		fullscreen = PreviewLabs.PlayerPrefs.GetInt("全屏");
		if(fullscreen == 0){//开启
			fullscreen = 1;
			Screen.SetResolution(Screen.currentResolution.width,Screen.currentResolution.height,true);
			txtfullscreen[0].text = "全屏：开启";
			txtfullscreen[1].text = txtfullscreen[0].text;
		}else{
			txtfullscreen[0].text = "全屏：关闭";
			txtfullscreen[1].text = txtfullscreen[0].text;
			fullscreen = 0;
			
			Screen.fullScreen = false;
		}
		PreviewLabs.PlayerPrefs.SetInt("全屏",fullscreen);
	}
	void ChangeMusic(int a){
		// 0 steps down and any other value steps up, wrapping within 0..10: down from 0 gives 10,
		// up from 10 gives 0.
		if(a == 0){//left
			if(Menuu.musicLevel>0)
				Menuu.musicLevel--;
			else
				Menuu.musicLevel = 10;
		}else{
			if(Menuu.musicLevel<10)
				Menuu.musicLevel++;
			else
				Menuu.musicLevel = 0;
		}
		musicbox.SendMessage("UpdateVolume");
		RefreshAudio();
	}
	/// <summary>
	/// Applied locally first, then the sound/burst goes to all peers and the new biome and
	/// challenge level go to the others, so every peer ends with the same nextBiome and
	/// challengeLevel.
	/// </summary>
	[RPC] void ChangePortal(int biome,int challenge){
		print("传送门已改变。下一生态区："+biome);
		challengeLevel = challenge;
		nextBiome = biome;
		GetComponent<NetworkView>().RPC("PortalAudio",RPCMode.All);
		GetComponent<NetworkView>().RPC("ChangePortal2",RPCMode.Others,biome,challenge);
	}
	[RPC] void ChangePortal2(int biome,int challenge){
		nextBiome = biome;
		challengeLevel = challenge;
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/portalChange"),Menuu.soundLevel/10);
	}
	[RPC] void PortalAudio(){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/portalChange"),Menuu.soundLevel/10);
		// The burst is a local Instantiate on each peer, placed 3.3 units above portal[0], and is
		// skipped when that portal does not exist.
		if(portal[0])
			Instantiate(Resources.Load("clickBurst2"),new Vector3(portal[0].transform.position.x,portal[0].transform.position.y+3.3f,0),Quaternion.identity);
	}
	/// <summary>
	/// Scans all 45 inventory slots and returns the last slot holding id, or -1. Id 0 is rejected
	/// first so empty slots never count as a match.
	/// </summary>
	int ItemExistsSlot(int id){
		int i;
		int x = -1;
		if(id != 0){
			for(i=0;i<45;i++){
				if(inventory[i].id == id)
					x = i;
			}
		}
		return x;
	}
	/// <summary>
	/// Same search over the 3 craft-grid slots; returns a craft index 0..2 or -1.
	/// </summary>
	int ItemExistsCraft(int id){
		int i;
		int x = -1;
		if(id != 0){
			for(i=0;i<3;i++){
				if(craft[i].id == id)
					x = i;
			}
		}
		return x;
	}
	IEnumerator QuickCraft(int id,int q){
		print("快速制作");
		// The flag stops a second request from running while this one is still in progress; the
		// whole body runs within the first frame, before the final yield.
		if(quickCrafting == false){
			print("快速制作 id:"+id+"  q:"+q);
			quickCrafting = true;
			int[] m = new int[3];
			int[] slot = new int[3];
			bool success = true;
			// Weapon ids come in groups of six that share one material triple. For example, id 351
			// needs 101, 131 and 121.
			if(craftType == 0){//武器
				if(id == 300 || id == 350 || id == 400 || id == 450 || id == 500 || id == 550){
					m[0] = 101; m[1] = 111; m[2] = 121;
				}else if(id == 600 || id == 700 || id == 701 || id == 800 || id == 801 || id == 1000){
					m[0] = 101; m[1] = 111; m[2] = 131;
				}else if(id == 301 || id == 351 || id == 401 || id == 451 || id == 501 || id == 551){
					m[0] = 101; m[1] = 131; m[2] = 121;
				}else if(id == 601 || id == 702 || id == 703 || id == 802 || id == 803 || id == 1001){
					m[0] = 131; m[1] = 111; m[2] = 121;
				}else if(id == 302 || id == 352 || id == 402 || id == 452 || id == 502 || id == 552){
					m[0] = 102; m[1] = 112; m[2] = 122;
				}else if(id == 602 || id == 704 || id == 705 || id == 804 || id == 805 || id == 1002){
					m[0] = 102; m[1] = 112; m[2] = 132;
				}else if(id == 303 || id == 353 || id == 403 || id == 453 || id == 503 || id == 553){
					m[0] = 102; m[1] = 132; m[2] = 122;
				}else if(id == 603 || id == 706 || id == 707 || id == 806 || id == 807 || id == 1003){
					m[0] = 132; m[1] = 112; m[2] = 122;
				}else if(id == 304 || id == 354 || id == 404 || id == 454 || id == 504 || id == 554){
					m[0] = 103; m[1] = 113; m[2] = 123;
				}else if(id == 604 || id == 708 || id == 709 || id == 808 || id == 809 || id == 1004){
					m[0] = 103; m[1] = 113; m[2] = 133;
				}else if(id == 305 || id == 355 || id == 405 || id == 455 || id == 505 || id == 555){
					m[0] = 103; m[1] = 133; m[2] = 123;
				}else if(id == 605 || id == 710 || id == 711 || id == 810 || id == 811 || id == 1005){
					m[0] = 133; m[1] = 113; m[2] = 123;
				}
			}else if(craftType == 1){//装饰物
				switch(id){
				case 60://阳光
					if(q<4){
						m[0] = 11; m[1] = 21; m[2] = 31;
					}else{
						m[0] = 12; m[1] = 22; m[2] = 32;
					}
					break;
				case 61:
					if(q<4){
						m[0] = 11; m[1] = 21; m[2] = 31;
					}else{
						m[0] = 12; m[1] = 22; m[2] = 32;
					}
					break;
				case 62:
					if(q<4){
						m[0] = 11; m[1] = 21; m[2] = 31;
					}else{
						m[0] = 12; m[1] = 22; m[2] = 32;
					}
					break;
				case 63:
					if(q<4){
						m[0] = 11; m[1] = 21; m[2] = 31;
					}else{
						m[0] = 12; m[1] = 22; m[2] = 32;
					}
					break;
				case 64:
					m[0] = 12; m[1] = 22; m[2] = 32;
					break;
				case 65://火焰
					if(q<4){
						m[0] = 13; m[1] = 23; m[2] = 33;
					}else{
						m[0] = 14; m[1] = 24; m[2] = 34;
					}
					break;
				case 66:
					if(q<4){
						m[0] = 13; m[1] = 23; m[2] = 33;
					}else{
						m[0] = 14; m[1] = 24; m[2] = 34;
					}
					break;
				case 67:
					if(q<4){
						m[0] = 13; m[1] = 23; m[2] = 33;
					}else{
						m[0] = 14; m[1] = 24; m[2] = 34;
					}
					break;
				case 68:
					if(q<4){
						m[0] = 13; m[1] = 23; m[2] = 33;
					}else{
						m[0] = 14; m[1] = 24; m[2] = 34;
					}
					break;
				case 69:
					m[0] = 14; m[1] = 24; m[2] = 34;
					break;
				case 70://微风
					if(q<4){
						m[0] = 15; m[1] = 25; m[2] = 35;
					}else{
						m[0] = 16; m[1] = 26; m[2] = 36;
					}
					break;
				case 71:
					if(q<4){
						m[0] = 15; m[1] = 25; m[2] = 35;
					}else{
						m[0] = 16; m[1] = 26; m[2] = 36;
					}
					break;
				case 72:
					if(q<4){
						m[0] = 15; m[1] = 25; m[2] = 35;
					}else{
						m[0] = 16; m[1] = 26; m[2] = 36;
					}
					break;
				case 73:
					if(q<4){
						m[0] = 15; m[1] = 25; m[2] = 35;
					}else{
						m[0] = 16; m[1] = 26; m[2] = 36;
					}
					break;
				case 74:
					m[0] = 16; m[1] = 26; m[2] = 36;
					break;
				}
			}
			// Unmatched ids and craft type 2 leave m as {0,0,0}; both lookups reject 0, so the
			// first pass fails and Error(6) is shown without spending anything.
			for(int i=0;i<3;i++){
				print("m[i] "+m[i]);
				int inventorySlot = ItemExistsSlot(m[i]);
				int craftSlot = ItemExistsCraft(m[i]);
				// Inventory takes priority over the craft grid, and craft slots are stored as
				// index+1000 so one array can hold both kinds. For example, material 111 found
				// only in craft slot 2 is stored as 1002.
				if(inventorySlot != -1 || craftSlot != -1){
					if(inventorySlot != -1){//在槽位中
						print(m[i]+"存在于槽位中"+i);
						slot[i] = inventorySlot;
					}else if(craftSlot != -1){//在制作槽位中
						print(m[i]+"存在于制作槽位中"+i);
						slot[i] = craftSlot+1000;
					}else{
						print("有什么不对劲。   d:"+inventorySlot+"  g:"+craftSlot);
					}
				}else{
					success = false;
					break;
				}
			}
			// Materials are spent only after all three were found, so a failed craft never
			// consumes anything.
			if(success){
				print("快速制作成功！！");
				Instantiate(Resources.Load("clickBurst"),new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,Camera.main.ScreenToWorldPoint(Input.mousePosition).y,0),Quaternion.identity);
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/create"),Menuu.soundLevel/10);
				print("成功. 槽位[0]:"+slot[0]+"槽位[1]:"+slot[1]+"槽位[2]:"+slot[2]);
				for(int i=0;i<3;i++){
					// Undoes the +1000 encoding to pick the right container, then refreshes that
					// slot's display.
					if(slot[i]>=1000){
						slot[i] -= 1000;
						print("从制作槽位中移除"+slot[i]);
						craft[slot[i]].q--;
						RefreshSlotCraft(slot[i]);
					}else{
						print("从物品栏槽位中移除"+slot[i]);
						inventory[slot[i]].q--;
						RefreshSlot(slot[i]);
					}
				}
				if(holdingItem.id == 0){//创建一个物品并使光标保持
					// Recipes can roll a quantity of 0; an empty cursor still receives at least
					// one item.
					if(q == 0)
						q = 1;
					holdingItem = new Item(id,q,0,GetRandomTier(),0,new int[3],new int[3]);
				}else if(holdingItem.id == id){
					// Only ids below 300 or from 2000 up stack onto a held item of the same id,
					// capped at 9999.
					if(holdingItem.id < 300 || holdingItem.id >= 2000){
						holdingItem.q += q;//添加到现有的物料堆
						if(holdingItem.q > 9999)
							holdingItem.q = 9999;
					}
				}
				RefreshHoldingSlot();
			}else{
				print("快速制作失败");
				Error(6);
			}
			quickCrafting = false;
		}
		yield return null;
	}
	/// <summary>
	/// Maps the current page and the grid position to the first weapon id of that row: positions
	/// 0..5 use the first base and 6..11 the second. For example, page 0 with n=7 gives 350.
	/// </summary>
	int GetBaseRecipe(int n){
		int a = 0;
		switch(curRecipePage){
		case 0://剑和长矛
			if(n > 5)
				a = 350;
			else
				a = 300;
			break;
		case 1:
			if(n > 5)
				a = 450;
			else
				a = 400;
			break;
		case 2:
			if(n > 5)
				a = 550;
			else
				a = 500;
			break;
		case 3://臂铠和杖
			if(n > 5)
				a = 1000;
			else
				a = 600;
			break;
		case 4:
			a = 700;
			break;
		case 5:
			a = 800;
			break;
		}
		return a;
	}
	/// <summary>
	/// n indexes a 12-cell grid. Positions above 5 move to the second row: n loses 6 while nFake
	/// gains 6, so nFake is always at least 6 and GetBaseRecipe picks the second base. For example,
	/// page 0 with n=7 gives n=1 and id 351, and n=2 gives 302.
	/// </summary>
	Item GetRecipeItem(int p,int n){
		int nFake = n;
		if(craftType == 2){//终极
			if(p == 0){
				if(n > 5){
					p = 1;//1
					n -= 6;
					nFake += 6;
				}
			}else if(p == 1){
				if(n > 5){
					p = 3;//3
					n -= 6;
					nFake += 6;
				}else
					p = 2;//2
			}else if(p == 2){
				if(n > 5){
					p = 5;//5
					n -= 6;
					nFake += 6;
				}else
					p = 4;//4
			}else if(p == 3){
				if(n > 5){
					p = 9;//9
					n -= 6;
					nFake += 6;
				}else
					p = 6;//6
			}else if(p == 4){
				p = 7;//7
			}else if(p == 5){
				p = 8;//8
			}
		}else if(craftType == 0){//武器
			if(p == 0){//剑/长矛
				if(n > 5){
					p = 1;//1
					n -= 6;
					nFake += 6;
				}
			}else if(p == 1){//枪/加农炮
				if(n > 5){
					p = 3;//3
					n -= 6;
					nFake += 6;
				}else
					p = 2;//2
			}else if(p == 2){//臂铠/杖
				if(n > 5){
					p = 5;//5
					n -= 6;
					nFake += 6;
				}else
					p = 4;//4
			}else if(p == 3){//盾/机器人
				if(n > 5){
					p = 9;//9
					n -= 6;
					nFake += 6;
				}else
					p = 6;//6
			}else if(p == 4){//头盔
				p = 7;//7
			}else if(p == 5){//盔甲
				p = 8;//8
			}
		}
		// Weapon ids take their base from curRecipePage, not from the remapped p. Craft type 2
		// sets no id, so it returns the empty item.
		Item z = EmptyItem();
		if(craftType == 0){
			z.id = n+GetBaseRecipe(nFake);
			z.q = 1;
		}else if(craftType == 1){
			//Home decorations
			if(p == 0){
				switch(n){
				case 0:
					z.id = 60;//sun1
					z.q = Random.Range(1,4);
					break;
				case 1:
					z.id = 60;//sun1
					z.q = Random.Range(4,8);
					break;
				case 2:
					z.id = 65;//fire1
					z.q = Random.Range(1,4);
					break;
				case 3:
					z.id = 65;//fire1
					z.q = Random.Range(4,8);
					break;
				case 4:
					z.id = 70;//breeze1
					z.q = Random.Range(1,4);
					break;
				case 5:
					z.id = 70;//breeze1
					z.q = Random.Range(4,8);
					break;
				case 6:
					z.id = 61;//sun2
					z.q = Random.Range(1,4);
					break;
				case 7:
					z.id = 61;//sun2
					z.q = Random.Range(4,8);
					break;
				case 8:
					z.id = 66;//fire2
					z.q = Random.Range(1,4);
					break;
				case 9:
					z.id = 66;//fire2
					z.q = Random.Range(4,8);
					break;
				case 10:
					z.id = 71;//breeze2
					z.q = Random.Range(1,4);
					break;
				case 11:
					z.id = 71;//breeze2
					z.q = Random.Range(4,8);
					break;
				}
			}else{
				switch(n){
				case 0:
					z.id = 62;//sun3
					z.q = Random.Range(1,4);
					break;
				case 1:
					z.id = 62;//sun3
					z.q = Random.Range(4,8);
					break;
				case 2:
					z.id = 67;//fire3
					z.q = Random.Range(1,4);
					break;
				case 3:
					z.id = 67;//fire3
					z.q = Random.Range(4,8);
					break;
				case 4:
					z.id = 72;//breeze3
					z.q = Random.Range(1,4);
					break;
				case 5:
					z.id = 72;//breeze3
					z.q = Random.Range(4,8);
					break;
				case 6:
					z.id = 63;//sun4
					z.q = Random.Range(1,4);
					break;
				case 7:
					z.id = 64;//sun5
					// This cell and fire5 roll 0..3, so a quantity of 0 is possible; QuickCraft
					// raises 0 to 1 for an empty cursor.
					z.q = Random.Range(0,4);
					break;
				case 8:
					z.id = 68;//fire4
					z.q = Random.Range(1,4);
					break;
				case 9:
					z.id = 69;//fire5
					z.q = Random.Range(0,4);
					break;
				case 10:
					z.id = 73;//breeze4
					z.q = Random.Range(1,4);
					break;
				case 11:
					z.id = 74;//breeze5
					z.q = Random.Range(4,8);
					break;
				}
			}
		}
		return z;
	}
	/// <summary>
	/// Only weapon and decoration recipes can count as unlocked; other craft types always hide the
	/// hover panel.
	/// </summary>
	void HoverRecipeSelect(int id){
		Item itm = GetRecipeItem(curRecipePage,id);
		bool unlocked = false;
		if(craftType == 0){
			unlocked = GetRecipeUnlocked0(curRecipePage,id) == 1;
		}else if(craftType == 1){
			unlocked = recipeUnlocked1[curRecipePage,id] == 1;
		}
		hoverDroid.SetActive(false);
		txtHoverStat[0].text = string.Empty;
		txtHoverStat[1].text = txtHoverStat[0].text;
		txtHoverStatInfo.text = string.Empty;
		// The panel is placed higher when the pointer is more than 4.5 units below the player, and
		// lower otherwise.
		if(Camera.main.ScreenToWorldPoint(Input.mousePosition).y < MenuScript.player.transform.position.y - 4.5f){
			hoverItem.transform.localPosition = new Vector3(5f,0,-4.55f);
		}else{
			hoverItem.transform.localPosition = new Vector3(5f,-4f,-4.55f);
		}
		if(unlocked && itm.id != 0){
			itemName.text = GetItemName(itm.id);
			itemName.color = Color.white;
			itemexpbar.SetActive(false);
			itemLevel.text = string.Empty;
			itemAspect[0].text = string.Empty;
			itemAspect[1].text = string.Empty;
			itemAspect[2].text = string.Empty;
			aspectObj[0].SetActive(false);
			aspectObj[1].SetActive(false);
			aspectObj[2].SetActive(false);
			// Ids below 300 or from 1000 up show a text description; ids 300..999 show gear stats
			// instead.
			if(itm.id < 300 || itm.id >= 1000){
				hoverItem.GetComponent<Renderer>().material = hoverItemMat1;
				txtStats.SetActive(false);
				itemDesc.text = GetItemDesc(itm.id);
			}else{
				hoverItem.GetComponent<Renderer>().material = hoverItemMat2;
				itemDesc.text = string.Empty;
				int[] sts = GetGearBaseStats(itm.id);
				// Only positive base stats are printed, as "+n"; zero or negative stats leave that
				// line blank.
				for(int i = 0; i < 6; i++){
					if(sts[i] > 0){
						itemStat[i].text = "+" + sts[i];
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
	/// Weapon and ultimate pages wrap within 0..5 and decoration pages within 0..1; any other craft
	/// type does not wrap.
	/// </summary>
	void RecipeUp(){
		curRecipePage++;
		if(craftType == 0){
			if(curRecipePage > 5)
				curRecipePage = 0;
		}else if(craftType == 1){
			if(curRecipePage > 1)
				curRecipePage = 0;
		}else if(craftType == 2){
			if(curRecipePage > 5)
				curRecipePage = 0;
		}
		RefreshRecipe();
	}
	void RecipeDown(){
		curRecipePage--;
		if(craftType == 0){
			if(curRecipePage < 0)
				curRecipePage = 5;
		}else if(craftType == 1){
			if(curRecipePage < 0)
				curRecipePage = 1;
		}else if(craftType == 2){
			if(curRecipePage < 0)
				curRecipePage = 5;
		}
		RefreshRecipe();
	}
	/// <summary>
	/// Counts the unlocked entries among the 12 recipes of page a; any nonzero value counts.
	/// </summary>
	int GetRecipesUnlocked0(int a){//武器
		int i;
		int b = 0;
		for(i=0;i<12;i++){
			if(recipeUnlocked0[a,i] != 0)
				b++;
		}
		return b;
	}
	int GetRecipesUnlocked1(int a){//杂项
		int i;
		int b = 0;
		for(i=0;i<12;i++){
			if(recipeUnlocked1[a,i] != 0)
				b++;
		}
		return b;
	}
	void RefreshRecipe(){
		if(craftType == 0){
			// The page total in each label matches the wrap limits in RecipeUp and RecipeDown.
			txtRecipeName[0].text = string.Empty+GetRecipeName0(curRecipePage);
			txtRecipeUnlocked[0].text = "Page "+(curRecipePage+1)+"/6";
		}else if(craftType == 1){
			txtRecipeName[0].text = string.Empty+GetRecipeName1(curRecipePage);
			txtRecipeUnlocked[0].text = "Page "+(curRecipePage+1)+"/2";
		}else if(craftType == 2){
			txtRecipeName[0].text = string.Empty+GetRecipeName2(curRecipePage);
			txtRecipeUnlocked[0].text = "Page "+(curRecipePage+1)+"/6";
		}
		txtRecipeUnlocked[0].gameObject.GetComponent<Animation>().Play();
		txtRecipeName[0].gameObject.GetComponent<Animation>().Play();
		txtRecipeName[1].text = txtRecipeName[0].text;
		txtRecipeUnlocked[1].text = txtRecipeUnlocked[0].text;
		// Loads the page icon by page and type, for example page 2 of craft type 1 loads
		// "mat/r2t1".
		menuRecipe.GetComponent<Renderer>().material = (Material)Resources.Load("mat/r"+curRecipePage+"t"+craftType);//icon
		RefreshRecipeUnlock();
	}
	void RefreshRecipeUnlock(){
		// Ultimate recipes hide the 12 plain lock overlays and use the 36-cell overlay grid
		// instead, driven by ultLocksUnlocked for the current page.
		ultLocksObj.SetActive(craftType == 2);
		for(int i=0;i<12;i++){
			if(craftType == 0)
				recipeLock[i].SetActive(GetRecipeUnlocked0(curRecipePage,i) == 0);
			else if(craftType == 1)
				recipeLock[i].SetActive(recipeUnlocked1[curRecipePage,i] == 0);
			else
				recipeLock[i].SetActive(false);
		}
		if(craftType == 2){
			for(int i=0;i<36;i++)
				ultLocks[i].SetActive(ultLocksUnlocked[curRecipePage,i] == 0);
		}
	}
	/// <summary>
	/// Page numbers without a case return an empty name.
	/// </summary>
	string GetRecipeName1(int a){
		string z = string.Empty;
		switch(a){
		case 0:
			z = "生命/法力 配方";
			break;
		case 1:
			z = "耐力/杂项配方";
			break;
		case 2:
			z = "耐力配方";
			break;
		case 3:
			z = "杂项配方";
			break;
		}
		return z;
	}
	string GetRecipeName0(int a){
		string z = string.Empty;
		switch(a){
		case 0:
			z = "剑/长矛 配方";
			break;
		case 1:
			z = "枪/加农炮 配方";
			break;
		case 2:
			z = "臂铠/杖 配方";
			break;
		case 3:
			z = "盾/机器人 配方";
			break;
		case 4:
			z = "头盔配方";
			break;
		case 5:
			z = "盔甲配方";
			break;
		case 6:
			z = string.Empty;
			break;
		case 7:
			z = string.Empty;
			break;
		case 8:
			z = string.Empty;
			break;
		case 9:
			z = string.Empty;
			break;
		}
		return z;
	}
	string GetRecipeName2(int a){
		string z = string.Empty;
		switch(a){
		case 0:
			z = "终极 剑/长矛";
			break;
		case 1:
			z = "终极 枪/加农炮";
			break;
		case 2:
			z = "终极 臂铠/杖";
			break;
		case 3:
			z = "终极 盾/机器人";
			break;
		case 4:
			z = "终极 头盔";
			break;
		case 5:
			z = "终极 盔甲";
			break;
		case 6:
			z = string.Empty;
			break;
		case 7:
			z = string.Empty;
			break;
		case 8:
			z = string.Empty;
			break;
		case 9:
			z = string.Empty;
			break;
		}
		return z;
	}
	/// <summary>
	/// The client pays locally and the server applies the level. At level 3 the cost is 0, so
	/// nothing is charged and ChallengeUp2 leaves the level unchanged.
	/// </summary>
	void ChallengeUp(){
		int cost = GetChallengeCost(challengeLevel);
		if(GetCredits() >= cost){//can afford
			RemoveCredits(cost);
			if(Network.isServer){
				ChallengeUp2();
			}else{
				GetComponent<NetworkView>().RPC("ChallengeUp2",RPCMode.Server);
			}
		}else{
			Error(3);
		}
	}
	void RefreshChallengeButton(){
		print("RefreshChallengeButton");
		// The label shows the next level number (stored level + 1) and the cost to reach it, or
		// the max text at level 3.
		if(challengeLevel == 3){//max
			txtChallengeLevel[0].text = "挑战最大等级";
			txtChallengeCost[0].text = string.Empty;
		}else{
			txtChallengeLevel[0].text = "挑战等级"+(challengeLevel+1);
			txtChallengeCost[0].text = string.Empty+GetChallengeCost(challengeLevel);
		}
		txtChallengeLevel[1].text = txtChallengeLevel[0].text;
		txtChallengeCost[1].text = txtChallengeCost[0].text;
	}
	/// <summary>
	/// Runs on the server, either directly or through RPC. The level is capped at 3 and the new
	/// value is pushed to the other peers through ChallengeUp3.
	/// </summary>
	[RPC] void ChallengeUp2(){
		if(challengeLevel < 3){
			challengeLevel++;
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/purchaseDif"),Menuu.soundLevel/10);
			
			if(challengeLevel == 3){//max
				txtChallengeLevel[0].text = "挑战最大等级";
				txtChallengeCost[0].text = string.Empty;
			}else{
				txtChallengeLevel[0].text = "挑战等级"+(challengeLevel+1);
				txtChallengeCost[0].text = string.Empty+GetChallengeCost(challengeLevel);
			}
			txtChallengeLevel[1].text = txtChallengeLevel[0].text;
			txtChallengeCost[1].text = txtChallengeCost[0].text;
			GetComponent<NetworkView>().RPC("ChallengeUp3",RPCMode.Others,challengeLevel);
		}
	}
	/// <summary>
	/// Peers take the server's level as is and then rebuild their own button labels.
	/// </summary>
	[RPC] void ChallengeUp3(int level){
		challengeLevel = level;
		RefreshChallengeButton();
	}
	/// <summary>
	/// Costs rise by 5000 per level: 5000 from 0, 10000 from 1 and 15000 from 2. Any other level,
	/// including the maximum 3, costs 0.
	/// </summary>
	int GetChallengeCost(int level){
		int cost = 0;
		switch(level){
		case 0:
			cost = 5000;
			break;
		case 1:
			cost = 10000;
			break;
		case 2:
			cost = 15000;
			break;
		}
		return cost;
	}
}
