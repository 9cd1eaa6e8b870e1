/*
 * Runs harvestable world objects whose id band (below 50, 50–99, 100–149, 150–199) picks their
 * name, drop table, harvest modifier and the stat they raise. Each hit broadcasts a drop and an
 * animation to all peers. When hp runs out, the server alone runs AttemptDie. AttemptDie sends a
 * buffered Die to everyone, hides the object, and destroys it over the network five seconds later.
 * Hover handling shows a marker while the mouse or a layer-30 trigger is over the object, and
 * limits how often the hover sound plays.
 */
using UnityEngine;
using System.Collections;

public class ObjectScript : MonoBehaviour
{
    public GameObject hover;
    public int id;
    public GameObject b;
    private int hp;
    private bool dying;
    private bool hoversound;
    private bool hoversound2;
    void Awake()
    {

        dying = false;


        if (Network.isServer)
        {
            // Only the server sets hp, so three hits there bring the object down.
            hp = 3;
        }
        // Names follow the id band. Ids of 200 or more keep their prefab name.
        if (id < 50)
        {
            gameObject.name = "矿物";
        }
        else if (id < 100)
        {
            gameObject.name = "树木";
        }
        else if (id < 150)
        {
            gameObject.name = "植被";
        }
        else if (id < 200)
        {
            gameObject.name = "虫巢";
        }

    }
    [RPC]
    void Hit()
    {
        DropItem();
        hp--;
        GetComponent<NetworkView>().RPC("Anim", RPCMode.All, new object[0]);
        if (hp <= 0)
        {
            if (Network.isServer)
            {
                AttemptDie();
            }
            else
            {
                GetComponent<NetworkView>().RPC("AttemptDie", RPCMode.Server, new object[0]);
            }
        }
    }
    [RPC]
    void HitOre()
    {
        DropItem();
        hp--;
        GetComponent<NetworkView>().RPC("Anim", RPCMode.All, new object[0]);
        if (hp <= 0)
        {
            if (Network.isServer)
            {
                AttemptDie();
            }
            else
            {
                GetComponent<NetworkView>().RPC("AttemptDie", RPCMode.Server, new object[0]);
            }
        }
    }
    [RPC]
    void HitPlant()
    {
        DropItem();
        hp--;
        GetComponent<NetworkView>().RPC("Anim", RPCMode.All, new object[0]);
        if (hp <= 0)
        {
            if (Network.isServer)
            {
                AttemptDie();
            }
            else
            {
                GetComponent<NetworkView>().RPC("AttemptDie", RPCMode.Server, new object[0]);
            }
        }
    }
    [RPC]
    void HitBug()
    {
        DropItem();
        hp--;
        GetComponent<NetworkView>().RPC("Anim", RPCMode.All, new object[0]);
        if (hp <= 0)
        {
            if (Network.isServer)
            {
                AttemptDie();
            }
            else
            {
                GetComponent<NetworkView>().RPC("AttemptDie", RPCMode.Server, new object[0]);
            }
        }
    }
    [RPC]
    void Anim()
    {
        b.GetComponent<Animation>().Play();
    }
    [RPC]
    void AttemptDie()
    {
        // The dying flag stops repeated hits at zero hp from starting a second Exile or sending
        // Die twice.
        if (!dying)
        {
            dying = true;
            StartCoroutine(Exile());
            // AllBuffered also delivers Die to peers that join later, so they see the object as
            // gone and count its stats.
            GetComponent<NetworkView>().RPC("Die", RPCMode.AllBuffered, new object[0]);
        }
    }
    IEnumerator Exile()
    {
        yield return new WaitForSeconds(5.0f);
        // The buffered calls are cleared before the destroy so later joiners do not replay them
        // for an object that no longer exists.
        Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
        Network.Destroy(gameObject);
    }
    [RPC]
    void Die()
    {
        if (id < 50)
        {
            // Ore in biome 2 also tells the camera object to run Scarab, but only on the server,
            // so it happens once.
            if (Network.isServer && SpawnerScript.curBiome == 2)
            {
                Camera.main.gameObject.SendMessage("Scarab");
            }
            Menuu.characterStat[5]++;
        }
        else if (id < 100)
        {
            Menuu.characterStat[4] += 1;
        }
        else if (id < 150)
        {
            Menuu.characterStat[4] += 1;
        }
        else if (id < 200)
        {
            Menuu.characterStat[6]++;
        }
        GameScript.cadetValue += 2;

        // Moving the object far off-screen hides it at once on every peer during the five seconds
        // before Exile destroys it.
        transform.position = new Vector3(-100.0f, -100.0f, 0.0f); 
        
    }
    void DropItem()
    {
        GetComponent<NetworkView>().RPC("DropLocal", RPCMode.All, new object[0]);
    }
    [RPC]
    void DropLocal()
    {
        StartCoroutine(DropItemLocal());       
    }
    /// <summary>
    /// Runs on each peer through DropLocal. Each creates its own local pickup and does its own
    /// random rolls.
    /// </summary>
    IEnumerator DropItemLocal()
    {
        int[] st = new int[8];
        GameObject drop = (GameObject)Instantiate((GameObject)Resources.Load("i3"), transform.position, Quaternion.identity);
 

        Item itemDrop = new Item(0, 1, 0, 0, 0, new int[3], new int[3]);
        int rand = Random.Range(0, 100);
        
            // st holds 11 ints for the pickup's InitL: st[0] is set from this object's id below,
            // and st[1] later gets the harvest bonus. Ids with no case keep the Item's values.
            st = new int[11] { itemDrop.id, itemDrop.q, itemDrop.exp, itemDrop.tier, itemDrop.corrupted, itemDrop.aspect[0], itemDrop.aspect[1], itemDrop.aspect[2], itemDrop.aspectLvl[0], itemDrop.aspectLvl[1], itemDrop.aspectLvl[2] };
            if (id == 0)
            {
                st[0] = 1;
            }
            else if (id == 1)
            {
                st[0] = 2;
            }
            else if (id == 2)
            {
                st[0] = 1;
                // Ids 2 and 101 put 1 or 2 in st[1] before the bonus is added.
                st[1] = Random.Range(1, 3);
            }
            else if (id == 3)
            {
                st[0] = 3;
            }
            else if (id == 4)
            {
                st[0] = 4;
            }
            else if (id == 5)
            {
                st[0] = 5;
            }
            else if (id == 50)
            {
                st[0] = 11;
            }
            else if (id == 51)
            {
                st[0] = 13;
            }
            else if (id == 52)
            {
                st[0] = 11;
            }
            else if (id == 53)
            {
                st[0] = 12;
            }
            else if (id == 54)
            {
                st[0] = 13;
            }
            else if (id == 55)
            {
                st[0] = 14;
            }
            else if (id == 56)
            {
                st[0] = 15;
            }
            else if (id == 100)
            {
                st[0] = 11;
            }
            else if (id == 101)
            {
                st[0] = 11;
                st[1] = Random.Range(1, 3);
            }
            else if (id == 102)
            {
                st[0] = 32;
            }
            else if (id == 150)
            {
                st[0] = 31;
            }
            else if (id == 151)
            {
                st[0] = 32;
            }
            else if (id == 152)
            {
                st[0] = 33;
            }
            else if (id == 153)
            {
                st[0] = 35;
            }
            else if (id == 154)
            {
                st[0] = 34;
            }
            
        if (GameScript.challengeLevel > 0)
        {
            // The chance is challengeLevel × 2 out of 200. At level 5 that is 10/200, or 5%, for
            // an extra item with id 201..220. The next roll uses half that rate for an item with
            // id 86..88.
            if (Random.Range(0, 200) < GameScript.challengeLevel * 2)
            {
                Camera.main.SendMessage("AUDSPEC2", SendMessageOptions.DontRequireReceiver);
                int[] rareStats = new int[11] { Random.Range(201, 221), 1, 0, 0,0,0,0,0,0,0,0 };
                GameObject rareDrop = (GameObject)Instantiate((GameObject)Resources.Load("i3"), transform.position, Quaternion.identity);
               
                rareDrop.SendMessage("InitL", rareStats);
            }
            if (Random.Range(0,200) < GameScript.challengeLevel * 1)
            {
                Camera.main.SendMessage("AUDSPEC3", SendMessageOptions.DontRequireReceiver);
                int[] rareStats = new int[11] { Random.Range(86, 89), 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
                GameObject rareDrop = (GameObject)Instantiate((GameObject)Resources.Load("i3"), transform.position, Quaternion.identity);
                rareDrop.SendMessage("InitL", rareStats);
            }
        }


        int harvestMod = 0;
        if (id < 50)
        {
            harvestMod = GameScript.MODS[19];
        }
        else if (id < 150)
        {
            harvestMod = GameScript.MODS[20];
        }
        else if (id < 200)
        {
            harvestMod = GameScript.MODS[22];
        }
       
        // The roll is 0..89 plus harvestMod × 1.5, truncated. With no modifier the bonus is at
        // most 1 (rolls 81–89). With harvestMod 10 a roll of 80 becomes 95 and gives bonus 2.
        int roll = Random.Range(0, 90);
        roll += (int)(harvestMod * 1.5f);
        int bonus = 0;
        if (roll > 110)
            bonus = 4;
        else if (roll > 100)
            bonus = 3;
        else if (roll > 90)
            bonus = 2;
        else if (roll > 80)
            bonus = 1;

        st[1] = st[1] + bonus;
        drop.SendMessage("InitL", st);



        yield return null;
    }
    Item EmptyItem()
    {
        Item item = new Item(0, 0, 0, 0, 0, new int[3], new int[3]);
        return item;
    }
    
    void OnTriggerEnter(Collider c)
    {
        // Layer 30 is the only layer that counts for hover, so other colliders entering the
        // trigger are ignored.
        if (c.gameObject.layer == 30)
        {
            if (hover != null && !GameScript.combatMode)
            {
                GameScript.hoveringobj = true;
                hover.SetActive(true);
                // hoversound keeps AUDSPEC4 from firing again until Hoversoundoff clears it, 0.2 s
                // after the hover ends.
                if (!hoversound)
                {
                    hoversound = true;
                    Camera.main.SendMessage("AUDSPEC4", SendMessageOptions.DontRequireReceiver);
                }

            }
        }
    }
    void OnTriggerExit(Collider c)
    {
        if (c.gameObject.layer == 30)
        {
            if (hover != null)
            {
                GameScript.hoveringobj = false;
                hover.SetActive(false);
                // hoversound2 keeps repeated exits from starting more than one reset coroutine.
                if (!hoversound2)
                {
                    hoversound2 = true;
                    StartCoroutine(Hoversoundoff());
                }

            }
        }
    }
    void OnMouseOver()
    {

        if (hover != null && !GameScript.combatMode)
        {
            GameScript.hoveringobj = true;
            hover.SetActive(true);
            if (!hoversound)
            {
                hoversound = true;
                Camera.main.SendMessage("AUDSPEC4", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    void OnMouseExit()
    {
        if (hover != null)
        {
            GameScript.hoveringobj = false;
            hover.SetActive(false);
            if (!hoversound2)
            {
                hoversound2 = true;
                StartCoroutine(Hoversoundoff());
            }
        }
    }
    IEnumerator Hoversoundoff()
    {
        yield return new WaitForSeconds(0.2f);
        hoversound = false;
        hoversound2 = false;
    }
}
