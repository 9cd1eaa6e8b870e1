/*
 * Handles the planet travel menu, the inventory-backed currency counts, the error popups, the menu
 * reset, two typed item codes and the sound level setting for GameScript. PlanetTele sends the
 * portal change to the server, spends one portal use and toggles the planet menu through Planets.
 * Planets fills that menu from the per-planet arrays. The Get and Remove methods all scan the same
 * 45 inventory slots, each for one item id, and Remove calls RefreshSlot for each slot it changes.
 * CloseAllMenus is the shared teardown that Planets uses when its menu is already open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PreviewLabs;
using System;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public partial class GameScript : MonoBehaviour
{
    /// <summary>
    /// Travels to the selected planet. The guard needs both no travel within the last half second
    /// and a selection (curPlanet) that differs from the last planet travelled to (curPlanetTrue).
    /// A second click on the same planet or a quick double click therefore does nothing.
    /// </summary>
    private void PlanetTele()
    {
        if (!planetTeleing && curPlanetTrue != curPlanet)
        {
            RefreshChallengeButton();

            Vector3 mousePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Instantiate(Resources.Load("clickBurst"), new Vector3(mousePoint.x, mousePoint.y, 0), Quaternion.identity);

            // Set before any network call, so a re-entry in the same frame is blocked. PlanetTel
            // clears it 0.5 seconds later.
            planetTeleing = true;
            // The server runs ChangePortal directly, while a client sends it to the server as an
            // RPC. Both branches then do the same local bookkeeping.
            if (Network.isServer)
            {
                ChangePortal(curPlanet, challengeLevel);
                // A stored value of -1 means unlimited uses and is never decremented. Any other
                // count drops by one and is saved under "portalUses" plus the planet index, for
                // example "portalUses3" for planet 3.
                if (portalUses[curPlanet] != -1)
                {
                    portalUses[curPlanet]--;
                    PlayerPrefs.SetInt("portalUses" + curPlanet, portalUses[curPlanet]);
                }

                // Planets toggles the menu, so if the planet menu is open this call closes it
                // through CloseAllMenus.
                Planets();
            }
            else
            {
                GetComponent<NetworkView>().RPC("ChangePortal", RPCMode.Server, curPlanet, challengeLevel);
                if (portalUses[curPlanet] != -1)
                {
                    portalUses[curPlanet]--;
                    PlayerPrefs.SetInt("portalUses" + curPlanet, portalUses[curPlanet]);
                }

                Planets();
            }

            StartCoroutine(PlanetTel());
            // Recorded after the coroutine starts, so it is the value that the guard above
            // compares against on the next call.
            curPlanetTrue = curPlanet;
        }
    }

    /// <summary>
    /// Debounce timer for PlanetTele. It waits 0.5 seconds before allowing another travel.
    /// </summary>
    private IEnumerator PlanetTel()
    {
        yield return new WaitForSeconds(0.5f);
        planetTeleing = false;
    }

    /// <summary>
    /// Toggles the planet menu. If the menu is already visible, it closes every menu. Otherwise it
    /// refreshes the whole menu from the per-planet arrays and opens it.
    /// </summary>
    public void Planets()
    {
        if (menuPlanets.activeSelf)
        {
            CloseAllMenus();
        }
        else
        {
            // Paints each of the 26 guard markers with planetGuardMat when that planet has at
            // least one relic, and with planetMat otherwise.
            for (int i = 0; i < 26; i++)
            {
                if (planetRelics[i] > 0)
                {
                    planetGuard[i].GetComponent<Renderer>().material = planetGuardMat;
                }
                else
                {
                    planetGuard[i].GetComponent<Renderer>().material = planetMat;
                }
            }
            // Moves the selector over the current planet's marker in x and y but keeps its own z,
            // so its draw depth is unchanged.
            planetSelector.transform.position = new Vector3(planetGuard[curPlanet].transform.position.x, planetGuard[curPlanet].transform.position.y, planetSelector.transform.position.z);
            planetObj.GetComponent<Renderer>().material = (Material)Resources.Load("mat/planet" + curPlanet);
            // Each label exists as a pair, and index 1 always copies index 0, so only index 0
            // needs to be built.
            txtPlanetName[0].text = "" + GetPlanetName(curPlanet);
            txtPlanetName[1].text = txtPlanetName[0].text;
            txtHostile[0].text = "敌人等级" + GetPlanetHostile(curPlanet);
            txtHostile[1].text = txtHostile[0].text;
            // Shows -1 as the unlimited text instead of the raw number.
            if (portalUses[curPlanet] == -1)
            {
                txtPortalUses[0].text = "传送门使用：无限";
            }
            else
            {
                txtPortalUses[0].text = "传送门使用：" + portalUses[curPlanet];
            }
            txtPortalUses[1].text = txtPortalUses[0].text;
            txtRelics[0].text = "遗物：" + planetRelics[curPlanet];
            txtRelics[1].text = txtRelics[0].text;
            RefreshChallengeButton();
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"), Menuu.soundLevel / 10);
            // Hides the main inventory before showing the planet menu, and sets inventoryOpen so
            // that other code treats a menu as open.
            inventoryMain.SetActive(false);
            menuPlanets.SetActive(true);
            inventoryOpen = true;
        }
    }

    /// <summary>
    /// Maps planet indices 0 to 12 to their display names. Any other index returns an empty string.
    /// </summary>
    private string GetPlanetName(int n)
    {
        string planetName = string.Empty;
        switch (n)
        {
            case 0: planetName = "荒凉峡谷"; break;
            case 1: planetName = "深邃丛林"; break;
            case 2: planetName = "空荡洞窟"; break;
            case 3: planetName = "蘑菇镇"; break;
            case 4: planetName = "古老废墟"; break;
            case 5: planetName = "折磨大陆"; break;
            case 6: planetName = "冻原"; break;
            case 7: planetName = "熔火峭壁"; break;
            case 8: planetName = "机械城"; break;
            case 9: planetName = "恶魔裂隙"; break;
            case 10: planetName = "耳语树林"; break;
            case 11: planetName = "旧土"; break;
            case 12: planetName = "禁忌竞技场"; break;
        }
        return planetName;
    }

    /// <summary>
    /// Maps a planet index to the enemy level shown in the menu. Index 8 and any index outside 0 to
    /// 12 both return 0, so the two cases look the same.
    /// </summary>
    private int GetPlanetHostile(int n)
    {
        int hostile = 0;
        switch (n)
        {
            case 0: hostile = 1; break;
            case 1: hostile = 2; break;
            case 2: hostile = 3; break;
            case 3: hostile = 4; break;
            case 4: hostile = 6; break;
            case 5: hostile = 7; break;
            case 6: hostile = 8; break;
            case 7: hostile = 10; break;
            case 8: hostile = 0; break;
            case 9: hostile = 20; break;
            case 10: hostile = 15; break;
            case 11: hostile = 1; break;
            case 12: hostile = 20; break;
        }
        return hostile;
    }

    /// <summary>
    /// Adds up the quantity of every one of the 45 slots whose id is 49, so stacks spread over
    /// several slots are combined. The four methods below do the same for ids 59, 52, 51 and 57.
    /// </summary>
    public int GetBadges()
    {
        int c = 0;
        for (int i = 0; i < 45; i++)
        {
            if (inventory[i].id == 49)
            {
                c += inventory[i].q;
            }
        }
        return c;
    }
    public int GetTrophies()
    {
        int c = 0;
        for (int i = 0; i < 45; i++)
        {
            if (inventory[i].id == 59)
            {
                c += inventory[i].q;
            }
        }
        return c;
    }

    public int GetCredits()
    {
        int c = 0;
        for (int i = 0; i < 45; i++)
        {
            if (inventory[i].id == 52)
            {
                c += inventory[i].q;
            }
        }
        return c;
    }
    public int GetFragments()
    {
        int c = 0;
        for (int i = 0; i < 45; i++)
        {
            if (inventory[i].id == 51)
            {
                c += inventory[i].q;
            }
        }
        return c;
    }
    public int GetScraps()
    {
        int c = 0;
        for (int i = 0; i < 45; i++)
        {
            if (inventory[i].id == 57)
            {
                c += inventory[i].q;
            }
        }
        return c;
    }

    /// <summary>
    /// Takes cost units of id 49 from the slots in index order. A slot smaller than the remaining
    /// cost is emptied and the loop continues. A slot that exactly matches is emptied and the loop
    /// stops. A larger slot is reduced and the loop stops. Example: slots holding 3 and 5 with cost
    /// 6 leave the first slot empty and the second at 2. The total owned is not checked first;
    /// GetBadges gives it.
    /// </summary>
    public void RemoveBadges(int cost)
    {
        for (int i = 0; i < 45; i++)
        {
            if (inventory[i].id == 49)
            {
                if (cost - inventory[i].q > 0)
                {
                    cost -= inventory[i].q;

                    inventory[i] = EmptyItem();
                    RefreshSlot(i);
                }
                else if (cost - inventory[i].q == 0)
                {
                    inventory[i] = EmptyItem();
                    RefreshSlot(i);
                    break;
                }
                else
                {
                    inventory[i].q -= cost;
                    RefreshSlot(i);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Same slot-by-slot removal as RemoveBadges, for id 51.
    /// </summary>
    public void RemoveFragments(int cost)
    {
        for (int i = 0; i < 45; i++)
        {
            if (inventory[i].id == 51)
            {
                if (cost - inventory[i].q > 0)
                {
                    cost -= inventory[i].q;

                    inventory[i] = EmptyItem();
                    RefreshSlot(i);
                }
                else if (cost - inventory[i].q == 0)
                {
                    inventory[i] = EmptyItem();
                    RefreshSlot(i);
                    break;
                }
                else
                {
                    inventory[i].q -= cost;
                    RefreshSlot(i);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Same slot-by-slot removal as RemoveBadges, for id 57.
    /// </summary>
    public void RemoveScraps(int cost)
    {
        for (int i = 0; i < 45; i++)
        {
            if (inventory[i].id == 57)
            {
                if (cost - inventory[i].q > 0)
                {
                    cost -= inventory[i].q;

                    inventory[i] = EmptyItem();
                    RefreshSlot(i);
                }
                else if (cost - inventory[i].q == 0)
                {
                    inventory[i] = EmptyItem();
                    RefreshSlot(i);
                    break;
                }
                else
                {
                    inventory[i].q -= cost;
                    RefreshSlot(i);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Same slot-by-slot removal as RemoveBadges, for id 52.
    /// </summary>
    public void RemoveCredits(int cost)
    {
        for (int i = 0; i < 45; i++)
        {
            if (inventory[i].id == 52)
            {
                if (cost - inventory[i].q > 0)
                {
                    cost -= inventory[i].q;

                    inventory[i] = EmptyItem();
                    RefreshSlot(i);
                }
                else if (cost - inventory[i].q == 0)
                {
                    inventory[i] = EmptyItem();
                    RefreshSlot(i);
                    break;
                }
                else
                {
                    inventory[i].q -= cost;
                    RefreshSlot(i);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Same slot-by-slot removal as RemoveBadges, for id 59.
    /// </summary>
    public void RemoveTrophies(int cost)
    {
        for (int i = 0; i < 45; i++)
        {
            if (inventory[i].id == 59)
            {
                if (cost - inventory[i].q > 0)
                {
                    cost -= inventory[i].q;

                    inventory[i] = EmptyItem();
                    RefreshSlot(i);
                }
                else if (cost - inventory[i].q == 0)
                {
                    inventory[i] = EmptyItem();
                    RefreshSlot(i);
                    break;
                }
                else
                {
                    inventory[i].q -= cost;
                    RefreshSlot(i);
                    break;
                }
            }
        }
    }

    private void Hivemind()
    {
        if (Network.isServer)
        {
            int chance = Random.Range(0, 7);
            if (chance == 0)
            {
                hivemindCounter++;
                if (hivemindCounter >= 3)
                {
                    GetComponent<NetworkView>().RPC("BOSS", RPCMode.All, 1);

                    Network.Instantiate(Resources.Load("e/hivemind"),
                        new Vector3(MenuScript.player.transform.position.x,
                            MenuScript.player.transform.position.y + 75, 0), Quaternion.identity, 0);
                    hivemindCounter = -500;
                }
                else if (hivemindCounter >= 2)
                {
                    GetComponent<NetworkView>().RPC("EPICTEXT", RPCMode.All, 2);
                }
                else if (hivemindCounter >= 1)
                {
                    GetComponent<NetworkView>().RPC("EPICTEXT", RPCMode.All, 1);
                }
            }
        }
    }

    /// <summary>
    /// Runs on every peer. The dialog opens only while the death menu is not showing.
    /// </summary>
    [RPC]
    private void EPICTEXT(int txtNumber)
    {
        if (!menuDeathing)
        {
            StartCoroutine(EnterTalking2());
            Talk(99, txtNumber, 0);
        }
    }

    /// <summary>
    /// Shows a floating error message near the player, or near the world origin if there is no
    /// player. Codes 0, 2, 3, 6 and 12 place it 10 units right and 4 up. Codes 7 to 11 place it 1
    /// unit down. Any other code shows an empty message at the unshifted position.
    /// </summary>
    public void Error(int code)
    {
        string msg = string.Empty;
        Vector3 pos = new Vector3(0, 0, 0);
        if (MenuScript.player)
        {
            pos = MenuScript.player.transform.position;
        }
        switch (code)
        {
            case 0:
                msg = "不能放置于此！";
                pos = new Vector3(pos.x + 10, pos.y + 4, 0);
                break;
            case 2:
                msg = "不能放入此栏位！";
                pos = new Vector3(pos.x + 10, pos.y + 4, 0);
                break;
            case 3:
                msg = "资金不足！";
                pos = new Vector3(pos.x + 10, pos.y + 4, 0);
                break;
            case 6:
                msg = "材料不足！";
                pos = new Vector3(pos.x + 10, pos.y + 4, 0);
                break;
            case 7:
                msg = "买不起！";
                pos = new Vector3(pos.x, pos.y - 1, 0);
                break;
            case 8:
                msg = "世界碎片不足！";
                pos = new Vector3(pos.x, pos.y - 1, 0);
                break;
            case 9:
                msg = "只能在飞船上建造！";
                pos = new Vector3(pos.x, pos.y - 1, 0);
                break;
            case 10:
                msg = "金属废料不足！";
                pos = new Vector3(pos.x, pos.y - 1, 0);
                break;
            case 11:
                msg = "船上已有船只机器人！";
                pos = new Vector3(pos.x, pos.y - 1, 0);
                break;
            case 12:
                msg = "装备需要达到10级！";
                pos = new Vector3(pos.x + 10, pos.y + 4, 0);
                break;
        }
        GameObject txt = (GameObject)Instantiate(Resources.Load("txtError"), pos, Quaternion.identity);
        txt.SendMessage("InitError", msg);
    }

    /// <summary>
    /// Shared teardown for all menus. Build mode is exited first, then every menu panel and the
    /// hover item are hidden. While the emblem forge, trasher or prism flag is set, its own method
    /// is called.
    /// </summary>
    private void CloseAllMenus()
    {
        if (buildMode)
        {
            ExitBuildMode();
        }

        inventoryOpen = false;
        menuPlanets.SetActive(false);
        menuCombat.SetActive(false);
        skillBar.SetActive(false);
        GetComponent<AudioSource>().PlayOneShot((AudioClip) Resources.Load("Au/invClose"), Menuu.soundLevel / 10);

        inventoryMain.SetActive(false);
        menuStorage.SetActive(false);

        menuQuest.SetActive(false);
        menuGearMods.SetActive(false);
        menuBook.SetActive(false);
        menuEmblemForge.SetActive(false);
        menuTrasher.SetActive(false);
        menuPrism.SetActive(false);
        menuGather.SetActive(false);
        menuStory.SetActive(false);
        hoverItem.SetActive(false);
        menuCraft.SetActive(false);
        menuRecipe.SetActive(false);
        emblemAgain = false;
        curRecipePage = 0;

        if (emblemForging)
        {
            EmblemForging();
        }

        if (trashing)
        {
            Trasher();
        }

        if (prisming)
        {
            Prismer();
        }

        // An item still held on the cursor is dropped, as are the items in the craft and mod
        // slots, so that closing a menu does not leave items unplaced.
        if (holdingItem.id != 0)
        {
            DropItem();
        }
        DropCraftItems();
        DropModItems();
        crafting = false;
        canCraft = false;
        if (talking)
        {
            StartCoroutine(ExitTalking());
        }

        // Resets the six player stat labels to a scale of 0.004.
        for (int i = 0; i < 6; i++)
        {
            txtPlayerStat[i].transform.localScale = new Vector3(0.004f, 0.004f, 1.00f);
        }
    }

    /// <summary>
    /// Checks the typed code buffer against two fixed codes. Each match spawns one item at the
    /// player and clears the buffer.
    /// </summary>
    private void CheckCheat()
    {
        if (cheatstring == "01012")
        {
            GetComponent<AudioSource>()
                .PlayOneShot((AudioClip) Resources.Load("Au/glitter"), Menuu.soundLevel / 10);
            // Unity's integer Random.Range excludes its maximum, so this always yields id 1030;
            // the second code below likewise always yields 47. Only the tier comes from
            // GetRandomTier.
            var item = new Item(Random.Range(1030, 1031), 1, 0, GetRandomTier(), 0, new int[3], new int[3]);
            // Flattens the item into 11 ints in the order id, q, exp, tier, corrupted, three
            // aspects and three aspect levels. This is the array that the Init and SpawnItem RPCs
            // receive.
            int[] serializeItem = {
                item.id,
                item.q,
                item.exp,
                item.tier,
                item.corrupted,
                item.aspect[0],
                item.aspect[1],
                item.aspect[2],
                item.aspectLvl[0],
                item.aspectLvl[1],
                item.aspectLvl[2]
            };
            if (Network.isServer)
            {
                var spawn =
                    (GameObject)Network.Instantiate((GameObject) Resources.Load("i"), MenuScript.player.transform.position,
                     Quaternion.identity, 0);
                // AllBuffered keeps the Init call in the buffer, so peers who connect later also
                // receive the item data.
                spawn.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, serializeItem);
            }
            else
            {
                // A client cannot spawn a networked object itself, so it asks the server to spawn
                // the item at the player's position.
                GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, serializeItem,
                MenuScript.player.transform.position);
            }

            cheatstring = string.Empty;
        }
        else if (cheatstring == "22201")
        {
            GetComponent<AudioSource>()
                .PlayOneShot((AudioClip) Resources.Load("Au/glitter"), Menuu.soundLevel / 10);
            var item = new Item(Random.Range(47, 48), 1, 0, GetRandomTier(), 0, new int[3], new int[3]);
            int[] serializeItem = {
                item.id,
                item.q,
                item.exp,
                item.tier,
                item.corrupted,
                item.aspect[0],
                item.aspect[1],
                item.aspect[2],
                item.aspectLvl[0],
                item.aspectLvl[1],
                item.aspectLvl[2]
            };
            if (Network.isServer)
            {
                var spawn =
                    (GameObject)Network.Instantiate((GameObject) Resources.Load("i"), MenuScript.player.transform.position,
                     Quaternion.identity, 0);
                spawn.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, serializeItem);
            }
            else
            {
                GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, serializeItem,
                MenuScript.player.transform.position);
            }

            cheatstring = string.Empty;
        }

        // Clears a buffer longer than 10 characters, so keys that match no code cannot pile up.
        if (cheatstring.Length > 10)
        {
            cheatstring = string.Empty;
        }
    }

    /// <summary>
    /// An add value of 0 lowers the sound level and any other value raises it. The level wraps
    /// around within 0 to 10: lowering from 0 gives 10 and raising from 10 gives 0.
    /// </summary>
    private void ChangeSound(int add)
    {
        if (add == 0)
        {
            if (Menuu.soundLevel > 0)
            {
                Menuu.soundLevel = Menuu.soundLevel - 1;
            }
            else
            {
                Menuu.soundLevel = 10;
            }
        }
        else
        {
            if (Menuu.soundLevel < 10)
            {
                Menuu.soundLevel = Menuu.soundLevel + 1;
            }
            else
            {
                Menuu.soundLevel = 0;
            }
        }

        // Both levels are saved as ints by casting, and the loop box and labels are refreshed so
        // that the new volume applies at once.
        int newMusicLevel = (int) Menuu.musicLevel;
        int newSoundLevel = (int) Menuu.soundLevel;
        PlayerPrefs.SetInt("musicLevel", newMusicLevel);
        PlayerPrefs.SetInt("soundLevel", newSoundLevel);
        loopBox.SendMessage("UpdateVolume");
        RefreshAudio();
    }

    /// <summary>
    /// Writes the music and sound levels into both copies of each label.
    /// </summary>
    private void RefreshAudio()
    {
        txtMusic[0].text = "" + Menuu.musicLevel;
        txtMusic[1].text = txtMusic[0].text;
        txtSound[0].text = "" + Menuu.soundLevel;
        txtSound[1].text = txtSound[0].text;
    }
}
