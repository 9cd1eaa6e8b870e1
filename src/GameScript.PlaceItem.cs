/*
 * Handles item flow for the player's inventory UI and combat-chip skills, plus the random loot
 * spawned by prize boxes. EpicPrize and MysteryBox roll weighted random drops and spawn networked
 * pickups; the Drop methods turn a held or slotted Item into a networked pickup using an
 * eleven-int layout (id, q, exp, tier, corrupted, three aspects, three aspect levels). The Place
 * and Select methods move holdingItem in and out of inventory, craft, storage, mod and combat-chip
 * slots, clearing it with EmptyItem and refreshing the affected slot UI. Equipping into slots
 * above 35 folds the item's stats into GEARSTAT and re-sends the buffered appearance RPC. UseSkill
 * spends mana through a per-slot lockout, then dispatches on chip id in ActivateCombatChip.
 */
using UnityEngine;
using System.Collections;

public partial class GameScript : MonoBehaviour
{
    [RPC]
    void EpicPrize(Vector3 pos)
    {
        // The roll s is 0..99 because Random.Range with ints excludes its upper bound, so the
        // bands below are 1% (s == 0), 9% (1..9), 15% (10..24), 15% (25..39) and 60% (40..99).
        int s = Random.Range(0, 100);
        int id = 0;
        int q = 1;
        // Flattens z to 0 so the drop lands on the 2D play plane whatever depth the caller passed.
        pos = new Vector3(pos.x, pos.y, 0);
        if (s == 0)
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/glitter4"), Menuu.soundLevel / 10.0f);
            // 0..2 picks one of three fixed ids with equal odds; all three are above 300, so they
            // take the value 3 set further down.
            int s1 = Random.Range(0, 3);
            if (s1 == 0)
            {
                id = 349;
            }
            else if (s1 == 1)
            {
                id = 399;
            }
            else if (s1 == 2)
            {
                id = 449;
            }
        }
        else if (s < 10)
        {
            // Yields 1102..1107; being above 1000, these become chip drops with ids 102..107 after
            // the subtraction below.
            id = Random.Range(1102, 1108);
        }
        else if (s < 25)
        {
            // Same four-band pick as the 60% branch at the end, but with a larger stack of 5..10.
            int s1 = Random.Range(0, 4);
            if (s1 == 0)
            {
                id = Random.Range(101, 106);
            }
            else if (s1 == 1)
            {
                id = Random.Range(111, 116);
            }
            else if (s1 == 2)
            {
                id = Random.Range(121, 126);
            }
            else if (s1 == 3)
            {
                id = Random.Range(131, 136);
            }
            q = Random.Range(5, 11);
        }
        else if (s < 40)
        {
            int s1 = Random.Range(0, 3);
            if (s1 == 0)
            {
                id = 52;
                // 2000..9998, since the upper bound is exclusive.
                q = Random.Range(2000, 9999);
            }
            else if (s1 == 1)
            {
                id = 51;
                q = Random.Range(2000, 9999);
            }
            else if (s1 == 2)
            {
                id = 57;
                q = Random.Range(1000, 5000);
            }
        }
        else
        {
            int s1 = Random.Range(0, 4);
            if (s1 == 0)
            {
                id = Random.Range(101, 106);
            }
            else if (s1 == 1)
            {
                id = Random.Range(111, 116);
            }
            else if (s1 == 2)
            {
                id = Random.Range(121, 126);
            }
            else if (s1 == 3)
            {
                id = Random.Range(131, 136);
            }
            q = Random.Range(3, 9);
        }
        // Ids above 1000 mark a chip: the 1000 offset is removed and only the id is sent through
        // the Chip RPC, with no quantity or stats.
        int corrupted = 0;
        if (id > 1000)
        {
            id -= 1000;
            // AllBuffered keeps the RPC in the network buffer so players who join later still get
            // the pickup's setup.
            GameObject drop = (GameObject)Network.Instantiate(Resources.Load("i"), pos, Quaternion.identity, 0);
            drop.GetComponent<NetworkView>()
                .RPC("Chip", RPCMode.AllBuffered, new object[] { id });
        }
        else
        {
            // Ids above 300 put 3 into the fourth entry of the array; in the layout the Drop
            // methods use, that entry holds tier.
            if (id > 300)
            {
                corrupted = 3;
            }
            // Eleven ints in the order the Init RPC takes; exp, aspects and aspect levels start at
            // 0.
            int[] itemData = new int[11] { id, q, 0, corrupted, 0, 0, 0, 0, 0, 0, 0 };
            GameObject drop = (GameObject)Network.Instantiate(Resources.Load("i"), pos, Quaternion.identity, 0);
            drop.GetComponent<NetworkView>()
                .RPC("Init", RPCMode.AllBuffered, new object[] { itemData });
        }
    }

    [RPC]
    void MysteryBox(Vector3 pos)
    {
        // Same 1/9/15/15/60 percent banding as EpicPrize, over different item pools.
        int s = Random.Range(0, 100);
        int id = 0;
        int q = 1;
        pos = new Vector3(pos.x, pos.y, 0);
        if (s == 0)
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/glitter4"), Menuu.soundLevel / 10.0f);
            // Four equally likely fixed ids, each above 700, so each gets the value 3 set below.
            int s1 = Random.Range(0, 4);
            if (s1 == 0)
            {
                id = 712;
            }
            else if (s1 == 1)
            {
                id = 713;
            }
            else if (s1 == 2)
            {
                id = 714;
            }
            else if (s1 == 3)
            {
                id = 812;
            }
        }
        else if (s < 10)
        {
            // 1001..1017 turns into chip ids 1..17 once the 1000 offset is removed.
            id = Random.Range(1001, 1018);
        }
        else if (s < 25)
        {
            int s1 = Random.Range(0, 4);
            if (s1 == 0)
            {
                id = Random.Range(101, 106);
            }
            else if (s1 == 1)
            {
                id = Random.Range(111, 116);
            }
            else if (s1 == 2)
            {
                id = Random.Range(121, 126);
            }
            else if (s1 == 3)
            {
                id = Random.Range(131, 136);
            }
        }
        else if (s < 40)
        {
            id = 52;
            // Quantity 50..700 for id 52, since the upper bound 701 is exclusive.
            q = Random.Range(50, 701);
        }
        else
        {
            // Four bands of five ids each (1–5, 11–15, 21–25, 31–35), with a stack size of 3..7.
            int s1 = Random.Range(0, 4);
            if (s1 == 0)
            {
                id = Random.Range(1, 6);
            }
            else if (s1 == 1)
            {
                id = Random.Range(11, 16);
            }
            else if (s1 == 2)
            {
                id = Random.Range(21, 26);
            }
            else if (s1 == 3)
            {
                id = Random.Range(31, 36);
            }
            q = Random.Range(3, 8);
        }
        int corrupted = 0;
        if (id > 1000)
        {
            id -= 1000;
            GameObject drop = (GameObject)Network.Instantiate(Resources.Load("i"), pos, Quaternion.identity, 0);
            drop.GetComponent<NetworkView>()
                .RPC("Chip", RPCMode.AllBuffered, new object[] { id });
        }
        else
        {
            // The threshold here is 700, unlike 300 in EpicPrize, so the low-id pools above never
            // get the value.
            if (id > 700)
            {
                corrupted = 3;
            }
            int[] itemData = new int[11] { id, q, 0, corrupted, 0, 0, 0, 0, 0, 0, 0 };
            GameObject drop = (GameObject)Network.Instantiate(Resources.Load("i"), pos, Quaternion.identity, 0);
            drop.GetComponent<NetworkView>()
                .RPC("Init", RPCMode.AllBuffered, new object[] { itemData });
        }
    }

    void GlobAether()
    {
        // Grants 0..49 experience; the upper bound is exclusive.
        int t = Random.Range(0, 50);
        AddExp(t);
    }

    void ActivateDroid(int a)
    {
        // The sound plays on every call; the activation below runs only the first time for droid
        // index a, until something else resets activated[a].
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/droid0"), Menuu.soundLevel / 10.0f);
        if (!activated[a])
        {
            activated[a] = true;
            Vector3 target;
            // The target comes from the controller cursor's static coordinates when a controller
            // is in use, otherwise from the mouse converted to world space.
            if (Menuu.usingController)
            {
                target = new Vector3(ControllerCursor.staticX, ControllerCursor.staticY, 0);
            }
            else
            {
                target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
            droid[a].SendMessage("Activate", target);
            // Spawns a local, non-networked marker at the target with z forced to 0.
            Instantiate(Resources.Load("target"), new Vector3(target.x, target.y, 0), Quaternion.identity);
        }
    }

    /// <summary>
    /// Per-slot lockout: UseSkill sets skillUsing[slot] and this clears it 0.2 s later, so held or
    /// repeated input on the same slot fires at most once per 0.2 s.
    /// </summary>
    IEnumerator SkillUsing(int slot)
    {
        yield return new WaitForSeconds(0.2f);
        skillUsing[slot] = false;
    }

    void UseSkill(int slot)
    {
        // The global skilling flag and the per-slot lock are both checked before anything else
        // happens.
        int chipID = combatChips[slot];
        if (!skilling)
        {
            if (!skillUsing[slot])
            {
                // The lock is set before the chip id is checked, so pressing an empty slot still
                // starts the 0.2 s lockout.
                skillUsing[slot] = true;
                StartCoroutine(SkillUsing(slot));
                if (chipID > 0)
                {
                    // The sound and the slot animation play whenever a chip is present, even if
                    // there is too little mana to cast it.
                    GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/error"), Menuu.soundLevel / 10.0f);
                    int manaCost = GetChipCost(chipID);
                    combatChipObj[slot].GetComponent<Animation>().Play();
                    if (manaCost > 0)
                    {
                        if (mana >= manaCost)
                        {
                            // Ward (16) cannot be recast while warding is true; returning here
                            // skips the mana deduction, so the failed cast costs nothing.
                            if (chipID == 16 && warding)
                            {
                                return;
                            }
                            if (chipID == 16)
                            {
                                warding = true;
                            }
                            // Augment 18 swaps the chip's cost for a flat 2 mana, though the mana
                            // >= manaCost check above still uses the full cost.
                            if (Menuu.curAugment != 18)
                            {
                                mana -= manaCost;
                            }
                            else
                            {
                                mana -= 2;
                            }
                            // The skill-name text is parented to the main camera at a fixed local
                            // offset so it stays in the same spot on screen.
                            GameObject g = (GameObject)Instantiate(Resources.Load("txtSkill"), new Vector3(0, 0, 0), Quaternion.identity);
                            g.transform.parent = Camera.main.transform;
                            g.transform.localPosition = new Vector3(-14.0f, 7.0f, 0.35f);
                            g.SendMessage("InitSkill", GetChipName(chipID));
                            BARMANA.GetComponent<Animation>().Play();
                            UpdateMana();
                            // UpdateMana runs before the effect, so the bar shows the new mana
                            // before the chip's effect is dispatched.
                            ActivateCombatChip(chipID);
                            StartCoroutine(WaitChip());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spawns a networked eye at the mouse's world x and y with z 0, then tells all peers to set it
    /// up with final stat index 2.
    /// </summary>
    void Atalanta()
    {
        GameObject eye;
        eye = (GameObject)Network.Instantiate(Resources.Load("proj/eye"),
                                new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0),
                                Quaternion.identity, 0);
        eye.GetComponent<NetworkView>().RPC("Set", RPCMode.All, new object[] { GetFinalStat(2) });

    }


    /// <summary>
    /// Clears the global skilling flag 0.1 s after a successful cast.
    /// </summary>
    IEnumerator WaitChip()
    {
        yield return new WaitForSeconds(0.1f);
        skilling = false;
    }

    void ActivateCombatChip(int id)
    {
        // Having 471 in the first equipped slot adds a Turret call on every chip activation, using
        // final stat 3, before the chip's own effect runs.
        if (equippedIDs[0] == 471)
        {
            MenuScript.player.SendMessage("Turret", GetFinalStat(3));
        }
        // Each case either sends a networked RPC to every peer or a local SendMessage to the
        // player object; ids without a case, and id 0, do nothing.
        switch (id)
        {
            case 1: //GRIT Force
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/swiftness"), Menuu.soundLevel / 10.0f);
                MenuScript.player.GetComponent<NetworkView>().RPC("Swiftness", RPCMode.All, new object[]{ });
                break;
            case 8: //Photon Shift				
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/swiftness"), Menuu.soundLevel / 10.0f);
                MenuScript.player.GetComponent<NetworkView>().RPC("Photon", RPCMode.All, new object[] { });
                break;
            case 9: //Savage Force				
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/savage"), Menuu.soundLevel / 10.0f);
                MenuScript.player.GetComponent<NetworkView>().RPC("Savage", RPCMode.All, new object[] { });
                break;
            case 10: //Triple Slash				
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/swiftness"), Menuu.soundLevel / 10.0f);
                MenuScript.player.GetComponent<NetworkView>().RPC("TripleS", RPCMode.All, new object[] { });
                break;
            case 11: //Atalanta				
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/swiftness"), Menuu.soundLevel / 10.0f);
                Atalanta();
                break;
            case 12: //Plasma C				
                MenuScript.player.SendMessage("Plasma");
                break;
            case 13: //Rivulet!				
                MenuScript.player.SendMessage("Turret", GetFinalStat(3));
                break;

            case 14: //Blaze
                MenuScript.player.SendMessage("Blaze");
                break;
            case 15: //Shock
                MenuScript.player.SendMessage("Shock");
                break;
            case 16: //Ward
                MenuScript.player.GetComponent<NetworkView>().RPC("Ward", RPCMode.All, new object[] { GetFinalStat(5) });
                StartCoroutine(Warding(GetFinalStat(5)));
                break;
            case 17: //Bubble
                MenuScript.player.SendMessage("Bubble");
                break;
            case 18: //Berserk
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/swiftness"), Menuu.soundLevel / 10.0f);
                MenuScript.player.GetComponent<NetworkView>().RPC("Berserk", RPCMode.All, new object[] { });
                break;
            case 19: //Megaslash
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/swiftness"), Menuu.soundLevel / 10.0f);
                MenuScript.player.GetComponent<NetworkView>().RPC("Megaslash", RPCMode.All, new object[] { });
                break;
            case 20: //Hyper
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/swiftness"), Menuu.soundLevel / 10.0f);
                MenuScript.player.GetComponent<NetworkView>().RPC("Hyper", RPCMode.All, new object[] { });
                break;
            case 21: //Trickster
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/swiftness"), Menuu.soundLevel / 10.0f);
                MenuScript.player.GetComponent<NetworkView>().RPC("Trickster", RPCMode.All, new object[] { });
                break;
            case 22: //Copter
                // The Copter strength is three times final stat 3; for example, a stat of 7 sends
                // 21.
                MenuScript.player.SendMessage("Copter", GetFinalStat(3) * 3);
                break;
            case 23: //Mechanic
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/swiftness"), Menuu.soundLevel / 10.0f);
                MenuScript.player.GetComponent<NetworkView>().RPC("Mechanic", RPCMode.All, new object[] { });
                break;
            case 24: //Inferno
                MenuScript.player.SendMessage("Inferno");
                break;
            case 25: //Enhanced
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/swiftness"), Menuu.soundLevel / 10.0f);
                MenuScript.player.GetComponent<NetworkView>().RPC("Enhanced", RPCMode.All, new object[] { });
                break;
            // Same pattern as Ward: the Augur RPC gets final stat 5, and a local timer of the same
            // length keeps auguring true.
            case 26:
                MenuScript.player.GetComponent<NetworkView>().RPC("Augur", RPCMode.All, new object[] { GetFinalStat(5) });
                StartCoroutine(Auguring(GetFinalStat(5)));
                break;
            case 27: //Prism
                MenuScript.player.SendMessage("Prism");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Holds warding true for t * 0.2 s; with final stat 5 at 25 that is 5 s, and UseSkill refuses
    /// Ward recasts for that long.
    /// </summary>
    IEnumerator Warding(int t)
    {
        warding = true;
        yield return new WaitForSeconds(t * 0.2f);
        warding = false;
    }

    /// <summary>
    /// Same timing as Warding: t * 0.2 s of auguring, for example 3 s when t is 15.
    /// </summary>
    IEnumerator Auguring(int t)
    {
        auguring = true;
        yield return new WaitForSeconds(t * 0.2f);
        auguring = false;
    }

    void SavageDash()
    {
    }

    int[] GetDroidStats(int id)
    {
        // Returns {1, 1, 1, 1, 1} for every id, including 1000.
        int[] n = new int[5];
        switch (id)
        {
            case 1000:
                n = new int[] { 1, 1, 1, 1, 1 };
                break;
            default:
                n = new int[] { 1, 1, 1, 1, 1 };
                break;
        }
        return n;
    }

    void DropModItems()
    {
        // Only mod slot 0 is checked and dropped; an id of 0 or below counts as empty.
        if (modSlot[0].id > 0)
        {
            // Packs the item in the standard eleven-int pickup order before the slot is cleared
            // below.
            int[] itemData = new int[] { modSlot[0].id, modSlot[0].q, modSlot[0].exp, modSlot[0].tier,
                modSlot[0].corrupted, modSlot[0].aspect[0], modSlot[0].aspect[1], modSlot[0].aspect[2],
                modSlot[0].aspectLvl[0], modSlot[0].aspectLvl[1], modSlot[0].aspectLvl[2]};
            // The slot is emptied before the pickup is spawned, and RefreshSlotMod then redraws
            // the empty slot.
            modSlot[0] = EmptyItem();
            GameObject drop = (GameObject)Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position, Quaternion.identity, 0);
            drop.GetComponent<NetworkView>()
                .RPC("Init", RPCMode.AllBuffered, new object[] { itemData });
            RefreshSlotMod(0);
        }
    }

    void DropCraftItems()
    {
        // Walks all four craft slots and drops each non-empty one as a separate pickup at the
        // player's position.
        for (int i = 0; i < 4; i++)
        {
            if (craft[i].id > 0)
            {
                int[] itemData = new int[] { craft[i].id, craft[i].q, craft[i].exp, craft[i].tier, craft[i].corrupted, craft[i].aspect[0], craft[i].aspect[1], craft[i].aspect[2], craft[i].aspectLvl[0], craft[i].aspectLvl[1], craft[i].aspectLvl[2] };
                craft[i] = EmptyItem();
                GameObject drop = (GameObject)Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position, Quaternion.identity, 0);
                drop.GetComponent<NetworkView>()
                    .RPC("Init", RPCMode.AllBuffered, new object[] { itemData });
                RefreshSlotCraft(i);
            }
        }
    }

    void DropItem()
    {
        // Keeps a local copy in h and clears holdingItem right away, so the drop is built from h.
        Item h = holdingItem;
        holdingItem = EmptyItem();

        // A held combat chip carries only its id, so it goes out through the Chip RPC instead of
        // the full eleven-int Init data.
        if (holdingCombatChip)
        {
            Vector3 p = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
            // Drops use the "i2" prefab at the mouse's world position, while prize and slot drops
            // use "i" at the given or player position.
            GameObject drop = (GameObject)Network.Instantiate(Resources.Load("i2"), p, Quaternion.identity, 0);
            drop.GetComponent<NetworkView>()
                    .RPC("Chip", RPCMode.AllBuffered, new object[] { h.id });
            droppingItem = false;
            holdingCombatChip = false;
        }
        else
        {
            int[] itemData = new int[] { h.id, h.q, h.exp, h.tier, h.corrupted, h.aspect[0], h.aspect[1], h.aspect[2], h.aspectLvl[0], h.aspectLvl[1], h.aspectLvl[2] };
            Vector3 p = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
            GameObject drop = (GameObject)Network.Instantiate(Resources.Load("i2"), p, Quaternion.identity, 0);
            drop.GetComponent<NetworkView>()
                    .RPC("Init", RPCMode.AllBuffered, new object[] { itemData });
            droppingItem = false;
            

        }
        RefreshHoldingSlot();
    }

    void PlaceItemCraft(int slot)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel / 10.0f);
        // Any item already in the craft slot is overwritten, not swapped into the hand.
        craft[slot] = holdingItem;
        holdingItem = EmptyItem();
        RefreshSlotCraft(slot);
        RefreshHoldingSlot();
        // CraftCheck runs after every craft-grid change so the recipe result reflects the new
        // contents.
        CraftCheck();
    }

    void PlaceCombatChip(int slot)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel / 10.0f);
        // Only the id is stored; a combat-chip slot keeps no quantity or stats.
        combatChips[slot] = holdingItem.id;
        holdingItem = EmptyItem();
        RefreshCombatChipMenu();
        holdingCombatChip = false;
        RefreshHoldingSlot();
        // HP and mana are refreshed because equipped chips can change them.
        UpdateHP();
        UpdateMana();
    }

    void PlaceItemMod(int slot)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel / 10.0f);
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/mod2"), Menuu.soundLevel / 10.0f);
        modSlot[slot] = holdingItem;
        holdingItem = EmptyItem();

        // Gear mods are recalculated and the wire animation played before the slot icon and hand
        // are redrawn.
        RefreshGearMods();
        modWires.gameObject.SendMessage("Animd");
        RefreshSlotMod(slot);
        RefreshHoldingSlot();
    }

    void PlaceItemStorage(int slot)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel / 10.0f);
        // Storage is paged 30 slots at a time; for example, slot 5 on page 2 writes storage[65].
        int rs = slot + curStoragePage * 30;
        storage[rs] = holdingItem;
        holdingItem = EmptyItem();
        RefreshSlotStorage(slot);
        RefreshHoldingSlot();
    }

    void PlaceItem(int slot)
    {
        print("asdfasdf " + GameScript.MODS[24]);
        // Slot rules: 36 takes ids 300–599, 37 takes 600–699, 38 takes 700–799, 39 takes 800–899,
        // 40–41 take 900–999, and 42–44 take 1000–1999. Slots 0–5 refuse 1000–1999 once droidCount
        // reaches 3, and slots 6–35 accept any id.
        if (
			(slot == 36 && (holdingItem.id < 300 || holdingItem.id > 599)) ||
			(slot == 37 && (holdingItem.id < 600 || holdingItem.id > 699)) || 
			(slot == 38 && (holdingItem.id < 700 || holdingItem.id > 799)) || 
			(slot == 39 && (holdingItem.id < 800 || holdingItem.id > 899)) ||
			(slot >= 42 && slot <= 44 && (holdingItem.id < 1000 || holdingItem.id > 1999)) ||
			((slot == 40 || slot == 41) && (holdingItem.id < 900 || holdingItem.id > 999)) ||
            (slot < 6 && holdingItem.id >= 1000 && holdingItem.id < 2000 && droidCount >= 3)
			)
        {
            Error(2);
        }
        else
        {
            // Runs EmblemForging before the item lands when emblemAgain is set.
            if (emblemAgain)
            {
                EmblemForging();
            }
            inventory[slot] = holdingItem;
            holdingItem = EmptyItem();
            RefreshSlot(slot);
            RefreshHoldingSlot();
            // Only slots 42–44 holding an id in 1000–1999 count as droids; droid index is slot -
            // 42, so slot 43 drives droid[1].
            if (inventory[slot].id >= 1000 && slot > 41 && slot < 45 && inventory[slot].id < 2000)
            {
                droidCount++;
                UpdateDroids();
                droid[slot - 42].SendMessage("SetStats", inventory[slot].id);
            }
            // Every slot above 35, including droid slots 42–44, goes through the equip path below,
            // which plays sound and feedback and folds the item into GEARSTAT.
            if (slot > 35)
            {
                if (slot > 41)
                {
                    GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/placeD"), Menuu.soundLevel / 10.0f);
                }
                else
                {
                    GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bling"), Menuu.soundLevel / 10.0f);
                }
                Instantiate(Resources.Load("clickBurst"), new Vector3(invIcon[slot].transform.position.x, invIcon[slot].transform.position.y, 0), Quaternion.identity);
                // Here only slots 36–39 write equippedIDs; slots 40–44 leave it unchanged.
                if (slot == 36)
                {
                    equippedIDs[0] = inventory[slot].id;
                }
                else if (slot == 37)
                {
                    equippedIDs[1] = inventory[slot].id;
                }
                else if (slot == 38)
                {
                    equippedIDs[2] = inventory[slot].id;
                }
                else if (slot == 39)
                {
                    equippedIDs[3] = inventory[slot].id;
                }
                int g;
                int[] baseStats = GetGearBaseStats(inventory[slot].id);
                int lvl = GetItemLevel(inventory[slot].exp);
                // For each of the six stats with a positive base, adds tier * 3 + base * level;
                // for example, tier 2, base 4 and level 3 add 6 + 12 = 18.
                for (g = 0; g < 6; g++)
                {
                    if (baseStats[g] > 0)
                    {
                        GEARSTAT[g] += inventory[slot].tier * 3 + (baseStats[g] * lvl);
                        txtPlayerStat[g].GetComponent<Animation>().Play();
                    }
					for (int a = 0; a < 3; a++)
					{
						// Aspect ids 201–206 map to stats 0–5, each adding its aspect level; for
						// example, aspect 203 at level 5 adds 5 to GEARSTAT[2].
						if (inventory[slot].aspect[a]-200 == g+1)
						{
							GEARSTAT[g] += inventory[slot].aspectLvl[a];
							txtPlayerStat[g].GetComponent<Animation>().Play();
						}
					}
                }
                RefreshStats();
                // Clears earlier buffered RPCs on the appearance view so only the newest UA call
                // stays buffered for players who join later.
                Network.RemoveRPCs(MenuScript.playerAppearance.GetComponent<NetworkView>().viewID);
                MenuScript.playerAppearance.GetComponent<NetworkView>()
                                                    .RPC("UA", RPCMode.AllBuffered, new object[] { equippedIDs, 0, dead });
                RefreshMODS();
                UpdateHP();
                UpdateEnergy();
                UpdateMana();
            }
            else
            {
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel / 10.0f);
            }
        }
    }

    void RefreshGearStats(int slot)
    {
    }

    /// <summary>
    /// Rebuilds the droid list from inventory slots 42–44 and replaces the buffered UA call, so
    /// peers and late joiners see the current three ids, 0 included for empty slots.
    /// </summary>
    void UpdateDroids()
    {
        Network.RemoveRPCs(droidManager.GetComponent<NetworkView>().viewID);
        int[] ids = new int[3];
        for (int i = 0; i < 3; i++)
        {
            ids[i] = inventory[i + 42].id;
        }
        droidManager.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, new object[] { ids });
    }

    void PlaceOneItemCraft(int slot)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK2"), Menuu.soundLevel / 10.0f);
        // Stacks onto the craft slot if the ids match; otherwise it replaces the slot with one
        // unit that keeps the held item's exp, tier, corruption and aspects.
        if (craft[slot].id == holdingItem.id)
        {
            craft[slot].q += 1;
        }
        else
        {
            craft[slot] = new Item(holdingItem.id, 1, holdingItem.exp, holdingItem.tier, holdingItem.corrupted, holdingItem.aspect, holdingItem.aspectLvl);
        }
        // Only one unit leaves the hand, and CraftCheck then re-evaluates the grid.
        holdingItem.q -= 1;
        RefreshSlotCraft(slot);
        RefreshHoldingSlot();
        CraftCheck();
    }

    void PlaceOneItemStorage(int slot)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK2"), Menuu.soundLevel / 10.0f);
        // Same 30-per-page indexing as PlaceItemStorage; slot 0 on page 1 is storage[30].
        int rs = slot + 30 * curStoragePage;
        if (storage[rs].id == holdingItem.id)
        {
            storage[rs].q += 1;
        }
        else
        {
            storage[rs] = new Item(holdingItem.id, 1, holdingItem.exp, holdingItem.tier, holdingItem.corrupted, holdingItem.aspect, holdingItem.aspectLvl);
        }
        holdingItem.q -= 1;
        RefreshSlotStorage(slot);
        RefreshHoldingSlot();
    }

    /// <summary>
    /// Drops a single unit from the held stack into an inventory slot, stacking when the ids match.
    /// </summary>
    void PlaceOneItem(int slot)
    {
        // Same slot rules as PlaceItem, except that slots 0–5 refuse every id in 1000–1999
        // whatever droidCount is.
        if (
			(slot == 36 && (holdingItem.id < 300 || holdingItem.id > 599)) ||
			(slot == 37 && (holdingItem.id < 600 || holdingItem.id > 699)) || 
			(slot == 38 && (holdingItem.id < 700 || holdingItem.id > 799)) || 
			(slot == 39 && (holdingItem.id < 800 || holdingItem.id > 899)) ||
			(slot >= 42 && slot <= 44 && (holdingItem.id < 1000 || holdingItem.id > 1999)) ||
			((slot == 40 || slot == 41) && (holdingItem.id < 900 || holdingItem.id > 999)) ||
            (slot < 6 && holdingItem.id >= 1000 && holdingItem.id < 2000) 
			)
        {
            print("不能放置于此！");
        }
        else
        {
            print("放置一件物品");

            if (emblemAgain)
            {
                EmblemForging();
            }
            // A matching id only increases the quantity; a different id replaces the slot with one
            // unit and drops whatever was there.
            if (inventory[slot].id == holdingItem.id)
            {
                inventory[slot].q += 1;
            }
            else
            {
                inventory[slot] = new Item(holdingItem.id, 1, holdingItem.exp, holdingItem.tier, holdingItem.corrupted, holdingItem.aspect, holdingItem.aspectLvl);
            }
            holdingItem.q -= 1;
            print("持有物品" + holdingItem.id + " x" + holdingItem.q);
            RefreshSlot(slot);
            RefreshHoldingSlot();
            print("持有物品" + holdingItem.id + " x" + holdingItem.q);
            if (inventory[slot].id >= 1000 && slot > 41 && slot < 45 && inventory[slot].id < 2000)
            {
                droidCount++;
                UpdateDroids();
                droid[slot - 42].SendMessage("SetStats", inventory[slot].id);
            }
            // Unlike PlaceItem, this path also writes slots 40 and 41 into equippedIDs[4] and [5],
            // and it skips the RefreshMODS and HP, energy and mana updates.
            if (slot > 35)
            {
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bling"), Menuu.soundLevel / 10.0f);
                if (slot == 36)
                {
                    equippedIDs[0] = inventory[slot].id;
                }
                else if (slot == 37)
                {
                    equippedIDs[1] = inventory[slot].id;
                }
                else if (slot == 38)
                {
                    equippedIDs[2] = inventory[slot].id;
                }
                else if (slot == 39)
                {
                    equippedIDs[3] = inventory[slot].id;
                }
                else if (slot == 40)
                {
                    equippedIDs[4] = inventory[slot].id;
                }
                else if (slot == 41)
                {
                    equippedIDs[5] = inventory[slot].id;
                }
                int g;
                int[] baseStats = GetGearBaseStats(inventory[slot].id);
                int lvl = GetItemLevel(inventory[slot].exp);
                // Same stat fold-in as PlaceItem, applied to the item now in the slot even when it
                // was stacked onto an existing one.
                for (g = 0; g < 6; g++)
                {
                    if (baseStats[g] > 0)
                    {
                        GEARSTAT[g] += inventory[slot].tier * 3 + (baseStats[g] * lvl);
                        txtPlayerStat[g].GetComponent<Animation>().Play();
                    }
                    for (int a = 0; a < 3; a++)
                    {
                        if (inventory[slot].aspect[a] - 200 == g + 1)
                        {
                            GEARSTAT[g] += inventory[slot].aspectLvl[a];
                            txtPlayerStat[g].GetComponent<Animation>().Play();
                        }
                    }
                }
                RefreshStats();
                Network.RemoveRPCs(MenuScript.playerAppearance.GetComponent<NetworkView>().viewID);
                MenuScript.playerAppearance.GetComponent<NetworkView>()
                                                    .RPC("UA", RPCMode.AllBuffered, new object[] { equippedIDs, 0, dead });
            }
            else
            {
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK2"), Menuu.soundLevel / 10.0f);
            }
        }
    }

    void SelectItemCraft(int slot)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel / 10.0f);
        // Picking up from the craft grid resets craftValue to 0 and takes the whole stack into the
        // hand before CraftCheck runs.
        craftValue = 0;
        holdingItem = craft[slot];
        craft[slot] = EmptyItem();
        RefreshSlotCraft(slot);
        RefreshHoldingSlot();
        CraftCheck();
    }

    void SelectCombatChip(int slot)
    {
        // Ignored while exitingcombatmode is set.
        if (!exitingcombatmode)
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"), Menuu.soundLevel / 10.0f);
            holdingItem = EmptyItem();
            // Setting holdingCombatChip makes DropItem and PlaceCombatChip treat the held id as a
            // chip.
            holdingCombatChip = true;
            holdingItem.id = combatChips[slot];
            // The entry cleared is indexed by the field slotID, not by the slot argument.
            combatChips[slotID] = 0;
            RefreshCombatChipMenu();
            RefreshHoldingSlot();
            UpdateHP();
            UpdateMana();
        }
    }
}
