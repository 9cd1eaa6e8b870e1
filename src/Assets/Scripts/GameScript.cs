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
    private void PlanetTele()
    {
        if (!planetTeleing && curPlanetTrue != curPlanet)
        {
            RefreshChallengeButton();

            Vector3 wtsp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Instantiate(Resources.Load("clickBurst"), new Vector3(wtsp.x, wtsp.y, 0), Quaternion.identity);

            planetTeleing = true;
            if (Network.isServer)
            {
                ChangePortal(curPlanet, challengeLevel);
                if (portalUses[curPlanet] != -1)
                {
                    portalUses[curPlanet]--;
                    PlayerPrefs.SetInt("portalUses" + curPlanet, portalUses[curPlanet]);
                }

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
            curPlanetTrue = curPlanet;
        }
    }

    private IEnumerator PlanetTel()
    {
        yield return new WaitForSeconds(0.5f);
        planetTeleing = false;
    }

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

    [RPC]
    private void EPICTEXT(int txtNumber)
    {
        if (!menuDeathing)
        {
            StartCoroutine(EnterTalking2());
            Talk(99, txtNumber, 0);
        }
    }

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

        for (int i = 0; i < 6; i++)
        {
            txtPlayerStat[i].transform.localScale = new Vector3(0.004f, 0.004f, 1.00f);
        }
    }

    private void CheckCheat()
    {
        if (cheatstring == "01012")
        {
            GetComponent<AudioSource>()
                .PlayOneShot((AudioClip) Resources.Load("Au/glitter"), Menuu.soundLevel / 10);
            var item = new Item(Random.Range(1030, 1031), 1, 0, GetRandomTier(), 0, new int[3], new int[3]);
            int[] jsonItem = {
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
                spawn.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, jsonItem);
            }
            else
            {
                GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, jsonItem,
                MenuScript.player.transform.position);
            }

            cheatstring = string.Empty;
        }
        else if (cheatstring == "22201")
        {
            GetComponent<AudioSource>()
                .PlayOneShot((AudioClip) Resources.Load("Au/glitter"), Menuu.soundLevel / 10);
            var item = new Item(Random.Range(47, 48), 1, 0, GetRandomTier(), 0, new int[3], new int[3]);
            int[] jsonItem = {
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
                spawn.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, jsonItem);
            }
            else
            {
                GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, jsonItem,
                MenuScript.player.transform.position);
            }

            cheatstring = string.Empty;
        }

        if (cheatstring.Length > 10)
        {
            cheatstring = string.Empty;
        }
    }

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

        int newMusicLevel = (int) Menuu.musicLevel;
        int newSoundLevel = (int) Menuu.soundLevel;
        PlayerPrefs.SetInt("musicLevel", newMusicLevel);
        PlayerPrefs.SetInt("soundLevel", newSoundLevel);
        loopBox.SendMessage("UpdateVolume");
        RefreshAudio();
    }

    private void RefreshAudio()
    {
        txtMusic[0].text = "" + Menuu.musicLevel;
        txtMusic[1].text = txtMusic[0].text;
        txtSound[0].text = "" + Menuu.soundLevel;
        txtSound[1].text = txtSound[0].text;
    }
}
