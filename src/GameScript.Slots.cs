/*
 * Handles the inventory side of the game's main component. It opens the forge, prism, trash and
 * storage menus, and toggles the click modes that prism, trash or forge a slot. It redraws each
 * kind of item slot (backpack, craft, mod, storage, gather, quest and the held item), takes in
 * picked-up items and combat chips, and answers the sending object with FinalReply, either
 * directly or by RPC to the server. It also spawns dropped items through the server, moves the
 * player between the ship and instances, and levels equipped gear from experience. All of this
 * runs on the class's shared fields, above all the inventory array: slots 0 to 35 are the
 * backpack, and higher indices such as 36 to 44 are read by EXPGEAR and InitializeDroids. Ids from
 * 300 to 1999 get a tier backing icon, and AddItem and AddItemGather stack only ids outside that
 * range.
 */
using System.Collections;
using UnityEngine;

public partial class GameScript : MonoBehaviour
{
    /// <summary>
    /// Opens the crafting menu in ultimate mode (craftType 2). It swaps in the ultimate bar and
    /// menu materials, copies the same name and tip into both label pairs, and resets progress to
    /// zero by setting the bar's x scale to 0. It then sets crafting and starts the Crafting
    /// coroutine before CraftCheck runs, and finally opens the inventory panel alongside the menu.
    /// </summary>
    public void UltimateForge()
    {
        StartCoroutine(RefreshExpBar());
        craftType = 2;
        barCraft.GetComponent<Renderer>().material = (Material)Resources.Load("mat/barUlt");
        txtCraftName[0].text = "终极锻造炉";
        txtCraftName[1].text = txtCraftName[0].text;
        txtCraftTip[0].text = "将一件10级装备与任意一枚棱镜融合。";
        txtCraftTip[1].text = txtCraftTip[0].text;
        menuCraftObj.GetComponent<Renderer>().material = (Material)Resources.Load("mat/menuUltimate");
        craftValue = 0;
        barCraft.transform.localScale = new Vector3(0.0f, 0.6f, 1);
        crafting = true;
        StartCoroutine(Crafting());
        menuCraft.SetActive(true);
        CraftCheck();
        // Every sound in this file uses Menuu.soundLevel divided by 10 as its one-shot volume, so
        // a level of 10 plays at full volume.
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"), Menuu.soundLevel / 10.0f);
        inventoryMain.SetActive(true);
        inventoryOpen = true;
    }

