/*
 * Switches the player between normal, talking and combat presentation, keeps hit points, energy
 * and mana inside their caps and on the HUD bars, and handles damage, revival, pausing, quitting
 * and two quest rewards. Mode changes are coroutines that play the black bars, menu and inventory
 * bar forward to enter and backward to leave, then change shared flags such as talking,
 * combatMode, exitTalking, exitingcombatmode and combatSwitching. Entering combat first leaves
 * build mode and waits for any talk exit to finish. Each combat entry or exit resends the buffered
 * "UA" RPC with the flag 1 or 0 and the dead state. Damage enters through TD, which ends by
 * redrawing the bar with UpdateHP.
 */
using UnityEngine;
using System.Collections;
public partial class GameScript : MonoBehaviour
{
    /// <summary>
    /// Shows the talking menu alone for ten seconds, without the black bars, camera zoom or cursor
    /// change that EnterTalking adds, then hides it.
    /// </summary>
    private IEnumerator EnterTalking2()
    {
        menuTalking.GetComponent<Animation>()["talkingMenu"].speed = 1f;
        menuTalking.GetComponent<Animation>().Play();
        menuTalking.SetActive(true);
        yield return new WaitForSeconds(10f);
        menuTalking.SetActive(false);
    }
    private IEnumerator EnterTalking()
    {
        // An item still held is dropped before the talk view opens.
        if (holdingItem.id != 0)
        {
            DropItem();
        }
        blackBar[0].SetActive(true);
        blackBar[1].SetActive(true);
        // Each clip is reset to forward speed 1 because ExitTalking and the combat exits leave
        // these clips at negative speeds, and without this reset they would play backwards.
        inventoryBar.GetComponent<Animation>()["actionbr"].speed = 1f;
        blackBar[0].GetComponent<Animation>()["black1"].speed = 1f;
        blackBar[1].GetComponent<Animation>()["black2"].speed = 1f;
        menuTalking.GetComponent<Animation>()["talkingMenu"].speed = 1f;
        blackBar[0].GetComponent<Animation>().Play();
        blackBar[1].GetComponent<Animation>().Play();
        menuTalking.GetComponent<Animation>().Play();
        // CameraZoom(0) here and CameraZoom(1) in ExitTalking bracket the conversation.
        StartCoroutine(CameraZoom(0));
        menuTalking.SetActive(true);
        Cursor.visible = true;
        inventoryBar.GetComponent<Animation>().Play();
        talking = true;
        yield return null;
    }
    private IEnumerator ExitTalking()
    {
        // The exitTalking flag keeps a second run from starting while one is still inside its
        // waits, so the reverse animations are not restarted halfway.
        if (!exitTalking)
        {
            exitTalking = true;
            MenuScript.player.SendMessage("CM", 1);
            blackBar[0].GetComponent<Animation>()["black1"].speed = -1f;
            // A negative speed with time moved to the clip's length plays the clip from its end
            // back to its start, undoing the entry animation.
            blackBar[0].GetComponent<Animation>()["black1"].time = blackBar[0].GetComponent<Animation>()["black1"].length;
            blackBar[1].GetComponent<Animation>()["black2"].speed = -1f;
            blackBar[1].GetComponent<Animation>()["black2"].time = blackBar[1].GetComponent<Animation>()["black2"].length;
            menuTalking.GetComponent<Animation>()["talkingMenu"].speed = -1f;
            menuTalking.GetComponent<Animation>()["talkingMenu"].time = menuTalking.GetComponent<Animation>()["talkingMenu"].length;
            inventoryBar.GetComponent<Animation>()["actionbr"].speed = -1f;
            inventoryBar.GetComponent<Animation>()["actionbr"].time = inventoryBar.GetComponent<Animation>()["actionbr"].length;
            blackBar[0].GetComponent<Animation>().Play();
            blackBar[1].GetComponent<Animation>().Play();
            menuTalking.GetComponent<Animation>().Play();
            // The exit takes about 0.35 s: 0.2 s before the camera and inventory bar follow, then
            // 0.15 s before the objects hide and both flags clear.
            yield return new WaitForSeconds(0.2f);
            StartCoroutine(CameraZoom(1));
            Cursor.visible = true;
            inventoryBar.GetComponent<Animation>().Play();
            yield return new WaitForSeconds(0.15f);
            blackBar[0].SetActive(false);
            blackBar[1].SetActive(false);
            menuTalking.SetActive(false);
            talking = false;
            exitTalking = false;
        }
    }
    private IEnumerator EnterCombatMode()
    {
        if (buildMode)
        {
            ExitBuildMode();
        }
        // Rewinds the animations of combat chips 0 to 5 so each starts from its beginning in the
        // new combat session.
        int i = 0;
        while (i < 6)
        {
            combatChipObj[i].GetComponent<Animation>().Rewind();
            i++;
        }
        if (talking)
        {
            // Yielding on the started coroutine suspends this one until ExitTalking completes, so
            // its reverse animations and flag resets do not overlap the combat entry.
            yield return StartCoroutine(ExitTalking());
        }
        MenuScript.player.SendMessage("CM", 2);
        // Volume is soundLevel divided by 10; a soundLevel of 7 plays at 0.7.
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/combat"), Menuu.soundLevel / 10f);
        blackBar[0].SetActive(true);
        blackBar[1].SetActive(true);
        inventoryBar.GetComponent<Animation>()["actionbr"].speed = 1f;
        blackBar[0].GetComponent<Animation>()["black1"].speed = 1f;
        blackBar[1].GetComponent<Animation>()["black2"].speed = 1f;
        blackBar[0].GetComponent<Animation>().Play();
        blackBar[1].GetComponent<Animation>().Play();
        // combatMode only turns true after 0.2 s, once the bars have begun to slide in.
        yield return new WaitForSeconds(0.2f);
        combatMode = true;
        StartCoroutine(CameraZoom(0));
        Cursor.visible = false;
        inventoryBar.GetComponent<Animation>().Play();
        actionCursor.SetActive(true);
        skillBar.SetActive(true);
        // Dropping the view's buffered RPCs before the new AllBuffered "UA" call means clients
        // that connect later receive the current state and not a stack of earlier calls.
        Network.RemoveRPCs(MenuScript.playerAppearance.GetComponent<NetworkView>().viewID);
        MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, new object[]
        {
            equippedIDs,
            1,
            dead
        });
        yield return new WaitForSeconds(0.15f);
        // combatSwitching is cleared only at the end of the sequence, 0.35 s after the bars start.
        combatSwitching = false;
    }
    /// <summary>
    /// Starts the animated exit; ExitCM2 and ExitCM3 apply their exits in a single call.
    /// </summary>
    public void ExitCM()
    {
        StartCoroutine(ExitCombatMode());
    }
    /// <summary>
    /// Leaves combat at once without touching the bars, inventory bar or camera; only state, sound,
    /// cursor, combat UI and the appearance RPC change.
    /// </summary>
    public void ExitCM2()
    {
        MenuScript.player.SendMessage("CM", 1);
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/combat2"), Menuu.soundLevel / 10f);
        combatMode = false;
        Cursor.visible = true;
        actionCursor.SetActive(false);
        skillBar.SetActive(false);
        Network.RemoveRPCs(MenuScript.playerAppearance.GetComponent<NetworkView>().viewID);
        MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, new object[]
        {
            equippedIDs,
            0,
            dead
        });
        combatSwitching = false;
    }
    /// <summary>
    /// Starts the reverse clips like ExitCombatMode but deactivates the bars in the same call
    /// instead of after a wait.
    /// </summary>
    public void ExitCM3()
    {
        MenuScript.player.SendMessage("CM", 1);
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/combat2"), Menuu.soundLevel / 10f);
        blackBar[0].GetComponent<Animation>()["black1"].speed = -1f;
        blackBar[0].GetComponent<Animation>()["black1"].time = blackBar[0].GetComponent<Animation>()["black1"].length;
        blackBar[1].GetComponent<Animation>()["black2"].speed = -1f;
        blackBar[1].GetComponent<Animation>()["black2"].time = blackBar[1].GetComponent<Animation>()["black2"].length;
        inventoryBar.GetComponent<Animation>()["actionbr"].speed = -1f;
        inventoryBar.GetComponent<Animation>()["actionbr"].time = inventoryBar.GetComponent<Animation>()["actionbr"].length;
        blackBar[0].GetComponent<Animation>().Play();
        blackBar[1].GetComponent<Animation>().Play();
        combatMode = false;
        StartCoroutine(CameraZoom(1));
        Cursor.visible = true;
        actionCursor.SetActive(false);
        skillBar.SetActive(false);
        inventoryBar.GetComponent<Animation>().Play();
        print("\u9000\u51fa\u6218\u6597\u6a21\u5f0f");
        Network.RemoveRPCs(MenuScript.playerAppearance.GetComponent<NetworkView>().viewID);
        MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, new object[]
        {
            equippedIDs,
            0,
            dead
        });
        blackBar[0].SetActive(false);
        blackBar[1].SetActive(false);
        combatSwitching = false;
    }
    /// <summary>
    /// Animated exit started by ExitCM.
    /// </summary>
    private IEnumerator ExitCombatMode()
    {
        // exitingcombatmode stays true from the first line until 0.1 s after combatSwitching
        // clears, about 0.35 s in all.
        exitingcombatmode = true;
        MenuScript.player.SendMessage("CM", 1);
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/combat2"), Menuu.soundLevel / 10f);
        // Speed -2 plays the clips backwards at twice normal rate, so this exit is quicker than
        // the -1 reversal in ExitTalking.
        blackBar[0].GetComponent<Animation>()["black1"].speed = -2f;
        blackBar[0].GetComponent<Animation>()["black1"].time = blackBar[0].GetComponent<Animation>()["black1"].length;
        blackBar[1].GetComponent<Animation>()["black2"].speed = -2f;
        blackBar[1].GetComponent<Animation>()["black2"].time = blackBar[1].GetComponent<Animation>()["black2"].length;
        inventoryBar.GetComponent<Animation>()["actionbr"].speed = -2f;
        inventoryBar.GetComponent<Animation>()["actionbr"].time = inventoryBar.GetComponent<Animation>()["actionbr"].length;
        blackBar[0].GetComponent<Animation>().Play();
        blackBar[1].GetComponent<Animation>().Play();
        yield return new WaitForSeconds(0.1f);
        combatMode = false;
        StartCoroutine(CameraZoom(1));
        Cursor.visible = true;
        actionCursor.SetActive(false);
        skillBar.SetActive(false);
        inventoryBar.GetComponent<Animation>().Play();
        Network.RemoveRPCs(MenuScript.playerAppearance.GetComponent<NetworkView>().viewID);
        MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, new object[]
        {
            equippedIDs,
            0,
            dead
        });
        yield return new WaitForSeconds(0.15f);
        blackBar[0].SetActive(false);
        blackBar[1].SetActive(false);
        combatSwitching = false;
        yield return new WaitForSeconds(0.1f);
        exitingcombatmode = false;
    }
    private void UpdateMaxHP()
    {
    }
    public void UpdateHP()
    {
        // Integer division drops the remainder: a final stat of 23 adds 5.
        int statBonus = GetFinalStat(0) / 4;
        // Level also halves with truncation; level 15 and stat 40 give 3 + 7 + 10 = 20.
        maxhp = 3 + playerLevel / 2 + statBonus;
        // The normal cap is 100, raised to 125 when Menuu.curAugment is 1.
        if (maxhp > 100)
        {
            if (Menuu.curAugment == 1)
            {
                if (maxhp > 125)
                {
                    maxhp = 125;
                }
            }
            else
            {
                maxhp = 100;
            }
        }
        // Augment 17 caps both maximum and current hp at 50, after the general cap has been
        // applied.
        if (Menuu.curAugment == 17)
        {
            if (maxhp > 50)
            {
                maxhp = 50;
            }
            if (hp > 50)
            {
                hp = 50;
            }
        }
        // Current hp is capped against 100 or 125 rather than against maxhp, so it may still
        // exceed maxhp; the shown value is clamped below for that reason.
        if (hp > 100)
        {
            if (Menuu.curAugment == 1)
            {
                if (hp > 125)
                {
                    hp = 125;
                }
            }
            else
            {
                hp = 100;
            }
        }
        int shownHP = hp;
        if (hp > maxhp)
        {
            shownHP = maxhp;
        }
        // Each point is 0.01 of width: 20 hp gives 0.2, and the backing bar is 0.015 wider than
        // the maximum.
        barHP.transform.localScale = new Vector3(shownHP * 0.01f, barHP.transform.localScale.y, barHP.transform.localScale.z);
        barHPback.transform.localScale = new Vector3(maxhp * 0.01f + 0.015f, barHPback.transform.localScale.y, barHPback.transform.localScale.z);
        // Both text fields receive the same string.
        this.txtHP[0].text = string.Empty + hp + "/" + maxhp;
        this.txtHP[1].text = this.txtHP[0].text;
    }
    [RPC]
    private void dVict()
    {
        print(Menuu.curAllegiance + " dVict " + allegianceQuest);
        // Runs only when curAllegiance is 0 and allegianceQuest is 9; the quest is moved to 10, so
        // a repeated call changes nothing.
        if (Menuu.curAllegiance == 0 && allegianceQuest == 9)
        {
            // choice only selects which of two item ids the drop carries; every other step is
            // identical in both branches.
            if (choice == 1)
            {
                allegianceQuest = 10;
                this.LevelUpAllegiance();
                PreviewLabs.PlayerPrefs.SetInt(Menuu.curChar + "故事线", 1);
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/glitter"), Menuu.soundLevel / 10f);
                // The drop data is an 11-element array with only the first two entries set.
                int[] dropInfo = new int[]
                {
                    2600,
                    1,
                    0,
                    0,
                    0,
                    0,
                    0,
                    0,
                    0,
                    0,
                    0
                };
                // The "i3" object is spawned at the player's position and receives its data
                // through a SendMessage to "InitL".
                GameObject drop = (GameObject)Instantiate(Resources.Load("i3"), MenuScript.player.transform.position, Quaternion.identity);
                drop.SendMessage("InitL", dropInfo);
            }
            else
            {
                allegianceQuest = 10;
                this.LevelUpAllegiance();
                PreviewLabs.PlayerPrefs.SetInt(Menuu.curChar + "故事线", 1);
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/glitter"), Menuu.soundLevel / 10f);
                int[] dropInfo = new int[]
                {
                    2601,
                    1,
                    0,
                    0,
                    0,
                    0,
                    0,
                    0,
                    0,
                    0,
                    0
                };
                GameObject drop = (GameObject)Instantiate(Resources.Load("i3"), MenuScript.player.transform.position, Quaternion.identity);
                drop.SendMessage("InitL", dropInfo);
            }
        }
    }
    [RPC]
    private void dVict1()
    {
        print(Menuu.curAllegiance + " dVict " + allegianceQuest);
        // Same guard as dVict, but with a fixed item and an extra arena unlock.
        if (Menuu.curAllegiance == 0 && allegianceQuest == 9)
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/glitter"), Menuu.soundLevel / 10f);
            int[] dropInfo = new int[]
            {
                2602,
                1,
                0,
                0,
                0,
                0,
                0,
                0,
                0,
                0,
                0
            };
            GameObject drop = (GameObject)Instantiate(Resources.Load("i3"), MenuScript.player.transform.position, Quaternion.identity);
            drop.SendMessage("InitL", dropInfo);
            allegianceQuest = 10;
            this.LevelUpAllegiance();
            PreviewLabs.PlayerPrefs.SetInt(Menuu.curChar + "故事线", 1);
            // The unlock happens once: arenaUnlocked[0] and the "arena0" pref both become 1, and a
            // second glitter sound plays.
            if (arenaUnlocked[0] == 0)
            {
                Instantiate(Resources.Load("txtF"), MenuScript.player.transform.position, Quaternion.identity);
                PreviewLabs.PlayerPrefs.SetInt("arena0", 1);
                arenaUnlocked[0] = 1;
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/glitter"), Menuu.soundLevel / 10f);
            }
        }
    }
    public void UpdateEnergy()
    {
        // Takes the larger of stats 2 and 3: level 10 with stats 8 and 12 gives 5 + 10 + 12 = 27.
        int statBonus = GetFinalStat(2);
        if (statBonus < GetFinalStat(3))
        {
            statBonus = GetFinalStat(3);
        }
        maxenergy = 5 + playerLevel + statBonus;
        if (maxenergy > 100)
        {
            maxenergy = 100;
        }
        // Energy is clamped to 0..100 and then to maxenergy, so a lowered maximum also lowers
        // current energy.
        if (energy > 100)
        {
            energy = 100;
        }
        if (energy < 0)
        {
            energy = 0;
        }
        if (energy > maxenergy)
        {
            energy = maxenergy;
        }
        barEnergy.transform.localScale = new Vector3(energy * 0.01f, barEnergy.transform.localScale.y, barHP.transform.localScale.z);
        barEnergyback.transform.localScale = new Vector3(maxenergy * 0.01f + 0.015f, barEnergyback.transform.localScale.y, barHPback.transform.localScale.z);
        this.txtEnergy[0].text = string.Empty + energy + "/" + maxenergy;
        this.txtEnergy[1].text = this.txtEnergy[0].text;
    }
    public void UpdateMana()
    {
        // Takes the larger of stats 4 and 5; level 10 with stats 6 and 3 gives 3 + 10 + 6 = 19.
        int statBonus = GetFinalStat(4);
        if (statBonus < GetFinalStat(5))
        {
            statBonus = GetFinalStat(5);
        }
        maxmana = 3 + playerLevel + statBonus;
        if (maxmana > 100)
        {
            if (Menuu.curAugment == 4)
            {
                if (maxmana > 125)
                {
                    maxmana = 125;
                }
            }
            else
            {
                maxmana = 100;
            }
        }
        // Current mana is capped at 100, or 125 with augment 4, and raised to 0 if negative,
        // before the maxmana clamp.
        if (mana > 100)
        {
            if (Menuu.curAugment == 4)
            {
                if (mana > 125)
                {
                    mana = 125;
                }
            }
            else
            {
                mana = 100;
            }
        }
        else if (mana < 0)
        {
            mana = 0;
        }
        if (mana > maxmana)
        {
            mana = maxmana;
        }
        // Augment 7 zeroes both values after every other clamp, so the bar is always empty under
        // it.
        if (Menuu.curAugment == 7)
        {
            mana = 0;
            maxmana = 0;
        }
        barMana.transform.localScale = new Vector3(mana * 0.01f, barMana.transform.localScale.y, barHP.transform.localScale.z);
        barManaback.transform.localScale = new Vector3(maxmana * 0.01f + 0.015f, barManaback.transform.localScale.y, barHPback.transform.localScale.z);
        this.txtMana[0].text = string.Empty + mana + "/" + maxmana;
        this.txtMana[1].text = this.txtMana[0].text;
    }
    private void Quit()
    {
        // onPurpose is set before the delayed save starts.
        onPurpose = true;
        StartCoroutine(Quit2());
    }
    private IEnumerator Quit2()
    {
        // A culling mask of 0 makes the main camera draw no layers; three end-of-frame waits then
        // pass before Quit3 saves and disconnects.
        Camera.main.cullingMask = 0;
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        Quit3();
    }
    private void Quit3()
    {
        print("Quit3()");
        // Audio levels are stored as ints, so fractional parts are dropped.
        PreviewLabs.PlayerPrefs.SetInt("musicLevel", (int)Menuu.musicLevel);
        PreviewLabs.PlayerPrefs.SetInt("soundLevel", (int)Menuu.soundLevel);
        Time.timeScale = 1f;
        // A dead character is saved and then erased.
        if (dead)
        {
            this.SaveGame(1);
            this.EraseCharacter(Menuu.curChar);
        }
        else
        {
            // GEARSTAT entries 0 to 5 are zeroed before the save.
            for (int i = 0; i < 6; i++)
            {
                GEARSTAT[i] = 0;
            }
            if (!inInstance)
            {
                this.SaveGame(1);
            }
            else
            {
                // Inside an instance, hp and mana are also written to their own per-character keys
                // after the save.
                this.SaveGame(1);
                PreviewLabs.PlayerPrefs.SetInt(Menuu.curChar + "生命值", hp);
                PreviewLabs.PlayerPrefs.SetInt(Menuu.curChar + "法力", mana);
            }
        }
        // A Unity object that has been destroyed tests false, so only a live player is
        // network-destroyed.
        if (MenuScript.player)
        {
            Network.Destroy(MenuScript.player);
        }
        pausing = false;
        Network.Disconnect();
    }
    /// <summary>
    /// Writes pending PlayerPrefs to storage; a call that arrives while flushing is true is
    /// skipped.
    /// </summary>
    public void Flush()
    {
        if (!flushing)
        {
            print("洗涤");
            flushing = true;
            PreviewLabs.PlayerPrefs.Flush();
            flushing = false;
        }
    }
    private void WipeInventory()
    {
        print("WipeInventory()");
        // Replaces all 45 slots with an empty Item and sets each slot's id key to 0, then resets
        // the starting-gear key and field to 0.
        for (int i = 0; i < 45; i++)
        {
            this.inventory[i] = new Item(0, 0, 0, 0, 0, new int[3], new int[3]);
            PreviewLabs.PlayerPrefs.SetInt(Menuu.curChar + string.Empty + i + "id", 0);
        }
        PreviewLabs.PlayerPrefs.SetInt(Menuu.curChar + "开始", 0);
        startingGear = 0;
    }
    private void Options()
    {
        RefreshAudio();
        // Only the stored value 1 yields the "on" label; any other value, including a missing key,
        // yields "off".
        if (PreviewLabs.PlayerPrefs.GetInt("全屏") == 1)
        {
            this.txtfullscreen[0].text = "全屏：开启";
        }
        else
        {
            this.txtfullscreen[0].text = "全屏：关闭";
        }
        this.txtfullscreen[1].text = this.txtfullscreen[0].text;
    }
    private void OnApplicationQuit()
    {
        // Unity calls this as the application closes; it saves at once through Quit3, with none of
        // the frame waits Quit2 uses.
        this.savingGameMenu.SetActive(true);
        onPurpose = true;
        this.Quit3();
    }
    private void OnServerInitialized()
    {
        dead = false;
        inventoryBar.SetActive(true);
        // Computes maxenergy the same way as UpdateEnergy so energy starts full; UpdateEnergy then
        // clamps and draws it.
        int statBonus = GetFinalStat(2);
        if (statBonus < GetFinalStat(3))
        {
            statBonus = GetFinalStat(3);
        }
        maxenergy = 5 + playerLevel + statBonus;
        energy = maxenergy;
        UpdateEnergy();
        RefreshMODS();
    }
    private void OnConnectedToServer()
    {
        // Client-side counterpart of OnServerInitialized, which also hides txtBuild.
        dead = false;
        inventoryBar.SetActive(true);
        txtBuild.SetActive(false);
        int statBonus = GetFinalStat(2);
        if (statBonus < GetFinalStat(3))
        {
            statBonus = GetFinalStat(3);
        }
        maxenergy = 5 + playerLevel + statBonus;
        energy = maxenergy;
        UpdateEnergy();
        RefreshMODS();
    }
    private void PauseMenu()
    {
        if (!pausing)
        {
            // Time is frozen only in single player; in multiplayer the pause menu opens while the
            // game keeps running.
            if (!MenuScript.selectedMultiplayer)
            {
                Time.timeScale = 0f;
            }
            pausing = true;
            // The quit label depends on inInstance.
            if (inInstance)
            {
                this.txtQuit[0].text = "不保存退出";
                this.txtQuit[1].text = this.txtQuit[0].text;
            }
            else
            {
                this.txtQuit[0].text = "保存并退出";
                this.txtQuit[1].text = this.txtQuit[0].text;
            }
            menuPause.SetActive(true);
        }
        else
        {
            // A second call resumes at time scale 1 and closes the menu.
            Time.timeScale = 1f;
            pausing = false;
            menuPause.SetActive(false);
        }
    }
    private IEnumerator CantDying()
    {
        // WaitForSeconds counts scaled time, so the window lasts 5 seconds of unpaused play.
        yield return new WaitForSeconds(5f);
        cantdying = false;
    }
    private IEnumerator Nodmg()
    {
        int n = GetPlayerLevel();
        print("\u73a9\u5bb6\u7b49\u7ea7" + n);
        // Writes the per-character "nodmg" pref as 1 when the player level is below 100; TD starts
        // this on every hit.
        if (n < 100)
        {
            PreviewLabs.PlayerPrefs.SetInt(Menuu.curChar + "nodmg", 1);
        }
        yield return null;
    }
    public void TD(int dmg)
    {
        if (!dead)
        {
            StartCoroutine(Nodmg());
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/ow"), Menuu.soundLevel / 10f);
            bool survives = false;
            // Lethal damage leaves 1 hp only if hp was above 1 and cantdying is false; hp 5 taking
            // 7 becomes 1 and opens a 5 s window in which the next lethal hit kills.
            if (hp > 1 && hp - dmg <= 0 && !cantdying)
            {
                cantdying = true;
                survives = true;
                StartCoroutine(CantDying());
            }
            else
            {
                survives = false;
            }
            hp -= dmg;
            this.moloching = false;
            // characterStat[7] adds the full damage, including any overkill.
            Menuu.characterStat[7] += dmg;
            if (hp <= 0)
            {
                if (survives)
                {
                    hp = 1;
                    // Random.Range with ints excludes the upper bound, giving 0..4, so uniform 20
                    // restores full hp one time in five.
                    if (Menuu.curUniform == 20 && Random.Range(0, 5) == 0)
                    {
                        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/phe"), Menuu.soundLevel / 10f);
                        hp = maxhp;
                    }
                }
                else
                {
                    // Death pins hp at 0 before Die runs.
                    dead = true;
                    hp = 0;
                    this.Die();
                }
            }
            this.UpdateHP();
        }
    }
    public void Revive()
    {
        hp = 1;
        dead = false;
        // The server removes the death marker directly; a client asks the server through an RPC.
        if (Network.isServer)
        {
            this.RemoveDeath();
        }
        else
        {
            GetComponent<NetworkView>().RPC("RemoveDeath", RPCMode.Server, new object[0]);
        }
        this.UpdateHP();
        MenuScript.player.GetComponent<NetworkView>().RPC("AnimE", RPCMode.All, new object[]
        {
            0
        });
        // Appearance is resent with combat flag 0 and the now false dead state.
        MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, new object[]
        {
            equippedIDs,
            0,
            dead
        });
    }
    private void UnlockSomething(int id)
    {
    }
    private void RefreshChests()
    {
        for (int i = 0; i < 6; i++)
        {
            // Each of the six chest objects is shown only while CHESTLOOT holds a positive value
            // at that chest's current depth.
            if (CHESTLOOT[i, depth[i]] > 0)
            {
                lootChestObj[i].SetActive(true);
            }
            else
            {
                lootChestObj[i].SetActive(false);
            }
        }
    }
    private void AddBonusChest()
    {
        // Random.Range(0, 5) returns 0 to 4, so the extra chest is added one time in five.
        if (Random.Range(0, 5) == 0)
        {
            this.AddChest(9999);
        }
    }
}
