/*
 * Reads this frame's keys, buttons and mouse clicks and routes each one to handler methods of the
 * same partial class, choosing the handler from shared mode flags such as dead, pausing,
 * inventoryOpen, buildMode, combatMode and talking. Apart from the droid button, everything runs
 * only while MenuScript.player is set. Mouse input is resolved by raycasting from the main camera
 * through the cursor. Objects on layer 16 are slots: the GameObject name is parsed as the slot
 * index and the tag picks the container. Other objects are buttons matched by name. Left clicks
 * pick up, place, combine or swap the held item (holdingItem) against a slot, while right clicks
 * place one unit, split or swap; within each block the first matching mode wins, and debugMode
 * keys change stats and experience and spawn items over the network.
 */
using System;
using UnityEngine;

public partial class GameScript : MonoBehaviour 
{
	/// <summary>
	/// Unity calls this once per frame. GetButtonDown and GetKeyDown are true only on the frame of
	/// the press, so each press-driven handler below runs once per press.
	/// </summary>
	void Update() 
	{
		// The droid button activates at most one droid per press, trying slots 42, 43 and 44 in
		// that order; it takes the first one not yet activated whose inventory item id is 1000 or
		// more. For example, with activated[0] true and inventory[43].id 1002, droid 1 starts and
		// slot 44 is not checked this frame.
		if(Input.GetButtonDown("Droid") && hoveringobj && !dead)
		{
			if(!activated[0] && inventory[42].id >= 1000)
			{
				ActivateDroid(0);
			}
			else if(!activated[1] && inventory[43].id >= 1000)
			{
				ActivateDroid(1);
			}
			else if(!activated[2] && inventory[44].id >= 1000)
			{
				ActivateDroid(2);
			}
		}

		// Without a live player object, no menu, build, combat or debug input is handled.
		if(MenuScript.player)
		{
			if(Input.GetKeyDown(KeyCode.B) && !dead)
			{
				// B toggles build mode, but only while not dead. Entering first resets the hover
				// sprite to the mat/trans material and clears curBlockID, so no block is selected
				// until one is chosen.
				if(buildMode)
				{
					ExitBuildMode();
				}
				else
				{
					hoverSprite.GetComponent<Renderer>().material = (Material)Resources.Load("mat/trans");
					curBlockID = 0;
					EnterBuildMode();
				}
			}

			// shifting latches true on any frame a Shift key is held and drops only on the frame a
			// Shift key is released. The click handlers below read it to choose shift-click
			// transfers over plain selection.
			if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
			{
				shifting = true;
			}
			if(Input.GetKeyUp(KeyCode.LeftShift) || Input.GetKeyUp(KeyCode.RightShift))
			{
				shifting = false;
			}

			// While activateWaiting is set, the bar's x scale follows immobile (immobile 0.5 gives
			// 0.5, with y and z kept). The wait ends once immobile reaches 2.0; immobile is
			// advanced elsewhere.
			if(activateWaiting)
			{
				float percent = immobile/1f;
				halfBarImmobile.transform.localScale = new Vector3(percent,halfBarImmobile.transform.localScale.y,halfBarImmobile.transform.localScale.z);
				if(immobile >= 2.0f)
				{
					activateWaiting = false;
				}
			}

			// Tooltip hover runs every frame the inventory is open, before any click handling in
			// the same frame.
			if(inventoryOpen)
			{
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				// Layer mask 65536 is bit 16, so this ray only hits slot colliders on layer 16,
				// the same layer the click code tests. A slot's GameObject name must be a plain
				// integer, because int.Parse throws on anything else.
				if(Physics.Raycast(ray, out hit, 5.0f, 65536))
				{
					if(hit.transform.gameObject.tag == "storage")
					{
						HoverItemStorage(int.Parse(hit.transform.gameObject.name));
					}
					else if(hit.transform.gameObject.tag == "craft")
					{
						HoverItemCraft(int.Parse(hit.transform.gameObject.name));
					}
					else if(hit.transform.gameObject.tag == "mod")
					{
						HoverItemMod(int.Parse(hit.transform.gameObject.name));
					}
					else if(hit.transform.gameObject.tag == "alchemy")
					{
						// Alchemy slots hover through the craft handler because the click code
						// stores them in the same craft array.
						HoverItemCraft(int.Parse(hit.transform.gameObject.name));
					}
					else if(hit.transform.gameObject.tag == "quest")
					{
						HoverItemQuest(int.Parse(hit.transform.gameObject.name));
					}
					else if(hit.transform.gameObject.tag == "stat")
					{
						HoverStat(int.Parse(hit.transform.gameObject.name));
					}
					else if(hit.transform.gameObject.tag == "sd")
					{
						HoverDroid(int.Parse(hit.transform.gameObject.name));
					}
					else if(hit.transform.gameObject.tag == "gather")
					{
						HoverItemGather(int.Parse(hit.transform.gameObject.name));
					}
					else if(hit.transform.gameObject.tag == "combat")
					{
						HoverCombatChip(int.Parse(hit.transform.gameObject.name));
					}
					else if(hit.transform.gameObject.tag == "recipe")
					{
						HoverRecipeSelect(int.Parse(hit.transform.gameObject.name));
					}
					else if(hit.transform.gameObject.tag == "planet")
					{
						// A planet shows a tooltip only with uses left: a positive count, or -1,
						// which the click path displays as unlimited. A planet with 0 uses shows
						// nothing.
						int planet = int.Parse(hit.transform.gameObject.name);
						if(portalUses[planet] > 0 || portalUses[planet] == -1)
						{
							HoverPlanet(planet);
						}
					}
					else
					{
						// Any layer-16 object without one of the tags above is treated as a player
						// inventory slot.
						HoverItem(int.Parse(hit.transform.gameObject.name));
					}
				}
				else if(Physics.Raycast(ray, out hit, 5.0f, 1))
				{
					// Mask 1 is the Default layer, tried only when no slot was hit. Anything there
					// except a difficulty button, or no hit at all, hides the tooltip.
					if(hit.transform.gameObject.tag == "difficulty") // if we hover over a difficulty button
					{
						HoverDifficulty();
					}
					else
					{
						hoverItem.SetActive(false);
					}
				}
				else
				{
					hoverItem.SetActive(false);
				}
			}

			if(Input.GetKeyDown(KeyCode.X) && debugMode)
			{
				allegianceQuest+=1;
				LevelUpAllegiance();
			}

			// While the inventory is open, Y clears the typed digit sequence, and J, K and L
			// append 0, 1 and 2 to it. CheckCheat runs after every digit, so the sequence is
			// tested as it grows; each key plays its own sound.
			if(Input.GetKeyDown(KeyCode.Y) && inventoryOpen)
			{
				cheatstring = string.Empty; // 作弊代码
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/ch99"), Menuu.soundLevel/10.0f);
			}

			// J has two roles: with the inventory open it types a 0, otherwise it calls dVict, but
			// only in debugMode.
			if(Input.GetKeyDown(KeyCode.J))
			{
				if(inventoryOpen)
				{
					cheatstring += "0";
					CheckCheat();
					GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/ch0"), Menuu.soundLevel/10.0f);
				}
				else if (debugMode)
				{
					dVict();
				}
			}
			if(Input.GetKeyDown(KeyCode.K) && inventoryOpen)
			{
				cheatstring += "1";
				CheckCheat();
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/ch1"), Menuu.soundLevel/10.0f);
			}
			if(Input.GetKeyDown(KeyCode.L) && inventoryOpen)
			{
				cheatstring += "2";
				CheckCheat();
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/ch2"), Menuu.soundLevel/10.0f);
			}
			// Z and G differ only in the experience granted, 2000 versus 20000. Both reset
			// SpawnerScript.perceval, unload unused assets and add 10 to base stats 0 and 4.
			if(Input.GetKeyDown(KeyCode.Z) && debugMode)
			{
				SpawnerScript.perceval = 0;
				Resources.UnloadUnusedAssets();
				AddExp(2000);
				playerBaseStat[0] += 10;
				playerBaseStat[4] += 10;
			}
			if(Input.GetKeyDown(KeyCode.G) && debugMode)
			{
				SpawnerScript.perceval = 0;
				Resources.UnloadUnusedAssets();
				AddExp(20000);
				playerBaseStat[0] += 10;
				playerBaseStat[4] += 10;
			}
			if(Input.GetKeyDown(KeyCode.C) && debugMode)
			{
				TD(10);
			}
			// Each of the six UseItem buttons maps to an index from 0 to 5. In combat mode it uses
			// the skill at that index, otherwise the item at that index.
			if(Input.GetButtonDown("UseItem1"))
			{
				if(combatMode)
				{
					UseSkill(0);
				}
				else
				{
					UseItem(0);
				}
			}
			if(Input.GetButtonDown("UseItem2"))
			{
				if(combatMode)
				{
					UseSkill(1);
				}
				else
				{
					UseItem(1);
				}
			}
			if(Input.GetButtonDown("UseItem3"))
			{
				if(combatMode)
				{
					UseSkill(2);
				}
				else
				{
					UseItem(2);
				}
			}
			if(Input.GetButtonDown("UseItem4"))
			{
				if(combatMode)
				{
					UseSkill(3);
				}
				else
				{
					UseItem(3);
				}
			}
			if(Input.GetButtonDown("UseItem5"))
			{
				if(combatMode)
				{
					UseSkill(4);
				}
				else
				{
					UseItem(4);
				}
			}
			if(Input.GetButtonDown("UseItem6"))
			{
				if(combatMode)
				{
					UseSkill(5);
				}
				else
				{
					UseItem(5);
				}
			}

			if(Input.GetKeyDown(KeyCode.Comma) && debugMode)
			{
				RefreshMODS();
			}
			// V lowers allegianceQuest by one without calling LevelUpAllegiance, unlike X.
			if(Input.GetKeyDown(KeyCode.V) && debugMode && debugMode) 
			{
				allegianceQuest-=1;
			}
			// O adds 1000 experience to the items in inventory slots 36, 37 and 38; the 0 key
			// below adds 700 to slots 36 and 38 only.
			if(Input.GetKeyDown(KeyCode.O) && debugMode)
			{
				inventory[36].exp+=1000;
				inventory[37].exp+=1000;
				inventory[38].exp+=1000;
			}
			if(Input.GetKeyDown(KeyCode.H) && debugMode)
			{
				RecoverHP(15);
				RecoverMana(15);
			}
			if(Input.GetKeyDown(KeyCode.Alpha0) && debugMode)
			{
				inventory[36].exp+=700;
				inventory[38].exp+=700;
			}
			if(Input.GetKeyDown(KeyCode.I) && capped < 1 && debugMode)
			{
				if(Network.isServer)
				{
					GameObject clone = (GameObject)Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position, Quaternion.identity, 0);
					// Only the host spawns this extra chip object. Its Chip value runs from 1 to
					// 27, since integer Random.Range excludes its upper bound.
					clone.GetComponent<NetworkView>().RPC("Chip", RPCMode.AllBuffered, UnityEngine.Random.Range(1, 28));
				}
				Item newItem = new Item(UnityEngine.Random.Range(52, 53), 99999, 99999999, GetRandomTier(), 0, new int[3], new int[3]);
				// Items travel as 11 ints in a fixed order: id, q, exp, tier, corrupted, the three
				// aspects, then the three aspect levels. Every spawn below repeats this layout.
				int[] serializeItem = new int[11]{newItem.id, newItem.q, newItem.exp, newItem.tier, newItem.corrupted, newItem.aspect[0], newItem.aspect[1], newItem.aspect[2], newItem.aspectLvl[0], newItem.aspectLvl[1], newItem.aspectLvl[2]};
				if(Network.isServer)
				{
					GameObject clone = (GameObject)Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position, Quaternion.identity, 0);
					clone.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, serializeItem);
				}
				else
				{
					GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, serializeItem, MenuScript.player.transform.position);
				}
				
				// Each further item is built, serialized and sent the same way; only id, quantity,
				// experience and tier change.
				newItem = new Item(UnityEngine.Random.Range(400, 406), 1, 999999, 1, 0, new int[3], new int[3]);
				serializeItem = new int[11]{newItem.id, newItem.q, newItem.exp, newItem.tier, newItem.corrupted, newItem.aspect[0], newItem.aspect[1], newItem.aspect[2], newItem.aspectLvl[0], newItem.aspectLvl[1], newItem.aspectLvl[2]};
				if(Network.isServer)
				{
					GameObject clone = (GameObject)Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position, Quaternion.identity, 0);
					clone.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, serializeItem);
				}
				else
				{
					GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, serializeItem, MenuScript.player.transform.position);
				}
				
				newItem = new Item(UnityEngine.Random.Range(739, 739), 1, 999999, 1, 0, new int[3], new int[3]);
				serializeItem = new int[11]{newItem.id, newItem.q, newItem.exp, newItem.tier, newItem.corrupted, newItem.aspect[0], newItem.aspect[1], newItem.aspect[2], newItem.aspectLvl[0], newItem.aspectLvl[1], newItem.aspectLvl[2]};
				if(Network.isServer)
				{
					GameObject clone = (GameObject)Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position, Quaternion.identity, 0);
					clone.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, serializeItem);
				}
				else
				{
					GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, serializeItem, MenuScript.player.transform.position);
				}
				
				newItem = new Item(UnityEngine.Random.Range(839, 839), 1, 999999, 1, 0, new int[3], new int[3]);
				serializeItem = new int[11]{newItem.id, newItem.q, newItem.exp, newItem.tier, newItem.corrupted, newItem.aspect[0], newItem.aspect[1], newItem.aspect[2], newItem.aspectLvl[0], newItem.aspectLvl[1], newItem.aspectLvl[2]};
				if(Network.isServer)
				{
					GameObject clone = (GameObject)Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position, Quaternion.identity, 0);
					clone.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, serializeItem);
				}
				else
				{
					GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, serializeItem, MenuScript.player.transform.position);
				}
				
				newItem = new Item(52, 999, 0, GetRandomTier(), 0, new int[3], new int[3]);
				serializeItem = new int[11]{newItem.id, newItem.q, newItem.exp, newItem.tier, newItem.corrupted, newItem.aspect[0], newItem.aspect[1], newItem.aspect[2], newItem.aspectLvl[0], newItem.aspectLvl[1], newItem.aspectLvl[2]};
				if(Network.isServer)
				{
					GameObject clone = (GameObject)Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position, Quaternion.identity, 0);
					clone.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, serializeItem);
				}
				else
				{
					GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, serializeItem, MenuScript.player.transform.position);
				}
			}

			// Cancel is ignored while dead or while the player is beaming. The first match wins:
			// close open menus (also leaving a conversation), else leave a conversation, else
			// start leaving combat mode, else leave build mode, else open the pause menu.
			if(Input.GetButtonDown("Cancel") && !dead && !PlayerScript.beaming)
			{
				if (inventoryOpen)
				{
					CloseAllMenus();
					if(talking)
					{
						StartCoroutine(ExitTalking());
					}
				}
				else if(talking)
				{
					StartCoroutine(ExitTalking());
				}
				else if (combatMode)
				{
					StartCoroutine(ExitCombatMode());
				}
				else if(buildMode)
				{
					ExitBuildMode();
				}
				else
				{
					PauseMenu();
				}
				// This check runs after whichever branch fired, so build mode is also left when an
				// open menu or a conversation took the press.
				if(buildMode)
				{
					ExitBuildMode();
				}
			}

			// Inventory does nothing while paused or dead. Combat mode is left first, with
			// exitingcombatmode raised for the coroutine. Build mode then takes priority over the
			// menu, so the press that leaves build mode does not also open the inventory.
			if(Input.GetButtonDown("Inventory") && !pausing && !dead)
			{
				if (combatMode)
				{
					exitingcombatmode = true;
					StartCoroutine(ExitCombatMode());
				}
				if(buildMode)
				{
					ExitBuildMode();
				}
				else if (inventoryOpen)
				{
					CloseAllMenus();
				}
				else
				{
					// Opening ends any conversation and starts the exp bar refresh. It copies the
					// current name into both name text fields and refreshes stats, all before
					// inventoryOpen is set. Then it shows the main inventory page and hides the
					// story menu.
					if(talking)
					{
						StartCoroutine(ExitTalking());
					}
					StartCoroutine(RefreshExpBar());
					txtName[0].text = Menuu.curName + "";
					txtName[1].text = txtName[0].text;
					
					RefreshStats();
					inventoryOpen = true;
					GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"), Menuu.soundLevel/10.0f);
					inventoryMain.SetActive(true);
					menuStory.SetActive(false);
				}
			}

			// While paused, only pause-menu buttons react; the whole not-paused block below,
			// including combat entry and build actions, is skipped.
			if(pausing) // 当游戏处于暂停状态时
			{
				if(Input.GetMouseButtonDown(0)) // 点击鼠标左键时
				{
					ray = Camera.main.ScreenPointToRay(Input.mousePosition); // 从主摄像机位置发射一条射线穿过鼠标爆发点
					if(Physics.Raycast(ray, out hit, 5.0f)) // 射线检测到任何碰撞体时
					{
						switch(hit.transform.gameObject.name) // 判断触发的物体名称
						{
							case "bResume": // 当触发“继续游戏”按钮时
								GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bHit"), Menuu.soundLevel/10.0f);
								// Resuming restores Time.timeScale to 1 before hiding the pause
								// menu and clearing pausing.
								Time.timeScale = 1;
								menuPause.SetActive(false);
								pausing = false;
								break;
							case "bOptions": // 当触发“选项”按钮时
								GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bHit"), Menuu.soundLevel/10.0f);
								Options();
								break;
							case "bQuit": // 当触发“退出”按钮时
								GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bHit"), Menuu.soundLevel/10.0f);
								// The saving screen is shown before Quit runs.
								savingGameMenu.SetActive(true);
								Quit();
								break;
							case "bHigherM": // 提升音乐音量
								// The volume buttons pass 1 to raise and 0 to lower.
								ChangeMusic(1);
								break;
							case "bLowerM": // 降低音乐音量
								ChangeMusic(0);
								break;
							case "bHigherS": // 提升音效音量
								ChangeSound(1);
								break;
							case "bLowerS": // 降低音效音量
								ChangeSound(0);
								break;
							case "bFullscreen": // 全屏切换
								Fullscreen();
								break;
						}
					}
				}
			}
			else
			{
				// Inventory left clicks cast a 7-unit ray against every layer. The hit object's
				// layer decides the action: 16 handles slots, 17 drops the held item, and any
				// other layer is a named button.
				if(Input.GetMouseButtonDown(0) && inventoryOpen)
				{
					ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					if(Physics.Raycast(ray, out hit,7.0f))
					{
						if(hit.transform.gameObject.layer == 16) // “物品层”中的物体
						{
							// Storage is paged at 30 slots per page, so slot 5 on curStoragePage 2
							// maps to storage[65]. With an item in hand: a matching id combines
							// when stackable (id below 300, or 2000 and up) and otherwise swaps.
							// An empty slot takes the item, and a different item swaps.
							if(hit.transform.gameObject.tag == "storage")
							{
								slotID = int.Parse(hit.transform.gameObject.name);
								int storageSlot = slotID + ((30) * curStoragePage);
								if(holdingItem.id != 0)
								{
									if(storage[storageSlot].id == holdingItem.id)
									{
										if(holdingItem.id < 300 || holdingItem.id >= 2000)
										{
											CombineItemStorage(slotID);
										}
										else
										{
											SwapItemStorage(slotID);
										}
									}
									else if(storage[storageSlot].id == 0)
									{
										print("放置物品至贮存处");
										PlaceItemStorage(slotID);
									}
									else
									{
										SwapItemStorage(slotID);
									}
								}
								else
								{
									if(storage[storageSlot].id != 0)
									{
										// With an empty hand, a plain click picks the storage item
										// up and a shift-click runs the transfer coroutine.
										// Clicking an empty slot only logs.
										if(!shifting)
										{
											SelectItemStorage(slotID);
										}
										else
										{
											StartCoroutine(ShiftClickStorage(slotID));
										}
									}
									else
									{
										print("贮存处中无物品");
									}
								}
							}
							else if(hit.transform.gameObject.tag == "stat")
							{
								
							}
							else if(hit.transform.gameObject.tag == "sd")
							{
								// Ship droid slots upgrade one level per click, up to level 5. The
								// price is that of the next level, so at level 2 it is
								// GetDroidCost(3). Credits are removed before the level rises and
								// the droid and gatherer displays refresh. Without enough credits,
								// Error(3) is shown.
								slotID = int.Parse(hit.transform.gameObject.name);
								if(shipDroid[slotID] < 5)
								{
									int cost = GetDroidCost(shipDroid[slotID]+1);
									if(GetCredits() >= cost)
									{
										RemoveCredits(cost);
										shipDroid[slotID]+=1;
										RefreshShipDroids();
										RefreshGatherers();
									}
									else
									{
										Error(3);
									}
								}
							}
							else if(hit.transform.gameObject.tag == "gather")
							{
								// Gather slots only give items out: every branch with an item in
								// hand ends in Error(0). With an empty hand, a plain click picks
								// the item up, and a shift-click transfers it only while the
								// gather menu is showing.
								slotID = int.Parse(hit.transform.gameObject.name);
								if(holdingItem.id != 0) // 当我们持有物品时
								{
									if(gatherStorage[slotID].id == holdingItem.id) // 如果我们试图将相同的物品放到相同的哪个
									{
										if(holdingItem.id < 300 || holdingItem.id >= 2000)
										{
											Error(0);
										}
										else
										{
											Error(0);
										}
									}
									else if(storage[slotID].id == 0) // 如果那个位置为空的话，
									{
										Error(0);
									}
									else // 如果物槽中有物品
									{
										Error(0);
									}
								}
								else // 如果没有持有物品
								{
									if(gatherStorage[slotID].id != 0) // 点击位置时
									{
										if(!shifting)
										{
											SelectItemGather(slotID); // 条件满足则将鼠标保持该物品
										}
										else if(menuGather.activeSelf)
										{
											StartCoroutine(ShiftClickGather(slotID));
										}
									}
								}
							}
							else if(hit.transform.gameObject.tag == "recipe")
							{
								// A recipe click quick-crafts an unlocked recipe from the current
								// page. craftType 0 asks GetRecipeUnlocked0, while craftType 1
								// reads recipeUnlocked1 directly. Either way, crafting starts only
								// with an empty hand, or when the hand holds the same recipe item
								// with an id below 300 so the result can stack onto it.
								slotID = int.Parse(hit.transform.gameObject.name);
								print("点击配方");
								if(craftType == 0)
								{
									if(GetRecipeUnlocked0(curRecipePage, slotID) == 1)
									{
										print("配方解锁成功");
										Item recipeItem = GetRecipeItem(curRecipePage, slotID);
										if(holdingItem.id == 0 || (holdingItem.id == recipeItem.id && holdingItem.id < 300))
										{
											StartCoroutine(QuickCraft(recipeItem.id, recipeItem.q));
										}
									}
								}
								else if(craftType == 1)
								{
									if(recipeUnlocked1[curRecipePage, slotID] == 1)
									{
										print("配方解锁成功");
										Item recipeItem = GetRecipeItem(curRecipePage, slotID);
										if(holdingItem.id == 0 || (holdingItem.id == recipeItem.id && holdingItem.id < 300))
										{
											StartCoroutine(QuickCraft(recipeItem.id, recipeItem.q));
										}
									}
								}
							}
							else if(hit.transform.gameObject.tag == "craft")
							{
								// craftType 0 accepts held ids 101 to 199 into an empty slot or as
								// a swap, each time only if CanPlaceCraft agrees. A same-id click
								// combines stackables and swaps others. An empty-hand click picks
								// the item up, or, with shift held and the craft menu open, runs
								// the shift transfer.
								if(craftType == 0)
								{
									print("点击装备锻造炉");
									slotID = int.Parse(hit.transform.gameObject.name);
									if(holdingItem.id != 0) // 当我们持有物品时
									{
										if(craft[slotID].id == holdingItem.id) // 如果我们试图将相同的物品放到相同的哪个
										{
											if(holdingItem.id < 300 || holdingItem.id >= 2000)
											{
												CombineItemCraft(slotID); // 如果是MM的话，将物品进行组合
											}
											else
											{
												if(CanPlaceCraft(holdingItem.id))
												{
													SwapItemCraft(slotID); // 否则，将物品互换成位置
												}
											}
										}
										else if(craft[slotID].id == 0) // 如果那个位置为空的话，
										{
											if(holdingItem.id > 100 && holdingItem.id < 200 && CanPlaceCraft(holdingItem.id))
											{
												PlaceItemCraft(slotID); // 将物品放到那个位置
											}
										}
										else // 如果物槽中有物品，将持有的物品与那个物品互换
										{
											if(holdingItem.id > 100 && holdingItem.id < 200)
											{
												if(CanPlaceCraft(holdingItem.id))
												{
													SwapItemCraft(slotID);
												}
											}
										}
									}
									else // 如果没有持有物品
									{
										if(craft[slotID].id != 0) // 点击位置时
										{
											print("选择物品进行制作："+shifting+"  menuCraft:"+menuCraft.activeSelf);
											if(!shifting)
											{
												SelectItemCraft(slotID); // 条件满足则将鼠标保持该物品
											}
											else if(shifting && menuCraft.activeSelf)
											{
												StartCoroutine(ShiftClickCraft(slotID));
											}
										}
										else // 如果那个位置没有物品
										{
											print("无制作物品");
										}
									}
								}
								else if(craftType == 1)
								{
									// craftType 1 follows the same rules as craftType 0, except
									// that the accepted range is ids 11 to 39.
									slotID = int.Parse(hit.transform.gameObject.name);
									if(holdingItem.id != 0) // 当我们持有物品时
									{
										if(craft[slotID].id == holdingItem.id) // 如果我们试图将相同的物品放到相同的哪个
										{
											if(holdingItem.id < 300 || holdingItem.id >= 2000)
											{
												CombineItemCraft(slotID); // 如果是MM的话，将物品进行组合
											}
											else
											{
												if(CanPlaceCraft(holdingItem.id))
												{
													SwapItemCraft(slotID); // 否则，将物品互换成位置
												}
											}
										}
										else if(craft[slotID].id == 0) // 如果那个位置为空的话，
										{
											if(holdingItem.id > 10 && holdingItem.id < 40 && CanPlaceCraft(holdingItem.id))
											{
												PlaceItemCraft(slotID); // 将物品放到那个位置
											}
										}
										else // 如果物槽中有物品，将持有的物品与那个物品互换
										{
											if(holdingItem.id > 10 && holdingItem.id < 40)
											{
												if(CanPlaceCraft(holdingItem.id))
												{
													SwapItemCraft(slotID);
												}
											}
										}
									}
									else // 如果没有持有物品
									{
										if(craft[slotID].id != 0) // 点击位置时
										{
											if(!shifting)
											{
												SelectItemCraft(slotID); // 条件满足则将鼠标保持该物品
											}
											else if(shifting && menuCraft.activeSelf)
											{
												StartCoroutine(ShiftClickCraft(slotID));
											}
										}
										else // 如果那个位置没有物品
										{
											print("无制作物品");
										}
									}
								}
								else if(craftType == 2)
								{
									// craftType 2 ignores slot 1 entirely. With an item in hand,
									// the listed ids and the ranges 750 to 799 and 850 to 899 are
									// never placed. Otherwise slot 0 takes an item from the listed
									// id ranges only while empty, and slot 2 takes ids 89 to 91
									// only while empty; occupied slots are never swapped here.
									slotID = int.Parse(hit.transform.gameObject.name);
									if(slotID != 1)
									{
										if(holdingItem.id != 0) // 当我们持有物品时
										{
											if(holdingItem.id != 449 && holdingItem.id != 448 && holdingItem.id != 598 && holdingItem.id != 648 && holdingItem.id != 347 &&
											   holdingItem.id != 712 && holdingItem.id != 713 && holdingItem.id != 714 && holdingItem.id != 812 && holdingItem.id != 725 && holdingItem.id != 726 &&
											   !(holdingItem.id>=750 && holdingItem.id<800) && !(holdingItem.id>=850 && holdingItem.id<900))
											{
												if(slotID == 0 && ((holdingItem.id >= 1000 && holdingItem.id < 1006 && craft[0].id == 0) ||
													(holdingItem.id >= 450 && holdingItem.id < 456 && craft[0].id == 0) ||
													(holdingItem.id >= 500 && holdingItem.id < 506 && craft[0].id == 0) ||
													(holdingItem.id >= 600 && holdingItem.id < 612 && craft[0].id == 0) ||
													(holdingItem.id >= 550 && holdingItem.id < 562 && craft[0].id == 0) ||
													(holdingItem.id >= 350 && holdingItem.id < 362 && craft[0].id == 0) ||
													(holdingItem.id >= 400 && holdingItem.id < 412 && craft[0].id == 0) ||
													(holdingItem.id >= 300 && holdingItem.id < 312 && craft[0].id == 0)||(
													holdingItem.id >= 700 && holdingItem.id < 900 && craft[0].id == 0)))
												{
													// Slot 0 also needs the item's level, computed from
													// its exp by GetItemLevel, to be at least 10. A
													// lower level logs the level and exp and shows
													// Error(12).
													if(GetItemLevel(holdingItem.exp) >= 10)
													{
														PlaceItemCraft(slotID);
													}
													else
													{
														print("物品等级为"+GetItemLevel(holdingItem.exp)+"经验值："+holdingItem.exp);
														Error(12);
													}
												}
												else if(slotID == 2 && holdingItem.id >= 89 && holdingItem.id < 92 && craft[2].id == 0)
												{
													PlaceItemCraft(slotID);
												}
											}
										}
										else // 如果没有持有物品
										{
											if(craft[slotID].id != 0) // 点击位置时
											{
												if(!shifting)
												{
													SelectItemCraft(slotID); // 条件满足则将鼠标保持该物品
												}
												else if(shifting && menuCraft.activeSelf)
												{
													StartCoroutine(ShiftClickCraft(slotID));
												}
											}
											else // 如果那个位置没有物品
											{
												print("无制作物品");
											}
										}
									}
								}
							}
							else if(hit.transform.gameObject.tag == "alchemy")
							{
								// Alchemy slots share the craft array. Held ids below 100 can be
								// placed or swapped if CanPlaceCraft agrees. An empty-hand click
								// always picks the item up, with no shift transfer.
								print("点击炼金炉");
								slotID = int.Parse(hit.transform.gameObject.name);
								if(holdingItem.id != 0) // 当我们持有物品时
								{
									if(craft[slotID].id == holdingItem.id) // 如果我们试图将相同的物品放到相同的哪个
									{
										if(holdingItem.id < 300 || holdingItem.id >= 2000)
										{
											CombineItemCraft(slotID); // 如果是MM的话，将物品进行组合
										}
										else
										{
											if(CanPlaceCraft(holdingItem.id))
											{
												SwapItemCraft(slotID); // 否则，将物品互换成位置
											}
										}
									}
									else if(craft[slotID].id == 0 && holdingItem.id < 100 && CanPlaceCraft(holdingItem.id)) // 如果那个位置为空的话，
									{
										PlaceItemCraft(slotID); // 将物品放到那个位置
									}
									else // 如果物槽中有物品，将持有的物品与那个物品互换
									{
										if(holdingItem.id < 100 && CanPlaceCraft(holdingItem.id))
										{
											SwapItemCraft(slotID);
										}
									}
								}
								else // 如果没有持有物品
								{
									if(craft[slotID].id != 0) // 点击位置时
									{
										print("选择物品进行制作");
										SelectItemCraft(slotID); // 条件满足则将鼠标保持该物品
									}
									else // 如果那个位置没有物品
									{
										print("无制作物品"); 
									}
								}
							}
							else if(hit.transform.gameObject.tag == "mod")
							{
								// Mod slots hold only ids 300 to 999. Anything else in hand is
								// ignored, and with an empty hand only an item in that range is
								// picked up.
								slotID = int.Parse(hit.transform.gameObject.name);
								if(holdingItem.id != 0) // 当我们持有物品时
								{
									if(holdingItem.id < 300 || holdingItem.id >= 1000)
									{
										// 不做任何动作
									}
									else if(modSlot[slotID].id == 0) // 如果那个位置为空的话
									{
										PlaceItemMod(slotID); // 将物品放到那个位置
									}
									else // 如果物槽中有物品，将持有的物品与那个物品互换
									{
										SwapItemMod(slotID);
									}
								}
								else // 如果没有持有物品
								{
									if(modSlot[slotID].id >= 300 && modSlot[slotID].id < 1000)
									{
										SelectItemMod(slotID); // 条件满足则将鼠标保持该物品
									}
								}
							}
							else if(hit.transform.gameObject.tag == "quest")
							{
								// Type 1 quests take deliveries of their thingID. Example: with 10
								// needed, 7 delivered and 5 in hand, 7+5 reaches 10, so 3 leave
								// the hand, 2 stay held and the count is set to 10. With only 2 in
								// hand, the count becomes 9 and the hand is emptied.
								slotID = int.Parse(hit.transform.gameObject.name);
								if(quest[slotID].type == 1)
								{
									if(quest[slotID].thingID == holdingItem.id) // 如果我们试图将相同的物品放到相同的哪个
									{
											if(quest[slotID].numberOf2 < quest[slotID].numberOf)
											{
												if(quest[slotID].numberOf2+holdingItem.q >= quest[slotID].numberOf)
												{
													GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/questp"), Menuu.soundLevel/10.0f);
													Instantiate(Resources.Load("clickBurst"), new Vector3(inventoryQuestIcon[slotID].transform.position.x, inventoryQuestIcon[slotID].transform.position.y, 0), Quaternion.identity);
													holdingItem.q-=quest[slotID].numberOf-quest[slotID].numberOf2;
													quest[slotID].numberOf2 = quest[slotID].numberOf;
													RefreshHoldingSlot();
													RefreshQuestProgress();
												}
												else
												{
													GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/glitter"), Menuu.soundLevel/10.0f);
													quest[slotID].numberOf2+=holdingItem.q;
													holdingItem = EmptyItem();
													RefreshQuestProgress();
													RefreshHoldingSlot();
												}
											}
									}
									else if(holdingItem.id == 0)
									{
										// A quest whose delivered count equals its required count
										// can be picked up with an empty hand. Type 2 quests take
										// no deliveries and allow only this pickup.
										print(quest[slotID]+" "+quest[slotID].numberOf2);
										if(quest[slotID].numberOf == quest[slotID].numberOf2)
										{
											SelectItemQuest(slotID); // 条件满足则将鼠标保持该物品
										}
									}
								}
								else if(quest[slotID].type == 2)
								{
									if(holdingItem.id == 0)
									{
										print(quest[slotID]+" "+quest[slotID].numberOf2);
										if(quest[slotID].numberOf == quest[slotID].numberOf2)
										{
											SelectItemQuest(slotID); // 条件满足则将鼠标保持该物品
										}
									}
								}
							}
							else if(hit.transform.gameObject.tag == "planet")
							{
								// Selecting a planet needs uses left, or -1 for unlimited; at
								// exactly 0 uses nothing changes. The selector moves to the
								// planet's guard x and y, keeping its own z. The planet model
								// takes the mat/planet material for that index and replays its
								// animation, and the name, enemy level and uses texts are filled
								// in pairs.
								slotID = int.Parse(hit.transform.gameObject.name);
								if(portalUses[slotID] > 0 || portalUses[slotID] == -1)
								{
									GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"), Menuu.soundLevel/10.0f);
									planetSelector.transform.position = new Vector3(planetGuard[slotID].transform.position.x, planetGuard[slotID].transform.position.y, planetSelector.transform.position.z);
									curPlanet = slotID;
									planetObj.GetComponent<Renderer>().material = (Material)Resources.Load("mat/planet"+curPlanet);
									planetObj.GetComponent<Animation>().Play();
									txtPlanetName[0].text = ""+GetPlanetName(curPlanet);
									txtPlanetName[1].text = txtPlanetName[0].text;
									txtHostile[0].text = "敌人等级"+GetPlanetHostile(curPlanet);
									txtHostile[1].text = txtHostile[0].text;
									if(portalUses[curPlanet] > 0)
									{
										txtPortalUses[0].text = "传送门使用："+portalUses[curPlanet];
										txtPortalUses[1].text = txtPortalUses[0].text;
									}
									else if(portalUses[curPlanet] == -1)
									{
										txtPortalUses[0].text = "传送门使用：无限";
										txtPortalUses[1].text = txtPortalUses[0].text;
									}
								}
							}
							else if(hit.transform.gameObject.tag == "combat")
							{
								// Combat chip slots store bare ids. Clicking with the same id does
								// nothing, an empty slot takes the chip, and a different chip
								// swaps. An empty hand picks the chip up.
								slotID = int.Parse(hit.transform.gameObject.name);
								if(holdingItem.id != 0) // 当我们持有物品时
								{
									if(combatChips[slotID] == holdingItem.id) // 如果我们试图将相同的物品放到相同的哪个
									{
										// do nothing
									}
									else if(combatChips[slotID] == 0) // 如果那个位置为空的话
									{
										PlaceCombatChip(slotID); // 将物品放到那个位置
									}
									else // 如果物槽中有物品，将持有的物品与那个物品互换
									{
										SwapCombatChip(slotID);
									}
								}
								else // 如果没有持有物品
								{
									if(combatChips[slotID] != 0) // 点击位置时
									{
										SelectCombatChip(slotID); // 条件满足则将鼠标保持该物品
									}
								}
							}
							else // 当点击玩家物品时
							{
								// Plain inventory slots first serve three click modes, each acting
								// only with an empty hand. Emblem forging needs at least 10 of an
								// item with an id below 37. Trashing refuses ids 51 and 52 and
								// slots 36 and up, and prisming takes ids 86 to 88. A slot that
								// fails its test calls that mode's method and clears its again
								// flag instead.
								slotID = int.Parse(hit.transform.gameObject.name);
								if(emblemForging)
								{
									if(holdingItem.id == 0)
									{
										if(inventory[slotID].q >= 10 && inventory[slotID].id < 37)
										{
											ForgeEmblem(slotID);
										}
										else
										{
											EmblemForging();
											emblemAgain = false;
										}
									}
								}
								else if(trashing)
								{
									if(holdingItem.id == 0)
									{
										if(inventory[slotID].id != 52 && inventory[slotID].id != 51 && slotID < 36)
										{
											TrashItem(slotID);
										}
										else
										{
											Trasher();
											trashAgain = false;
										}
									}
								}
								else if(prisming)
								{
									if(holdingItem.id == 0)
									{
										if(inventory[slotID].id > 85 && inventory[slotID].id < 89)
										{
											PrismItem(slotID);
										}
										else
										{
											Prismer();
											prismAgain = false;
										}
									}
								}
								else if(holdingItem.id != 0) // 当我们持有物品时
								{
									// Outside those modes the usual rules apply: a same id
									// combines stackables or swaps, an empty slot takes the item,
									// and anything else swaps. With an empty hand, a plain click
									// picks up. A shift-click sends the item to storage if that
									// menu is showing, else to crafting if the craft menu is
									// showing and CanPlaceCraft accepts it.
									if(inventory[slotID].id == holdingItem.id) // 如果我们试图将相同的物品放到相同的哪个
									{
										if(holdingItem.id < 300 || holdingItem.id >= 2000)
										{
											CombineItem(slotID); // 如果是MM的话，将物品进行组合
										}
										else
										{
											SwapItem(slotID); // 否则，将物品互换成位置
										}
									}
									else if(inventory[slotID].id == 0) // 如果那个位置为空的话，
									{
										PlaceItem(slotID); // 将物品放到那个位置
									}
									else // 如果物槽中有物品，将持有的物品与那个物品互换
									{
										SwapItem(slotID);
									}
								}
								else // 如果没有持有物品
								{
									if(inventory[slotID].id != 0) // 点击位置时
									{
										if(!shifting)
										{
											SelectItem(slotID); // 条件满足则将鼠标保持该物品
										}
										else if(menuStorage.activeSelf)
										{
											StartCoroutine(ShiftClick(slotID));
										}
										else if(menuCraft.activeSelf && CanPlaceCraft(inventory[slotID].id))
										{
											StartCoroutine(ShiftClick2(slotID));
										}
									}
								}
							}// 其他检测到的物体
						}
						else if(hit.transform.gameObject.layer == 17)
						{
							// Layer 17 drops the held item. droppingItem is set before DropItem,
							// so later clicks skip the call while it stays true; nothing in Update
							// clears it.
							if(holdingItem.id != 0)
							{
								if(!droppingItem)
								{
									droppingItem = true;
									DropItem();
								}
							}
						}
						else // 其他层的物体
						{
							switch(hit.transform.gameObject.name) // 判断触发的物体名称
							{
								// bRecipe2 runs CraftCheck before switching from the recipe list
								// back to the craft menu; bRecipe refreshes the list before
								// showing it.
								case "bRecipe2":
									CraftCheck();
									menuRecipe.SetActive(false);
									menuCraft.SetActive(true);
									break;
								case "bRecipe":
									RefreshRecipe();
									menuCraft.SetActive(false);
									menuRecipe.SetActive(true);
									break;
								case "bRecUp":
									RecipeUp();
									break;
								case "bRecDown":
									RecipeDown();
									break;
								case "bPlanetTele":
									PlanetTele();
									break;
								case "bChallenge":
									ChallengeUp();
									break;
								case "bStorageU":
									UpgradeStorage();
									break;
								case "bShuffle":
									Shuffle();
									break;
								// page0 to page11 pass their number to SelectPage.
								case "page0":
									SelectPage(0);
									break;
								case "page1":
									SelectPage(1);
									break;
								case "page2":
									SelectPage(2);
									break;
								case "page3":
									SelectPage(3);
									break;
								case "page4":
									SelectPage(4);
									break;
								case "page5":
									SelectPage(5);
									break;
								case "page6":
									SelectPage(6);
									break;
								case "page7":
									SelectPage(7);
									break;
								case "page8":
									SelectPage(8);
									break;
								case "page9":
									SelectPage(9);
									break;
								case "page10":
									SelectPage(10);
									break;
								case "page11":
									SelectPage(11);
									break;
								// The emblem, trash and prism buttons toggle their modes only with
								// an empty hand, and each clears its matching again flag.
								case "bEmblem":
									if(holdingItem.id == 0)
									{
										EmblemForging();
										emblemAgain = false;
									}
									break;
								case "bTrasher":
									if(holdingItem.id == 0)
									{
										Trasher();
										trashAgain = false;
									}
									break;
								case "bPrism":
									if(holdingItem.id == 0)
									{
										Prismer();
										prismAgain = false;
									}
									break;
								// All three craft buttons play the click sound and then make the
								// same Craft call.
								case "bCraft":
									GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bHit"), Menuu.soundLevel/10.0f);
									Craft();
									break;
								case "bCraftAlch":
									GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bHit"), Menuu.soundLevel/10.0f);
									Craft();
									break;
								case "bCraftCook":
									GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bHit"), Menuu.soundLevel/10.0f);
									Craft();
									break;
								// bAddMod0 to bAddMod2 pass their index to AddMod; bb0 to bb4 pass
								// theirs to SelectArenaBoss.
								case "bAddMod0":
									GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bHit"), Menuu.soundLevel/10.0f);
									AddMod(0);
									break;
								case "bAddMod1":
									GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bHit"), Menuu.soundLevel/10.0f);
									AddMod(1);
									break;
								case "bAddMod2":
									GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bHit"), Menuu.soundLevel/10.0f);
									AddMod(2);
									break;
								case "bb0":
									SelectArenaBoss(0);
									break;
								case "bb1":
									SelectArenaBoss(1);
									break;
								case "bb2":
									SelectArenaBoss(2);
									break;
								case "bb3":
									SelectArenaBoss(3);
									break;
								case "bb4":
									SelectArenaBoss(4);
									break;
								// Clicking any other named object leaves each active click mode.
								// Forging, trashing and prisming are checked independently, so
								// every active one is closed.
								default:
									if(emblemForging)
									{
										EmblemForging();
										emblemAgain = false;
									}
									if(trashing)
									{
										Trasher();
										trashAgain = false;
									}
									if(prisming)
									{
										Prismer();
										prismAgain = false;
									}
									break;
							}
						}
					}
				}
				else if(Input.GetMouseButtonDown(0)) // 当我们按下鼠标左键时
				{

					// With the inventory closed, a left click in build mode places the selected
					// block from inventory[curBlockSlot], as long as any remain.
					if(buildMode)
					{
						if(inventory[curBlockSlot].q > 0)
						{
							// The hover position is truncated to whole units and mapped to a 64 by
							// 64 grid of cells. For x 10.7, snapX is 10 and the column is
							// (10+62)/4 = 18. snapX 193 gives column 63, and 194 gives 64, which
							// the bounds check rejects.
							int snapX = (int)(hoverBuild.transform.position.x);
							int snapY = (int)(hoverBuild.transform.position.y);
							int wCoord = (snapX+62)/4;
							int hCoord = (snapY+62)/4;
							if(wCoord < 64 && wCoord >= 0 && hCoord < 64 && hCoord >= 0)
							{
								// Block ids pick the target grid in this order: 2200 to 2299 go to
								// the wall grid through WallManager, any other id of 2100 or more
								// goes to the special grid, and 2000 to 2099 go to the main grid.
								// Ids below 2000 place nothing. Each placement sends x, y and id,
								// refreshes the hover preview and spends one block; when the stack
								// runs out it leaves build mode and resets the preview.
								if(curBlockID >= 2200 && curBlockID < 2300) // wallz
								{								
									if(chunkWorldWall.grid[wCoord,hCoord] == 0) // 空气
									{
										int[] msg = new int[3]{snapX, snapY, curBlockID};
										WallManager.SendMessage("PlaceTile", msg);
										hoverBuild.SendMessage("刷新");
										GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/emblem"), Menuu.soundLevel/10.0f);
										inventory[curBlockSlot].q-=1;
										RefreshSlot(curBlockSlot);
										if(inventory[curBlockSlot].q <= 0 && buildMode)
										{
											ExitBuildMode();
											hoverSprite.GetComponent<Renderer>().material = (Material)Resources.Load("mat/trans");
											curBlockID = 0;
										}
									}
								}
								else if(curBlockID >= 2100 || curBlockID >= 2400)
								{
									// Special blocks need both the main and the special cell to be
									// empty. Id 2107 is refused with Error(11) while gatherer is
									// set.
									if(chunkWorld.gridSpecial[wCoord,hCoord] == 0 && chunkWorld.grid[wCoord,hCoord] == 0) // 空气
									{
										if(curBlockID == 2107 && gatherer)
										{
											Error(11);
										}
										else
										{
											int[] msg = new int[3]{snapX, snapY, curBlockID};
											TileManager.SendMessage("PlaceTileSpecial", msg);
											hoverBuild.SendMessage("刷新");
											GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/emblem"), Menuu.soundLevel/10.0f);
											inventory[curBlockSlot].q-=1;
											RefreshSlot(curBlockSlot);
											if(inventory[curBlockSlot].q <= 0 && buildMode)
											{
												ExitBuildMode();
												hoverSprite.GetComponent<Renderer>().material = (Material)Resources.Load("mat/trans");
												curBlockID = 0;
											}
										}
									}
								}
								else if(curBlockID >= 2000 && chunkWorld.grid[wCoord,hCoord] == 0 && chunkWorld.gridSpecial[wCoord,hCoord] == 0) // 当我们要在一个空气区域放置方块
								{
									int[] msg = new int[3]{snapX, snapY, curBlockID};
									TileManager.SendMessage("PlaceTile", msg);
									hoverBuild.SendMessage("刷新");
									GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/emblem"), Menuu.soundLevel/10.0f);
									inventory[curBlockSlot].q-=1;
									RefreshSlot(curBlockSlot);
									if(inventory[curBlockSlot].q <= 0 && buildMode)
									{
										ExitBuildMode();
										hoverSprite.GetComponent<Renderer>().material = (Material)Resources.Load("mat/trans");
										curBlockID = 0;
									}
								}
							}
						}
					}
					else
					{
						// Outside build mode, the droid activation from the top of Update also
						// fires on a left click. World buttons are then matched by name with a
						// 7-unit ray.
						if(hoveringobj && !dead)
						{
							if(!activated[0] && inventory[42].id >= 1000)
							{
								ActivateDroid(0);
							}
							else if(!activated[1] && inventory[43].id >= 1000)
							{
								ActivateDroid(1);
							}
							else if(!activated[2] && inventory[44].id >= 1000)
							{
								ActivateDroid(2);
							}
						}
						ray = Camera.main.ScreenPointToRay(Input.mousePosition); // 从主摄像机位置发射一条射线穿过鼠标爆发点
						if(Physics.Raycast(ray, out hit, 7.0f)) // 射线检测到任何碰撞体时
						{
							switch(hit.transform.gameObject.name) // 判断触发的物体名称
							{
								case "bMainMenu":
									SelectedOption();
									GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bHit"), Menuu.soundLevel/10.0f);
									MainMenu();
									break;
								case "bClone":
									SelectedOption();
									GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bHit"), Menuu.soundLevel/10.0f);
									Clone();
									break;
								case "bAccept":
									menuUnlocked.SetActive(false);
									break;
								// Chest buttons p0 to p5 select their index and spawn the pclicky
								// effect at the button's x and y on z 0. They send Clicky without
								// requiring a receiver, so a button without that method raises no
								// error.
								case "p0":
									SelectChest(0);
									Instantiate(Resources.Load("pclicky"), new Vector3(hit.transform.position.x,hit.transform.position.y, 0), Quaternion.identity);
									hit.transform.gameObject.SendMessage("Clicky", SendMessageOptions.DontRequireReceiver);
									break;
								case "p1":
									SelectChest(1);
									Instantiate(Resources.Load("pclicky"), new Vector3(hit.transform.position.x,hit.transform.position.y, 0), Quaternion.identity);
									hit.transform.gameObject.SendMessage("Clicky", SendMessageOptions.DontRequireReceiver);
									break;
								case "p2":
									SelectChest(2);
									Instantiate(Resources.Load("pclicky"), new Vector3(hit.transform.position.x,hit.transform.position.y, 0), Quaternion.identity);
									hit.transform.gameObject.SendMessage("Clicky", SendMessageOptions.DontRequireReceiver);
									break;
								case "p3":
									SelectChest(3);
									Instantiate(Resources.Load("pclicky"), new Vector3(hit.transform.position.x,hit.transform.position.y, 0), Quaternion.identity);
									hit.transform.gameObject.SendMessage("Clicky", SendMessageOptions.DontRequireReceiver);									
									break;
								case "p4":
									SelectChest(4);
									Instantiate(Resources.Load("pclicky"), new Vector3(hit.transform.position.x,hit.transform.position.y, 0), Quaternion.identity);
									hit.transform.gameObject.SendMessage("Clicky", SendMessageOptions.DontRequireReceiver);									
									break;
								case "p5":
									SelectChest(5);
									Instantiate(Resources.Load("pclicky"), new Vector3(hit.transform.position.x,hit.transform.position.y, 0), Quaternion.identity);
									hit.transform.gameObject.SendMessage("Clicky", SendMessageOptions.DontRequireReceiver);									
									break;
								// While MenuTalking.isWriting is true, a click on the dialogue box
								// is forwarded to menuTalking as Click. Otherwise Talk continues
								// with the stored talkNpc, talkTopic and talkLine.
								case "talking":
									if(MenuTalking.isWriting)
									{
										menuTalking.SendMessage("Click");
									}
									else
									{
										Talk(talkNpc,talkTopic,talkLine);
									}
									break;
								case "bChoice0":
									SelectChoice(0);
									break;
								case "bChoice1":
									SelectChoice(1);
									break;
								case "bChoice2":
									SelectChoice(2);
									break;
							}
						}
					}
				}
				// Pushing the attack axis below -0.5 enters combat mode, without the inventory[36]
				// and combatSwitching checks that the button path applies. combatMode is set
				// before the coroutine starts, so this fires only once.
				if(Input.GetAxis("攻击") < -0.5 && !combatMode)
				{
					combatMode = true;
					StartCoroutine(EnterCombatMode());
				}

				// Right click or the CombatMode button acts only when no open menu, combat switch,
				// death, conversation, item use or beamed state blocks it.
				if(Input.GetMouseButtonDown(1) || Input.GetButtonDown("CombatMode"))
				{
					if(!inventoryOpen && !combatSwitching && !dead && !talking && !usingItem && !PlayerScript.beamed)
					{
						if(buildMode)
						{
							// Removal uses the same cell mapping as placement and clears one layer
							// per click, in this order: the main tile, then the special tile, then
							// the wall.
							int snapX = (int)(hoverBuild.transform.position.x);
							int snapY = (int)(hoverBuild.transform.position.y);
							int wCoord = (snapX+62)/4;
							int hCoord = (snapY+62)/4;
							if(wCoord < 64 && wCoord >= 0 && hCoord < 64 && hCoord >= 0)
							{
								if(chunkWorld.grid[wCoord,hCoord] != 0) // 当方块存在于搭建区域时 
								{
									int[] msg = new int[2]{snapX, snapY};
									TileManager.SendMessage("DestroyTile", msg);
									hoverBuild.SendMessage("刷新");
									GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/emblem"), Menuu.soundLevel/10.0f);
								}
								else if(chunkWorld.gridSpecial[wCoord,hCoord] != 0) // 当方块存在于搭建区域时 
								{
									int[] msg = new int[2]{snapX, snapY};
									TileManager.SendMessage("DestroyTileSpecial", msg);
									hoverBuild.SendMessage("刷新");
									GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/emblem"), Menuu.soundLevel/10.0f);
								}
								else if(chunkWorldWall.grid[wCoord,hCoord] != 0) // 当方块存在于搭建区域时 
								{
									int[] msg = new int[2]{snapX, snapY};
									WallManager.SendMessage("DestroyTile", msg);
									hoverBuild.SendMessage("刷新");
									GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/emblem"), Menuu.soundLevel/10.0f);
								}
							}
						}
						else
						{
							// combatSwitching stays set for the started coroutine. Entering needs
							// an item in inventory slot 36; when there is none, the flag is
							// cleared here because no coroutine was started.
							combatSwitching = true;
							if(combatMode)
							{
								StartCoroutine(ExitCombatMode());
							}
							else if(inventory[36].id!=0)
							{
								combatMode = true;
								StartCoroutine(EnterCombatMode());
							}
							else
							{
								combatSwitching = false;
							}
						}
					}
					else if(inventoryOpen)
					{
						// With the inventory open, right clicks act on layer-16 slots with a
						// 5-unit ray. Slots tagged stat, sd, quest, planet, recipe or combat are
						// ignored.
						ray = Camera.main.ScreenPointToRay(Input.mousePosition);
						if(Physics.Raycast(ray, out hit,5.0f))
						{
							if(hit.transform.gameObject.layer == 16) // “物品层”中的物体
							{
								
								if(hit.transform.gameObject.tag == "storage")
								{
									slotID = int.Parse(hit.transform.gameObject.name);
									int storageSlot = slotID + ((30) * curStoragePage);
									if(holdingItem.id != 0) // when you're holding an item
									{
										// Right clicks move single units. A held stackable drops
										// one into an empty slot or onto the same id below 9999,
										// and otherwise swaps. A non-stackable is placed or
										// swapped whole.
										if(holdingItem.id < 300 || holdingItem.id >= 2000)
										{
											if(storage[storageSlot].id == 0 || (storage[storageSlot].id == holdingItem.id && storage[storageSlot].q<9999))
											{
												PlaceOneItemStorage(slotID);
											}
											else
											{
												SwapItemStorage(slotID);
											}
										}
										else
										{
											if(storage[storageSlot].id == 0)
											{
												PlaceItemStorage(slotID); 
											}
											else
											{
												SwapItemStorage(slotID);
											}
										}
									}
									else
									{
										// With an empty hand, a stackable is split and anything
										// else is picked up. An empty slot has id 0, which is
										// below 300, so it also goes to the split call.
										if(storage[storageSlot].id < 300 || storage[storageSlot].id >= 2000)
										{
											SplitItemStorage(slotID);
										}
										else
										{
											SelectItemStorage(slotID);
										}
									}
								}
								else if(hit.transform.gameObject.tag == "stat")
								{
									
								}
								else if(hit.transform.gameObject.tag == "sd")
								{
									
								}
								else if(hit.transform.gameObject.tag == "quest")
								{
									
								}
								else if(hit.transform.gameObject.tag == "mod")
								{
									// Mod slots behave as they do for a left click.
									slotID = int.Parse(hit.transform.gameObject.name);
									if(holdingItem.id != 0) // 当我们持有物品时
									{
										if(holdingItem.id < 300 || holdingItem.id >= 1000)
										{
											// 不做任何动作
										}
										else if(modSlot[slotID].id == 0) // 如果那个位置为空的话
										{
											PlaceItemMod(slotID); // 将物品放到那个位置
										}
										else // 如果物槽中有物品，将持有的物品与那个物品互换
										{
											SwapItemMod(slotID);
										}
									}
									else // 如果没有持有物品
									{
										if(modSlot[slotID].id >= 300 && modSlot[slotID].id < 1000)
										{
											SelectItemMod(slotID); // 条件满足则将鼠标保持该物品
										}
									}
								}
								else if(hit.transform.gameObject.tag == "gather")
								{
									// Gather slots still refuse every held item with Error(0). An
									// empty-hand right click picks up through SelectItemGather
									// without checking the slot.
									slotID = int.Parse(hit.transform.gameObject.name);
									if(holdingItem.id != 0) // 当我们持有物品时
									{
										if(holdingItem.id < 300 || holdingItem.id >= 2000)
										{
											if(gatherStorage[slotID].id == 0 || (gatherStorage[slotID].id == holdingItem.id && gatherStorage[slotID].q<9999))
											{
												Error(0);
											}
											else
											{
												Error(0);
											}
										}
										else
										{
											if(gatherStorage[slotID].id == 0)
											{
												Error(0);
											}
											else
											{
												Error(0);
											}
										}
									}
									else
									{
										SelectItemGather(slotID);
									}
								}
								else if(hit.transform.gameObject.tag == "craft")
								{
									slotID = int.Parse(hit.transform.gameObject.name);
									if(holdingItem.id != 0) // 当我们持有物品时
									{
										// Only held stackables that CanPlaceCraft accepts act
										// here, and only for ids 101 to 199. One unit goes into an
										// empty or same-id slot below 9999, and otherwise the
										// items swap; a held non-stackable does nothing.
										if(holdingItem.id < 300 || holdingItem.id >= 2000)
										{
											if(CanPlaceCraft(holdingItem.id))
											{
												if(craft[slotID].id == 0 || (craft[slotID].id == holdingItem.id && craft[slotID].q<9999))
												{
													if(holdingItem.id > 100 && holdingItem.id < 200)
													{
														PlaceOneItemCraft(slotID);
													}
												}
												else
												{
													if(holdingItem.id > 100 && holdingItem.id < 200 && CanPlaceCraft(holdingItem.id))
													{
														SwapItemCraft(slotID);
													}
												}
											}
										}
									}
									else
									{
										// With an empty hand, items outside 300 to 1999 are split
										// in slots 0 to 2 and picked up otherwise, so slot 3 and
										// above are always picked up whole.
										if(!(craft[slotID].id>=300 && craft[slotID].id < 2000) && slotID < 3)
										{
											SplitItemCraft(slotID);
										}
										else
										{
											SelectItemCraft(slotID);
										}

									}
								}
								else if(hit.transform.gameObject.tag == "planet")
								{
									
								}
								else if(hit.transform.gameObject.tag == "recipe")
								{
									
								}
								else if(hit.transform.gameObject.tag == "combat")
								{

								}
								else // 当点击玩家物品时
								{
									// Player slots follow the storage rules: place one or swap for
									// stackables, place or swap whole for other items, and split
									// or pick up with an empty hand.
									slotID = int.Parse(hit.transform.gameObject.name);
									if(holdingItem.id != 0) // 当我们持有物品时
									{
										if(holdingItem.id < 300 || holdingItem.id >= 2000)
										{
											if(inventory[slotID].id == 0 || (inventory[slotID].id == holdingItem.id && inventory[slotID].q<9999))
											{
												PlaceOneItem(slotID);
											}
											else
											{
												SwapItem(slotID);
											}
										}
										else
										{
											if(inventory[slotID].id == 0)
											{
												PlaceItem(slotID); // 将物品放到那个位置
											}
											else
											{
												SwapItem(slotID);
											}
										}
									}
									else
									{
										if(inventory[slotID].id < 300 || inventory[slotID].id >= 2000)
										{
											SplitItem(slotID);
										}
										else
										{
											SelectItem(slotID);
										}
									}
								} // 其他检测到的物体
							}
						}
					}
				}
				
			}
		}
	}
}