    /// <summary>
    /// Opens the prism menu with the inventory. Stopping bbPrism's animation here clears the
    /// pulsing that Prismer starts when the prism mode is switched on.
    /// </summary>
    public void Prism()
    {
        StartCoroutine(RefreshExpBar());
        menuPrism.SetActive(true);
        bbPrism.GetComponent<Animation>().Stop();
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"), Menuu.soundLevel / 10.0f);
        inventoryMain.SetActive(true);
        inventoryOpen = true;
    }
    /// <summary>
    /// Opens the trash menu with the inventory and stops bbTrasher's animation, which Trasher plays
    /// while trash mode is on.
    /// </summary>
    public void Trash()
    {
        StartCoroutine(RefreshExpBar());
        menuTrasher.SetActive(true);
        bbTrasher.GetComponent<Animation>().Stop();
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"), Menuu.soundLevel / 10.0f);
        inventoryMain.SetActive(true);
        inventoryOpen = true;
    }
    /// <summary>
    /// Toggles prism mode. The prisming flag records the state, so calls alternate. Turning it on
    /// plays the button animation, swaps the system cursor for the prism cursor object and starts
    /// loopBox's loop sound with PlayLoops 1. Turning it off undoes each of those steps and sends
    /// Cease.
    /// </summary>
    void Prismer()
    {
        if (!prisming)
        {
            prisming = true;
            bbPrism.GetComponent<Animation>().Play();
            cursorPrism.SetActive(true);
            Cursor.visible = false;
            loopBox.gameObject.SendMessage("PlayLoops", 1);
        }
        else
        {
            prisming = false;
            bbPrism.GetComponent<Animation>().Stop();
            cursorPrism.SetActive(false);
            Cursor.visible = true;
            loopBox.SendMessage("Cease");
        }
    }
    /// <summary>
    /// Toggles trash mode in the same way as Prismer, keeping its state in trashing and using the
    /// trasher button, its cursor object and the same loopBox sound.
    /// </summary>
    void Trasher()
    {
        if (!trashing)
        {
            trashing = true;
            bbTrasher.GetComponent<Animation>().Play();
            cursorTrasher.SetActive(true);
            Cursor.visible = false;
            loopBox.gameObject.SendMessage("PlayLoops", 1);
        }
        else
        {
            trashing = false;
            bbTrasher.GetComponent<Animation>().Stop();
            cursorTrasher.SetActive(false);
            Cursor.visible = true;
            loopBox.SendMessage("Cease");
        }
    }
    /// <summary>
    /// Toggles emblem forging mode in the same way, keeping its state in emblemForging and using
    /// the emblem button and the emblem forge cursor.
    /// </summary>
    void EmblemForging()
    {
        if (!emblemForging)
        {
            emblemForging = true;
            bbEmblem.GetComponent<Animation>().Play();
            cursorEmblemForge.SetActive(true);
            Cursor.visible = false;
            loopBox.gameObject.SendMessage("PlayLoops", 1);
        }
        else
        {
            emblemForging = false;
            bbEmblem.GetComponent<Animation>().Stop();
            cursorEmblemForge.SetActive(false);
            Cursor.visible = true;
            loopBox.SendMessage("Cease");
        }
    }
    /// <summary>
    /// Turns 10 of the item in slot into one item with id plus 100. It first adds to an existing
    /// stack of that id under 9999 in the backpack (slots 0 to 35), and otherwise takes the first
    /// empty backpack slot. If neither exists, the 10 are given back.
    /// </summary>
    void ForgeEmblem(int slot)
    {
        int id = inventory[slot].id + 100;
        inventory[slot].q -= 10;
        // Refreshing right after the subtraction matters. If the stack had exactly 10, RefreshSlot
        // resets it to an empty item with id 0, so the empty-slot search below can reuse that same
        // slot, and the give-back branch is then never reached.
        RefreshSlot(slot);
        int i;
        for (i = 0; i < 36; i++)
        {
            if (inventory[i].id == id && inventory[i].q < 9999)
            {
                inventory[i].q += 1;
                break;
            }
        }
        // i ends at 36 only when the stacking loop ran to its end without a break, meaning no
        // stack of the new id had room.
        if (i == 36)
        {
            for (i = 0; i < 36; i++)
            {
                if (inventory[i].id == 0)
                {
                    inventory[i] = new Item(id, 1, 0, 0, 0, new int[3], new int[3]);
                    break;
                }
            }
        }
        // After the two loops, i below 36 is the slot that received the new item, so the sound and
        // burst effect are placed on that slot's icon.
        if (i < 36)
        {
            RefreshSlot(i);
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/emblem"), Menuu.soundLevel / 10.0f);
            Instantiate(Resources.Load("clickBurst"), new Vector3(invIcon[i].transform.position.x, invIcon[i].transform.position.y, 0), Quaternion.identity);
        }
        else
        {
            // No stack and no empty slot: the 10 taken earlier are added back, leaving the
            // inventory as it was.
            inventory[slot].q += 10;
            RefreshSlot(slot);
        }
    }
    /// <summary>
    /// Plays the sound and spawns the burst at the slot's icon position, then replaces the slot
    /// with an empty item and redraws it.
    /// </summary>
    void TrashItem(int slot)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/chesthit2"), Menuu.soundLevel / 10.0f);
        Instantiate(Resources.Load("clickBurst"), new Vector3(invIcon[slot].transform.position.x, invIcon[slot].transform.position.y, 0), Quaternion.identity);
        inventory[slot] = EmptyItem();
        RefreshSlot(slot);
    }
    /// <summary>
    /// Turns the item in slot into another item by adding 3 to its id in place. Quantity, tier, exp
    /// and aspects stay as they were. For example, id 400 becomes 403.
    /// </summary>
    void PrismItem(int slot)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/glitter"), Menuu.soundLevel / 10.0f);
        Instantiate(Resources.Load("clickBurst"), new Vector3(invIcon[slot].transform.position.x, invIcon[slot].transform.position.y, 0), Quaternion.identity);
        inventory[slot].id += 3;
        RefreshSlot(slot);
    }
    /// <summary>
    /// Opens the storage menu on page 0 and shows the price of the next upgrade. It is also called
    /// again after an upgrade to redraw the buttons and cost.
    /// </summary>
    public void Storage()
    {
        curStoragePage = 0;
        StartCoroutine(RefreshStoragePage(curStoragePage));
        StartCoroutine(RefreshExpBar());
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"), Menuu.soundLevel / 10.0f);
        inventoryMain.SetActive(true);
        menuStorage.SetActive(true);
        inventoryOpen = true;

        // There are 12 page buttons. Pages up to storageLevel are unlocked and have their button
        // renderer hidden, while locked pages keep it visible. At storageLevel 3, pages 0 to 3 are
        // hidden and pages 4 to 11 are shown.
        for (int i = 0; i < 12; i++)
        {
            if (i <= storageLevel)
            {
                storageButton[i].GetComponent<Renderer>().enabled = false;
            }
            else
            {
                storageButton[i].GetComponent<Renderer>().enabled = true;
            }
        }
        // The cost is the current level times 1000, so at level 3 the next page costs 3000. Level
        // 11 is the top, where the label shows the max-level text instead.
        int costbase = GetStorageUpgradeCost(storageLevel);
        if (storageLevel == 11)
        {
            txtStorageCost[0].text = "最大等级";
            txtStorageCost[1].text = "最大等级";
        }
        else
        {
            txtStorageCost[0].text = "" + costbase;
            txtStorageCost[1].text = "" + costbase;
        }
    }
    /// <summary>
    /// Draws one 30-slot page of the storage array and moves the selection marker onto page p's
    /// button. The only yield is at the end, so all drawing happens in the frame the coroutine is
    /// started.
    /// </summary>
    IEnumerator RefreshStoragePage(int p)
    {

        storageSelect.transform.position = new Vector3(storageButton[p].transform.position.x, storageButton[p].transform.position.y, storageSelect.transform.position.z);
        int i = 0;
        for (i = 0; i < 30; i++)
        {

            // Page p covers storage indices p*30 to p*30+29. For example, page 2 shows storage[60]
            // to storage[89] in display slots 0 to 29.
            int trueI = i + p * 30;
            storageIcon[i].GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + storage[trueI].id);
            AnimIcon aIcon = (AnimIcon)storageIconBack[i].GetComponent("AnimIcon");
            // Only ids from 300 to 1999 get a backing icon. Its material is chosen by tier, and
            // tier 3 also turns on the AnimIcon animation. Every other id hides the backing.
            if (storage[trueI].id < 300 || storage[trueI].id >= 2000)
            {
                storageIconBack[i].SetActive(false);
                aIcon.anim = 0;
            }
            else
            {
                storageIconBack[i].GetComponent<Renderer>().material = (Material)Resources.Load("iBack" + storage[trueI].tier);
                if (storage[trueI].tier == 3)
                {
                    aIcon.anim = 1;
                }
                else
                {
                    aIcon.anim = 0;
                }

                storageIconBack[i].SetActive(true);
            }
            // The count is shown only for real items with more than one unit, so single items and
            // empty slots keep a blank label.
            if (storage[trueI].q > 1 && storage[trueI].id > 0)
            {
                txtQStorage[i].text = "" + storage[trueI].q;
            }
            else
            {
                txtQStorage[i].text = "";
            }
        }
        yield return null;
    }
    /// <summary>
    /// Switches storage page on a button press. Pages above storageLevel are still locked, and
    /// pressing them does nothing, with no sound.
    /// </summary>
    void SelectPage(int p)
    {
        if (p <= storageLevel)
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel / 10.0f);
            curStoragePage = p;
            StartCoroutine(RefreshStoragePage(p));
        }
    }
    /// <summary>
    /// Buys one more storage page when storageLevel is under 11 and the player has enough credits.
    /// Error(3) reports too few credits. At level 11 the call does nothing.
    /// </summary>
    void UpgradeStorage()
    {
        if (storageLevel < 11)
        {
            int cost = GetStorageUpgradeCost(storageLevel);
            if (GetCredits() >= cost)
            {
                RemoveCredits(cost);
                storageLevel++;
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/purchaseDif"), Menuu.soundLevel / 10.0f);
                // Calling Storage again redraws which buttons are locked and the new cost. It also
                // resets the view to page 0 and plays the open sound after the purchase sound.
                Storage();
            }
            else
            {
                Error(3);
            }
        }
    }
    /// <summary>
    /// Linear pricing: level 0 costs 0, level 5 costs 5000, and level 10 (the last upgrade) costs
    /// 10000.
    /// </summary>
    int GetStorageUpgradeCost(int level)
    {
        return level * 1000;
    }
    /// <summary>
    /// Moves the player. An argument of 99 means back to the ship, and any other value means into
    /// an instance, which first runs CheckObjectives and sets inInstance. In both cases the player
    /// gets Initialize before the Teleport coroutine starts.
    /// </summary>
    public void TeleportPlayer(int a)
    {
        if (a == 99)
        {
            inInstance = false;
            MenuScript.player.SendMessage("Initialize");
            StartCoroutine(Teleport(a));

        }
        else
        {
            CheckObjectives();
            inInstance = true;
            MenuScript.player.SendMessage("Initialize");
            StartCoroutine(Teleport(a));
        }

        // StartCoroutine runs Teleport up to its first wait right away. This call therefore runs
        // after Teleport's ship branch has switched particles 0 to 2 off, and it leaves only the
        // one matching SpawnerScript.curBiome enabled.
        ParticleEffects();
    }

    /// <summary>
    /// Enables only the particle object whose index equals SpawnerScript.curBiome. If curBiome is
    /// outside the array, every particle object is turned off.
    /// </summary>
    void ParticleEffects()
    {
        for (int i = 0; i < particles.Length; i++)
        {
            if (i == SpawnerScript.curBiome)
            {
                particles[i].SetActive(true);
            }
            else
            {
                particles[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Refills energy and deactivates droids, then places the player either at the ship spawn or at
    /// the instance entry. The camera x is set to the player, and after 1.5 seconds the Beam RPC is
    /// sent to all clients. If there is no player, only a log line is printed, but the camera
    /// rotation is still reset.
    /// </summary>
    IEnumerator Teleport(int a)
    {
        print("Teleport()");
        if (MenuScript.player)
        {
            energy = maxenergy;
            UpdateEnergy();
            DeactivateDroids();
            if (a == 99)
            {
                inShip = true;
                // Random.Range with ints excludes its upper bound, so the offset is -4 to 4
                // tenths, meaning up to 0.4 units either side of spawnPos.x.
                MenuScript.player.transform.position = new Vector3(spawnPos.x + Random.Range(-4, 5) * 0.1f, spawnPos.y, 0);
                // Only the server (host) gets the build text shown while in the ship.
                if (Network.isServer)
                {
                    txtBuild.SetActive(true);
                }
                else
                {
                    txtBuild.SetActive(false);
                }
                for (int i = 0; i < 3; i++)
                {
                    particles[i].SetActive(false);
                }

                MenuScript.player.SendMessage("Initialize");
                nextBiome = 0;
            }
            else
            {

                inShip = false;
                // The instance entry is fixed at x 242 and y -2. Random.Range(-5, 5) yields -5 to
                // 4, so x lands between 241.0 and 242.8 in 0.2 steps.
                MenuScript.player.transform.position = new Vector3(242 + Random.Range(-5, 5) * 0.2f, -2, 0);

                txtBuild.SetActive(false);

                if (Network.isServer)
                {
                    // Random events are started only by the server, and never in biomes 8, 9 or
                    // 12.
                    if (SpawnerScript.curBiome != 8 && SpawnerScript.curBiome != 9 && SpawnerScript.curBiome != 12)
                    {
                        RandomEvent();
                    }
                }
                MenuScript.player.SendMessage("Initialize");
            }
            Camera.main.transform.position = new Vector3(MenuScript.player.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
            yield return new WaitForSeconds(1.5f);
            MenuScript.player.GetComponent<NetworkView>().RPC("Beam", RPCMode.All, 1);
        }
        else
        {
            print("no player");
        }
        Camera.main.transform.eulerAngles = new Vector3(0, 0, 0);
    }
    /// <summary>
    /// Clears all six activation flags. Deactivate is sent to each droid object that exists, and
    /// DontRequireReceiver lets droids without that method ignore it.
    /// </summary>
    void DeactivateDroids()
    {
        for (int i = 0; i < 6; i++)
        {
            activated[i] = false;
            if (droid[i].gameObject)
            {
                droid[i].SendMessage("Deactivate", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Looks up the player's DM child and its six droid children by name, then runs UpdateDroids.
    /// Droid items sitting in inventory slots 42 to 44 (ids 1000 to 1999) pass their id to droids 0
    /// to 2 through SetStats.
    /// </summary>
    public void InitializeDroids()
    {
        droidManager = MenuScript.player.transform.FindChild("DM").gameObject;
        if (MenuScript.player)
        {

            for (int i = 0; i < 6; i++)
            {
                droid[i] = MenuScript.player.transform.FindChild("droid" + i).gameObject;
            }
            UpdateDroids();
            //droids
            for (int i = 42; i < 45; i++)
            {
                if (inventory[i].id >= 1000 && inventory[i].id < 2000)
                {
                    droid[i - 42].SendMessage("SetStats", inventory[i].id);
                }
            }
        }
    }
    /// <summary>
    /// Sends Request with this object to the picked-up object, which then drives the rest of the
    /// pickup handshake.
    /// </summary>
    public void PickUpItem(GameObject g)
    {
        g.SendMessage("Request", gameObject);
    }

    /// <summary>
    /// Redraws craft slot i. A quantity of zero or less first turns the slot into an empty item, so
    /// the icon then shows the empty id.
    /// </summary>
    void RefreshSlotCraft(int i)
    {
        if (craft[i].q > 0)
        {
        }
        else
        {
            craft[i] = EmptyItem();
        }
        craftIcon[i].GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + craft[i].id);

        AnimIcon aIcon = (AnimIcon)craftIconBack[i].GetComponent("AnimIcon");
        if (craft[i].id < 300 || craft[i].id >= 2000)
        {
            craftIconBack[i].SetActive(false);
            aIcon.anim = 0;
        }
        else
        {
            craftIconBack[i].GetComponent<Renderer>().material = (Material)Resources.Load("iBack" + craft[i].tier);
            print("inviconback tier " + craft[i].tier);
            if (craft[i].tier == 3)
            {
                aIcon.anim = 1;
            }
            else
            {
                aIcon.anim = 0;
            }
            craftIconBack[i].SetActive(true);
        }
        if (craft[i].q > 1)
        {
            txtQCraft[i].text = "" + craft[i].q;
        }
        else
        {
            txtQCraft[i].text = "";
        }
    }

    /// <summary>
    /// Redraws the icon and tier backing of mod slot i. It has no quantity of its own, so the count
    /// label is blanked.
    /// </summary>
    void RefreshSlotMod(int i)
    {
        modIcon[i].GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + modSlot[i].id);

        AnimIcon aIcon = (AnimIcon)modIconBack[i].GetComponent("AnimIcon");
        if (modSlot[i].id < 300 || modSlot[i].id >= 2000)
        {
            modIconBack[i].SetActive(false);
            aIcon.anim = 0;
        }
        else
        {
            modIconBack[i].GetComponent<Renderer>().material = (Material)Resources.Load("iBack" + modSlot[i].tier);
            if (modSlot[i].tier == 3)
            {
                aIcon.anim = 1;
            }
            else
            {
                aIcon.anim = 0;
            }
            modIconBack[i].SetActive(true);
        }
        txtQStorage[i].text = "";
    }
    /// <summary>
    /// Redraws one display slot of the storage page currently shown, mapping display slot i to
    /// storage index i + curStoragePage*30. Call it after changing a storage entry while the menu
    /// is open.
    /// </summary>
    void RefreshSlotStorage(int i)
    {
        int j = i + curStoragePage * 30;
        storageIcon[i].GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + storage[j].id);

        AnimIcon aIcon = (AnimIcon)storageIconBack[i].GetComponent("AnimIcon");
        if (storage[j].id < 300 || storage[j].id >= 2000)
        {
            storageIconBack[i].SetActive(false);
            aIcon.anim = 0;
        }
        else
        {
            print("inviconback tier " + inventory[i].tier);
            storageIconBack[i].GetComponent<Renderer>().material = (Material)Resources.Load("iBack" + storage[j].tier);
            if (storage[j].tier == 3)
            {
                aIcon.anim = 1;
            }
            else
            {
                aIcon.anim = 0;
            }
            storageIconBack[i].SetActive(true);
        }
        if (storage[j].q > 1)
        {
            txtQStorage[i].text = "" + storage[j].q;
        }
        else
        {
            txtQStorage[i].text = "";
        }
    }
    /// <summary>
    /// Redraws inventory slot i and cleans it up. When the quantity is zero or less, the slot is
    /// replaced by an empty item, its empty icon is drawn and the backing is hidden. Only backpack
    /// slots 0 to 35 have a quantity label, so equipment slots 36 and up never touch txtQ.
    /// </summary>
    void RefreshSlot(int i)
    {
        if (inventory[i].q > 0)
        {
            invIcon[i].GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + inventory[i].id);

            AnimIcon aIcon = (AnimIcon)invIconBack[i].GetComponent("AnimIcon");
            if (inventory[i].id < 300 || inventory[i].id >= 2000)
            {
                invIconBack[i].SetActive(false);
                aIcon.anim = 0;
            }
            else
            {
                invIconBack[i].GetComponent<Renderer>().material = (Material)Resources.Load("iBack" + inventory[i].tier);
                if (inventory[i].tier == 3)
                {
                    aIcon.anim = 1;
                }
                else
                {
                    aIcon.anim = 0;
                }
                invIconBack[i].SetActive(true);
            }

            if (i < 36)
            {
                if (inventory[i].q > 1)
                {
                    txtQ[i].text = "" + inventory[i].q;
                }
                else
                {
                    txtQ[i].text = "";
                }
            }
        }
        else
        {
            inventory[i] = EmptyItem();
            invIcon[i].GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + inventory[i].id);
            invIconBack[i].SetActive(false);
        }
        if (i < 36)
        {
            if (inventory[i].q > 1)
            {
                txtQ[i].text = "" + inventory[i].q;
            }
            else
            {
                txtQ[i].text = "";
            }
        }
    }
    /// <summary>
    /// Redraws the item stuck to the cursor. A held combat chip uses the cc texture set, with no
    /// backing or count, and an id of 0 ends chip mode. A normal item with a quantity of zero or
    /// less is reset to empty and hidden.
    /// </summary>
    void RefreshHoldingSlot()
    {
        if (holdingCombatChip)
        {
            if (holdingItem.id > 0)
            {
                holdingItemIcon.GetComponent<Renderer>().material = (Material)Resources.Load("cc/cc" + holdingItem.id);
                holdingItemBack.SetActive(false);
                holdingItemTxt.text = "";
                holdingItemObj.SetActive(true);
            }
            else
            {
                holdingItemObj.SetActive(false);
                holdingCombatChip = false;
            }
        }
        else
        {
            if (holdingItem.id != 0)
            {
                if (holdingItem.q > 0)
                {
                    holdingItemIcon.GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + holdingItem.id);
                    AnimIcon aIcon = (AnimIcon)holdingItemBack.GetComponent("AnimIcon");
                    if (holdingItem.id < 300 || holdingItem.id >= 2000)
                    {
                        holdingItemBack.SetActive(false);
                        aIcon.anim = 0;
                    }
                    else
                    {
                        holdingItemBack.GetComponent<Renderer>().material = (Material)Resources.Load("iBack" + holdingItem.tier);
                        if (holdingItem.tier == 3)
                        {
                            aIcon.anim = 1;
                        }
                        else
                        {
                            aIcon.anim = 0;
                        }
                        holdingItemBack.SetActive(true);
                    }
                    if (holdingItem.q > 1)
                    {
                        holdingItemTxt.text = "" + holdingItem.q;
                    }
                    else
                    {
                        holdingItemTxt.text = "";
                    }

                    holdingItemObj.SetActive(true);
                }
                else
                {
                    holdingItem = EmptyItem();
                    holdingItemObj.SetActive(false);
                }
            }
            else
            {
                holdingItemObj.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Redraws gather slot i using the same icon, tier-backing and count rules as the other slot
    /// types.
    /// </summary>
    void RefreshSlotGather(int i)
    {
        gatherStorageIcon[i].GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + gatherStorage[i].id);

        AnimIcon aIcon = (AnimIcon)gatherStorageIconBack[i].GetComponent("AnimIcon");
        if (gatherStorage[i].id < 300 || gatherStorage[i].id >= 2000)
        {
            gatherStorageIconBack[i].SetActive(false);
            aIcon.anim = 0;
        }
        else
        {
            gatherStorageIconBack[i].GetComponent<Renderer>().material = (Material)Resources.Load("iBack" + gatherStorage[i].tier);
            if (gatherStorage[i].tier == 3)
            {
                aIcon.anim = 1;
            }
            else
            {
                aIcon.anim = 0;
            }
            gatherStorageIconBack[i].SetActive(true);
        }
        if (gatherStorage[i].q > 1)
        {
            txtQgatherStorage[i].text = "" + gatherStorage[i].q;
        }
        else
        {
            txtQgatherStorage[i].text = "";
        }
    }
    /// <summary>
    /// Redraws quest inventory slot i using the same icon, tier-backing and count rules.
    /// </summary>
    void RefreshQuestSlot(int i)
    {
        inventoryQuestIcon[i].GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + inventoryQuest[i].id);

        AnimIcon aIcon = (AnimIcon)invQuestIconBack[i].GetComponent("AnimIcon");
        if (inventoryQuest[i].id < 300 || inventoryQuest[i].id >= 2000)
        {
            invQuestIconBack[i].SetActive(false);
            aIcon.anim = 0;
        }
        else
        {
            invQuestIconBack[i].GetComponent<Renderer>().material = (Material)Resources.Load("iBack" + inventoryQuest[i].tier);
            if (inventoryQuest[i].tier == 3)
            {
                aIcon.anim = 1;
            }
            else
            {
                aIcon.anim = 0;
            }
            invQuestIconBack[i].SetActive(true);
        }
        if (inventoryQuest[i].q > 1)
        {
            txtQQuest[i].text = "" + inventoryQuest[i].q;
        }
        else
        {
            txtQQuest[i].text = "";
        }
    }
    /// <summary>
    /// Adds one unit of id to the nine gather slots. Stackable ids (under 300 or 2000 and up) join
    /// a matching stack under 9999, and otherwise the first empty slot takes a fresh item. If all
    /// nine are taken, nothing changes. The method has no yield, so it runs fully when called and
    /// returns null.
    /// </summary>
    public IEnumerator AddItemGather(int id)
    {
        Item item = new Item(id, 1, 0, 0, 0, new int[3], new int[3]);
        int i = 0;
        bool complete = false;
        bool gatherDone = false;

        if (id < 300 || id >= 2000)
        {
            for (i = 0; i < 9; i++)
            {
                if (gatherStorage[i].id == id && gatherStorage[i].q < 9999)
                {
                    gatherStorage[i].q++;
                    // Slots are redrawn only while the gather menu is open. When it is closed,
                    // gatherStorage still changes and is drawn the next time the menu shows.
                    if (menuGather.activeSelf)
                    {
                        RefreshSlotGather(i);
                    }
                    gatherDone = true;
                    complete = true;
                    break;
                }
            }
        }
        if (!complete)
        {
            for (i = 0; i < 9; i++)
            {
                if (gatherStorage[i].id == 0)
                {
                    gatherStorage[i] = item;
                    if (menuGather.activeSelf)
                    {
                        RefreshSlotGather(i);
                    }
                    gatherDone = true;
                    break;
                }
            }
        }
        if (menuGather.activeSelf)
        {
            RefreshGatherStorage();
        }
        return null;
    }

    /// <summary>
    /// Puts a picked-up combat chip into the first free slot (value 0) of the 38 chip slots and
    /// refreshes the combat bar. FinalReply tells the pickup object whether it was taken. The
    /// server calls it directly, and a client sends it as an RPC to the server. On success the
    /// player also gets a sound, floating text, and HP and mana updates.
    /// </summary>
    public void AddChip(PackageChip p)
    {
        int i;
        bool complete = false;
        for (i = 0; i < 38; i++)
        {
            if (combatChips[i] == 0)
            {
                combatChips[i] = p.id;
                RefreshCombatBar();
                complete = true;
                break;
            }
        }
        if (complete)
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/pickup"), Menuu.soundLevel / 10.0f);
            Vector3 v = MenuScript.player.transform.position;
            GameObject txtGet = (GameObject)Instantiate(Resources.Load("txtGet"), new Vector3(v.x, v.y + 1, -3.2f), Quaternion.identity);
            txtGet.SendMessage("InitChip", GetChipName(p.id));
            if (Network.isServer)
            {
                p.obj.SendMessage("FinalReply", complete);
            }
            else
            {
                p.obj.GetComponent<NetworkView>().RPC("FinalReply", RPCMode.Server, complete);
            }
            UpdateHP();
            UpdateMana();
        }
        else if (Network.isServer)
        {
            p.obj.SendMessage("FinalReply", false);
        }
        else
        {
            p.obj.GetComponent<NetworkView>().RPC("FinalReply", RPCMode.Server, false);
        }
    }
    /// <summary>
    /// Same as AddChip, except that FinalReply is always sent with SendMessage on the local object,
    /// never by RPC.
    /// </summary>
    public void AddChip2(PackageChip p)
    {
        int i;
        bool complete = false;
        for (i = 0; i < 38; i++)
        {
            if (combatChips[i] == 0)
            {
                combatChips[i] = p.id;
                RefreshCombatBar();
                complete = true;
                break;
            }
        }
        if (complete)
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/pickup"), Menuu.soundLevel / 10.0f);

            Vector3 v = MenuScript.player.transform.position;
            GameObject txtGet = (GameObject)Instantiate(Resources.Load("txtGet"), new Vector3(v.x, v.y + 1, -3.2f), Quaternion.identity);
            txtGet.SendMessage("InitChip", GetChipName(p.id));
            p.obj.SendMessage("FinalReply", complete);

            UpdateHP();
            UpdateMana();
        }
        else
        {
            p.obj.SendMessage("FinalReply", false);
        }
    }
    /// <summary>
    /// Places a picked-up package in the backpack (slots 0 to 35), then answers the pickup object
    /// with FinalReply. The method has no yield, so it runs fully when called and returns null.
    /// That is also why the overflow call below takes effect at once without StartCoroutine.
    /// </summary>
    public IEnumerator AddItem(Package package)
    {

        int i = 0;
        bool inStack = false;
        bool complete = false;
        bool localItem = package.localItem;
        if (package.item.q == 0)
        {
            package.item.q = 1;
        }
        // Only stackable ids join an existing stack, and a stack counts as open while it is under
        // 9999.
        if (package.item.id < 300 || package.item.id >= 2000)
        {
            for (i = 0; i < 36; i++)
            {
                if (inventory[i].id == package.item.id && inventory[i].q < 9999)
                {
                    inventory[i].q += package.item.q;
                    if (inventory[i].q > 9999)
                    {
                        // The excess above 9999 is re-added as its own package. For example, a
                        // stack of 9990 plus 20 gives 10010, so the slot is capped at 9999 and a
                        // package of 11 goes through AddItem again. That second pass skips this
                        // now-full stack.
                        Item overflow = new Item(package.item.id, (inventory[i].q - 9999), 0, 0, 0, new int[3], new int[3]);
                        inventory[i].q = 9999;
                        AddItem(new Package(overflow, package.obj, localItem));
                    }
                    RefreshSlot(i);
                    complete = true;
                    inStack = true;
                    break;
                }
            }
        }
        // j is where the empty-slot search begins. Ids 1000 to 1999 skip the first six backpack
        // slots.
        int j = 0;
        if (package.item.id >= 1000 && package.item.id < 2000)
        {
            j = 6;//item in set range? start at 7th slot
        }
        if (!inStack)
        {
            for (i = j; i < 36; i++)
            {
                if (inventory[i].id == 0)
                {
                    // The package's own Item object is stored in the slot, not a copy made here.
                    inventory[i] = package.item;
                    RefreshSlot(i);
                    complete = true;
                    break;
                }
            }
        }
        // The pickup sound and floating name-and-quantity text appear only when the item was
        // placed. FinalReply, however, is sent in every case, so the pickup object learns the
        // outcome.
        if (complete)
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/pickup"), Menuu.soundLevel / 10.0f);
            Vector3 v = MenuScript.player.transform.position;
            GameObject txtGet = (GameObject)Instantiate(Resources.Load("txtGet"), new Vector3(v.x, v.y + 1, -3.2f), Quaternion.identity);
            Package1 p = new Package1(GetItemName(package.item.id), package.item.q);
            txtGet.SendMessage("Init", p);
        }
        if (localItem)
        {
            package.obj.SendMessage("FinalReply", complete);
        }
        else if (Network.isServer)
        {
            package.obj.SendMessage("FinalReply", complete);
        }
        else
        {
            package.obj.GetComponent<NetworkView>().RPC("FinalReply", RPCMode.Server, complete);
        }
        return null;
    }

    /// <summary>
    /// Creates a dropped item of id with quantity 1 at pos. The item is packed into 11 ints in the
    /// order id, q, exp, tier, corrupted, aspect 0 to 2, aspect level 0 to 2. The server spawns it
    /// straight away, while a client asks the server through the SpawnItem RPC.
    /// </summary>
    public void SpawnDroppedItem(int id, Vector3 pos)
    {
        Item item = new Item(id, 1, 0, 0, 0, new int[3], new int[3]);
        int[] st = { item.id, item.q, item.exp, item.tier, item.corrupted, item.aspect[0], item.aspect[1], item.aspect[2], item.aspectLvl[0], item.aspectLvl[1], item.aspectLvl[2] };
        if (Network.isServer)
        {
            GameObject g = (GameObject)Network.Instantiate(Resources.Load("i"), pos, Quaternion.identity, 0);
            // AllBuffered keeps the Init call in the network buffer, so players who join later
            // still receive the item's data.
            g.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, st);
        }
        else
        {
            GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, st, pos);
        }
    }
    /// <summary>
    /// Server-side target of the client's SpawnItem request. It performs the same network spawn and
    /// buffered Init as the server branch of SpawnDroppedItem.
    /// </summary>
    [RPC]
    void SpawnItem(int[] st, Vector3 pos)
    {
        GameObject g = (GameObject)Network.Instantiate(Resources.Load("i"), pos, Quaternion.identity, 0);
        g.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, st);
    }
    /// <summary>
    /// Starts the Wipe coroutine from places that cannot start one themselves, such as SendMessage
    /// calls.
    /// </summary>
    void StartWipe()
    {
        StartCoroutine(Wipe());
    }
    /// <summary>
    /// Shows the itemWiper object for half a second after a 0.2 second delay.
    /// </summary>
    IEnumerator Wipe()
    {
        yield return new WaitForSeconds(0.2f);
        itemWiper.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        itemWiper.SetActive(false);
    }
    /// <summary>
    /// Adds exp to equipped gear and raises GEARSTAT by the base stats of any levels gained.
    /// gearAndExp[0] is an offset from slot 36, and gearAndExp[1] is the exp amount. Slots 42, 43
    /// and 44 also receive the same exp whenever they hold an item. RefreshStats runs at the end,
    /// whether or not anything levelled.
    /// </summary>
    void EXPGEAR(int[] gearAndExp)
    {
        int gear = gearAndExp[0];
        int exp = gearAndExp[1];
        int counter;
        int secondlevel = 0;
        // Offset 4 becomes slot 40, the one case that also feeds slot 41.
        gear = gear + 36;
        int prevlevel = GetItemLevel(inventory[gear].exp);
        print("EXPGEAR() COUNTER:" + gear + "价值：" + exp);
        if (gear == 40 && inventory[gear + 1].id != 0)
        {
            // The second slot's level is read before any exp is added, so the level difference
            // below counts only the gain from this call.
            secondlevel = GetItemLevel(inventory[gear + 1].exp);
        }
        if (inventory[gear].id != 0)
        {		//if not emptyhanded

            inventory[gear].exp = inventory[gear].exp + exp;

            int newlevel = GetItemLevel(inventory[gear].exp);
            int levelDif = newlevel - prevlevel;
            // Each level gained adds the base stat block once more. For example, item 730 going
            // from level 2 to level 4 has levelDif 2 and base STR 5, so GEARSTAT[1] rises by 10.
            if (levelDif > 0)
            {
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"), Menuu.soundLevel / 10.0f);
                int[] gearbase = GetGearBaseStats(inventory[gear].id);
                for (counter = 0; counter < 6; counter++)
                {
                    if (gearbase[counter] > 0)
                    {
                        GEARSTAT[counter] = GEARSTAT[counter] + (levelDif * gearbase[counter]);
                    }
                }
            }
        }
        // Slot 41 gains exp and stats the same way, but without the level-up sound.
        if (gear == 40 && inventory[gear + 1].id != 0)
        {		//if slot 4, update 5th ring too
            print("第二指环！");
            inventory[gear + 1].exp = inventory[gear + 1].exp + exp;

            int newlevel = GetItemLevel(inventory[gear + 1].exp);
            int levelDif = newlevel - secondlevel;
            if (levelDif > 0)
            {
                int[] gearbase = GetGearBaseStats(inventory[gear + 1].id);
                for (counter = 0; counter < 6; counter++)
                {
                    if (gearbase[counter] > 0)
                    {
                        GEARSTAT[counter] = GEARSTAT[counter] + (levelDif * gearbase[counter]);
                    }
                }
            }
        }
        if (inventory[42].id != 0)
        {		//if not emptyhanded

            prevlevel = GetItemLevel(inventory[42].exp);
            inventory[42].exp = inventory[42].exp + exp;
            int newlevel = GetItemLevel(inventory[42].exp);
            int levelDif = newlevel - prevlevel;
            if (levelDif > 0)
            {
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"), Menuu.soundLevel / 10.0f);
                int[] gearbase = GetGearBaseStats(inventory[42].id);
                for (counter = 0; counter < 6; counter++)
                {
                    if (gearbase[counter] > 0)
                    {
                        GEARSTAT[counter] = GEARSTAT[counter] + (levelDif * gearbase[counter]);
                    }
                }
            }
        }
        if (inventory[43].id != 0)
        {		//if not emptyhanded

            prevlevel = GetItemLevel(inventory[43].exp);
            inventory[43].exp = inventory[43].exp + exp;
            int newlevel = GetItemLevel(inventory[43].exp);
            int levelDif = newlevel - prevlevel;
            if (levelDif > 0)
            {
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"), Menuu.soundLevel / 10.0f);
                int[] gearbase = GetGearBaseStats(inventory[43].id);
                for (counter = 0; counter < 6; counter++)
                {
                    if (gearbase[counter] > 0)
                    {
                        GEARSTAT[counter] = GEARSTAT[counter] + (levelDif * gearbase[counter]);
                    }
                }
            }
        }
        if (inventory[44].id != 0)
        {		//if not emptyhanded

            prevlevel = GetItemLevel(inventory[44].exp);
            inventory[44].exp = inventory[44].exp + exp;
            int newlevel = GetItemLevel(inventory[44].exp);
            int levelDif = newlevel - prevlevel;
            if (levelDif > 0)
            {
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invOpen"), Menuu.soundLevel / 10.0f);
                int[] gearbase = GetGearBaseStats(inventory[44].id);
                for (counter = 0; counter < 6; counter++)
                {
                    if (gearbase[counter] > 0)
                    {
                        GEARSTAT[counter] = GEARSTAT[counter] + (levelDif * gearbase[counter]);
                    }
                }
            }
        }
        RefreshStats();
    }
    /// <summary>
    /// Converts total exp to a level from 1 to 10. Each step subtracts the current threshold and
    /// raises the next one by 75 plus 100 times the steps taken, giving thresholds of 100, 275,
    /// 550, 925 and so on. It also leaves the last threshold passed in the pastCap field. For
    /// example, exp 500 minus 100 leaves 400, and minus 275 leaves 125, which is under 550, so the
    /// level is 3.
    /// </summary>
    int GetItemLevel(int exp)
    {
        int level = 1;
        int cap = 100;		//lvl 2 at 100 TNL
        int temp = exp;
        int boost = 0;
        // The comparison is strict, so exp equal to a threshold does not level. Exp 100 stays at
        // level 1.
        while (temp > cap)
        {
            pastCap = cap;
            temp = temp - cap;
            boost++;
            cap = cap + 75 + (boost * 100);
            level++;
            // The loop stops on reaching 10, so level can never exceed 10 and the clamp below only
            // confirms it.
            if (level == 10)
            {
                break;
            }
        }
        if (level > 10)
        {
            level = 10;		//level cap for now
        }
        return level;
    }
    /// <summary>
    /// Returns the same level as GetItemLevel together with a progress value from 0 to 1.75, the
    /// leftover exp as a share of the next threshold. For example, exp 250 is level 2 with 150 left
    /// of 275, giving 150/275*1.75, about 0.95. At level 10 the progress is pinned at 1.75.
    /// </summary>
    float[] GetItemLevel2(int exp)
    {
        int level = 1;
        float cap = 100f;		//lvl 2 at 100 TNL
        float temp = exp;
        float up;
        int boost = 0;
        float lastCap = 0f;
        while (temp > cap)
        {
            temp = temp - cap;
            lastCap = cap;
            boost++;
            cap = cap + 75 + (boost * 100);
            level++;
            if (level == 10)
            {
                break;
            }
        }
        if (level > 10)
        {
            level = 10;		//level cap for now
        }

        if (level == 10)
        {
            up = 1.75f;
        }
        else
        {
            up = ((temp) / cap) * 1.75f;
        }
        return new float[] { level, up };
    }
    /// <summary>
    /// Maps aspect ids 1 to 24 to their bonus labels. Any other id, including 0, gets the
    /// placeholder label.
    /// </summary>
    string GetGearAspect(int id)
    {
        string content = string.Empty;
        switch (id)
        {
            case 1:
                content = "BonusVIT+";
                break;
            case 2:
                content = "BonusSTR+";
                break;
            case 3:
                content = "BonusDEX+";
                break;
            case 4:
                content = "BonusTEC+";
                break;
            case 5:
                content = "BonusMAG+";
                break;
            case 6:
                content = "BonusFTH+";
                break;
            case 7:
                content = "ResistHeat+";
                break;
            case 8:
                content = "ResistFrost+";
                break;
            case 9:
                content = "ResistPoison+";
                break;
            case 10:
                content = "ProjectileRange+";
                break;
            case 11:
                content = "CritRate+";
                break;
            case 12:
                content = "CritDmg+";
                break;
            case 13:
                content = "HealthRegen+";
                break;
            case 14:
                content = "ManaRegen+";
                break;
            case 15:
                content = "StaminaRegen+";
                break;
            case 16:
                content = "MoveSpeed+";
                break;
            case 17:
                content = "DashSpeed+";
                break;
            case 18:
                content = "JumpHeight+";
                break;
            case 19:
                content = "OreHarvest+";
                break;
            case 20:
                content = "PlantHarvest+";
                break;
            case 21:
                content = "MonsterDrops+";
                break;
            case 22:
                content = "BugspotHarvest+";
                break;
            case 23:
                content = "ExpBoost+";
                break;
            case 24:
                content = "CreditBoost+";
                break;

            default:
                content = "(空)";
                break;
        }
        return content;
    }
    /// <summary>
    /// Returns the six base stats an item adds per level, indexed in the order given on case 730.
    /// Listed ids are fixed tables, and ids 300 to 999 are computed from the id. Anything else
    /// gives all zeros, so levelling it changes nothing.
    /// </summary>
    int[] GetGearBaseStats(int id)
    {
        int[] s = new int[6];
        switch (id)
        {
            case 712:
                s[1] = 6;
                break;
            case 713:
                s[2] = 6;
                break;
            case 714:
                s[4] = 6;
                break;
            case 730:
                s = new int[] { 0, 5, 0, 0, 0, 0 }; //vit str dex tech int faith
                break;
            case 731:
                s = new int[] { 0, 0, 0, 4, 4, 0 };
                break;
            case 732:
                s = new int[] { 0, 0, 0, 4, 0, 4 };
                break;
            case 733:
                s = new int[] { 3, 3, 3, 3, 3, 3 };
                break;
            case 734:
                s = new int[] { 0, 0, 0, 4, 0, 4 };
                break;
            case 735:
                s = new int[] { 7, 2, 0, 2, 0, 0 };
                break;
            case 736:
                s = new int[] { 0, 0, 5, 0, 0, 0 };
                break;
            case 737:
                s = new int[] { 0, 5, 0, 0, 0, 0 };
                break;
            case 738:
                s = new int[] { 0, 0, 0, 0, 4, 4 };
                break;
            default:
                //forged gear grows with its emblem level, ultimate gear with it and its prism
                if (id >= 300 && id < 700)
                {
                    // o is the position within a block of 50. Positions 0 to 11 give o/2+2 (2 to
                    // 7). Positions 12 to 29 give (o-12)/6+4 plus (o-12)%3, and positions 30 to 49
                    // give 6. For example, 305 has o 5 and gives 4, and 420 has o 20 and gives
                    // 1+4+2, which is 7.
                    int o = id % 50;
                    int amount = 6;
                    if (o < 12)
                    {
                        amount = o / 2 + 2;
                    }
                    else if (o < 30)
                    {
                        amount = (o - 12) / 6 + 4 + (o - 12) % 3;
                    }
                    int[] blockStat = { 1, 1, 2, 2, 4, 5, 0, 0 };
                    // Each block of 50 from 300 picks one stat. For example, 420 falls in block 2,
                    // which maps to stat index 2, and 640 falls in block 6, which maps to index 0.
                    s[blockStat[(id - 300) / 50]] = amount;
                }
                else if (id >= 700 && id < 900)
                {
                    int o = id % 100;
                    int[] variantStat = { 1, 2, 4, 5 };
                    // Positions 0 to 11 and 50 to 85 within each hundred give a single stat (STR,
                    // DEX, TEC or MAG). Every other position gives 2 to all six stats.
                    if (o < 12 || (o >= 50 && o < 86))
                    {
                        // For low positions, amount is o/4+2 and the stat cycles with o%4. For
                        // example, 706 gives 3 to variantStat[2], which is index 4. From 50 up,
                        // amount is (o-50)/12+4 plus (o-50)%3 and the stat changes every third id.
                        // For example, 765 gives 5 to index 2.
                        int amount = o / 4 + 2;
                        int v = o % 4;
                        if (o >= 50)
                        {
                            amount = (o - 50) / 12 + 4 + (o - 50) % 3;
                            v = (o - 50) / 3 % 4;
                        }
                        s[variantStat[v]] = amount;
                        // Ids in the 800s add the same amount to VIT as well. For example, 806
                        // gives 3 to both index 0 and index 4.
                        if (id >= 800)
                        {
                            s[0] = amount;
                        }
                    }
                    else
                    {
                        s = new int[] { 2, 2, 2, 2, 2, 2 };
                    }
                }
                else if (id >= 900 && id < 1000)
                {
                    // Ids 900 to 999 cycle through the six stats, gaining 1 every six ids. For
                    // example, 913 is index 13%6, which is 1, with 3+13/6, which is 5.
                    s[(id - 900) % 6] = 3 + (id - 900) / 6;
                }
                break;
        }
        return s;
    }
    /// <summary>
    /// Maps stat ids 1 to 6 to their short names. Any other id returns an empty string.
    /// </summary>
    string GetStatInfo(int id)
    {
        string content = string.Empty;
        switch (id)
        {
            case 1:
                content = "体力";
                break;
            case 2:
                content = "力量";
                break;
            case 3:
                content = "敏捷";
                break;
            case 4:
                content = "技巧";
                break;
            case 5:
                content = "魔法";
                break;
            case 6:
                content = "信仰";
                break;
            default:
                break;
        }
        return content;
    }
    /// <summary>
    /// Maps stat ids 1 to 6 to the longer description of what each stat boosts. Some texts contain
    /// line breaks for display. Any other id returns an empty string.
    /// </summary>
    string GetStatInfo2(int id)
    {
        string content = string.Empty;
        switch (id)
        {
            case 1:
                content = "加成生命值";
                break;
            case 2:
                content = "加成剑 &\n长矛";
                break;
            case 3:
                content = "加成枪 &\n加农炮";
                break;
            case 4:
                content = "加成特定\nC战斗芯片";
                break;
            case 5:
                content = "加成臂铠的\n魔力";
                break;
            case 6:
                content = "加成杖的\n魔力";
                break;
            default:
                break;
        }
        return content;
    }
}
