/*
 * Sets up a platform for the current biome and, on the server, fills it with networked objects.
 * Start loads the body and grass materials by the SpawnerScript.curBiome number. It then starts
 * Move for moving platforms, and either SpawnTownObjects or SpawnObjects depending on
 * GameScript.isTown. Both spawners place up to 4 (small) or 6 (big) objects 5 units apart and
 * record them in stuff. OnDestroy then network-destroys those objects with the platform. Clients
 * only set materials and rely on the server's network instantiation for the objects.
 */
using System.Collections;
using UnityEngine;

public class PlatformScript : MonoBehaviour
{
    public bool isMoving;
    public GameObject b;
    public bool isBig;
    public int type;
    private bool moving;
    private int dir;
    public GameObject[] grass = new GameObject[2];
    /// <summary>
    /// Has 20 slots, but the spawners fill at most 6. Slots where nothing spawned stay null.
    /// </summary>
    private GameObject[] stuff = new GameObject[20];

    private void Start()
    {
        if (isBig)
        {
            // Builds paths like plat/p{biome}s1 for big platforms and s0 for small ones.
            b.GetComponent<Renderer>().material = (Material)Resources.Load("plat/p" + SpawnerScript.curBiome + "s1");
        }
        else
        {
            b.GetComponent<Renderer>().material = (Material)Resources.Load("plat/p" + SpawnerScript.curBiome + "s0");
        }

        grass[0].GetComponent<Renderer>().material = (Material)Resources.Load("plat/g" + SpawnerScript.curBiome + "g0");
        grass[1].GetComponent<Renderer>().material = (Material)Resources.Load("plat/g" + SpawnerScript.curBiome + "g1");
        if (Network.isServer)
        {
            if (isMoving)
            {
                StartCoroutine(Move());
            }

            if (GameScript.isTown)
            {
                StartCoroutine(SpawnTownObjects());
            }
            else
            {
                StartCoroutine(SpawnObjects());
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// Flips dir every 2 seconds for as long as the platform exists.
    /// </summary>
    private IEnumerator Move()
    {
        moving = true;
        print("movin");
        while (true)
        {
            dir = 1;
            yield return new WaitForSeconds(2f);
            dir = -1;
            yield return new WaitForSeconds(2f);
        }
    }

    private void Update()
    {
        if (Network.isServer && moving)
        {
            // At speed 2 for 2 seconds, the platform moves 4 units each way before turning back.
            GetComponent<Rigidbody>().velocity = new Vector3(dir * 2, 0f, 0f);
        }
    }

    private IEnumerator SpawnObjects()
    {
        int startingPos;
        int loop;
        if (isBig)
        {
            startingPos = 12;
            loop = 6;
        }
        else
        {
            startingPos = 8;
            loop = 4;
        }

        // Slots start half a span left of center. Small platforms get x offsets -8, -3, 2, 7 and
        // big ones get -12, -7, -2, 3, 8, 13.
        float curX = transform.position.x - startingPos;
        float curY = transform.position.y + 1.5f;
        for (int i = 0; i < loop; i++)
        {
            // Over 0–19: 0–3 ore (20%), 4–9 tree (30%), 10–11 plant (10%), 12–14 hazard (15%), 15
            // hive (5%), and 16–19 leave the slot empty (20%).
            int spawnID = Random.Range(0, 20);
            if (spawnID < 4)
            {
                stuff[i] = (GameObject)Network.Instantiate(Resources.Load("obj/ore"), new Vector3(curX, curY, 0f), Quaternion.identity, 0);
            }
            else if (spawnID < 10)
            {
                stuff[i] = (GameObject)Network.Instantiate(Resources.Load("obj/tree" + SpawnerScript.curBiome), new Vector3(curX, curY, 0f), Quaternion.identity, 0);
            }
            else if (spawnID < 12)
            {
                stuff[i] = (GameObject)Network.Instantiate(Resources.Load("obj/plant" + SpawnerScript.curBiome), new Vector3(curX, curY, 0f), Quaternion.identity, 0);
            }
            else if (spawnID < 15)
            {
                // SpawnerScript.hazards is shared by hazards and hives, so together they stop at
                // 10. Past that cap, those rolls leave the slot empty.
                if (SpawnerScript.hazards < 10)
                {
                    SpawnerScript.hazards++;
                    stuff[i] = (GameObject)Network.Instantiate(Resources.Load("haz/haz" + SpawnerScript.curBiome), new Vector3(curX, curY, 0f), Quaternion.identity, 0);
                }
            }
            else if (spawnID < 16)
            {
                if (SpawnerScript.hazards < 10)
                {
                    SpawnerScript.hazards++;
                    stuff[i] = (GameObject)Network.Instantiate(Resources.Load("obj/dunebugHive"), new Vector3(curX, curY, 0f), Quaternion.identity, 0);
                }
            }

            curX += 5f;
        }

        yield return null;
    }

    private IEnumerator SpawnTownObjects()
    {
        bool negate = false;
        int startingPos;
        int loop;
        if (isBig)
        {
            startingPos = 12;
            loop = 6;
        }
        else
        {
            startingPos = 8;
            loop = 4;
        }

        float curX = transform.position.x - startingPos;
        float curY = transform.position.y + 2f;
        for (int i = 0; i < loop; i++)
        {
            if (!negate)
            {
                // Over 0–9: 0–4 item stand (50%), 5–6 house (20%), 7–8 npc (20%), and 9 leaves the
                // slot empty.
                int curThing = Random.Range(0, 10);
                if (curThing < 5)
                {
                    stuff[i] = (GameObject)Network.Instantiate(Resources.Load("npc/itemStand"), new Vector3(curX, curY, 0f), Quaternion.identity, 0);
                }
                else if (curThing < 7)
                {
                    stuff[i] = (GameObject)Network.Instantiate(Resources.Load("npc/house" + SpawnerScript.curBiome), new Vector3(curX, curY, 0f), Quaternion.identity, 0);
                    // A house takes up the next slot too: negate makes the next pass skip spawning
                    // and then clears itself.
                    negate = true;
                }
                else if (curThing < 9)
                {
                    // The npc is moved a further i×3 to the right and 1 unit up. For example, slot
                    // 2 of a small platform ends up at x offset 8.
                    stuff[i] = (GameObject)Network.Instantiate(Resources.Load("npc/npc" + SpawnerScript.curBiome), new Vector3(curX + (i * 3), curY + 1f, 0f), Quaternion.identity, 0);
                }
            }
            else
            {
                negate = false;
            }

            curX += 5f;
        }

        yield return null;
    }

    private void OnDestroy()
    {
        if (Network.isServer)
        {
            // Only the server removes the objects, and null slots are skipped.
            for (int a = 0; a < 20; a++)
            {
                if (stuff[a])
                {
                    // Buffered RPCs are removed before each destroy, so late joiners do not get
                    // calls for removed views.
                    Network.RemoveRPCs(stuff[a].GetComponent<NetworkView>().viewID);
                    Network.Destroy(stuff[a]);
                }
            }
        }
    }
}
