/*
 * Marks a one-use stand that bursts when a local player-layer object touches it. The touching peer
 * plays a squish sound and asks the server, directly or by RPC, to run SpawnW. The server then
 * runs Burst once, raising PlagueBeast.plagueCounter and telling every peer to drop two items. The
 * spawned and spawning flags stop repeat triggers on the same peer.
 */
using System.Collections;
using UnityEngine;

public class PlagueStand : MonoBehaviour
{
    private bool spawned;
    private bool spawning;

    private void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.layer == 8)
        {
            // Only the peer that owns the touching object reacts, so one touch does not trigger
            // the stand on every machine.
            if (c.gameObject.GetComponent<NetworkView>().viewID.isMine)
            {
                SpawnWorm();
            }
        }
    }

    private void SpawnWorm()
    {
        if (!spawned)
        {
            spawned = true;
            if (Network.isServer)
            {
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/squish"), Menuu.soundLevel / 10f);
                SpawnW();
            }
            else
            {
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/squish"), Menuu.soundLevel / 10f);
                // The client plays the animation itself, because Burst plays it only on the
                // server.
                gameObject.GetComponent<NetworkView>().RPC("SpawnW", RPCMode.Server);
                GetComponent<Animation>().Play();
            }
        }
    }

    [RPC]
    private void SpawnW()
    {
        // The spawning guard makes the server burst each stand once, even if it gets RPCs from
        // several clients.
        if (!spawning)
        {
            spawning = true;
            StartCoroutine(Burst());
            spawned = true;
        }
    }

    private IEnumerator Burst()
    {
        GetComponent<Animation>().Play();
        // This runs on the server, so the count that PlagueBeast.CounterCheck polls goes up there.
        PlagueBeast.plagueCounter++;
        spawned = true;
        GetComponent<NetworkView>().RPC("DropLocal", RPCMode.All);
        yield return null;
    }

    [RPC]
    private void DropLocal()
    {
        // Random ranges exclude the upper bound, so q is 1 to 5 and exp is 5 to 34.
        Item item = new Item(52, Random.Range(1, 6), Random.Range(5, 35), 0, 0, new int[3], new int[3]);
        // The eleven values are packed in the order id, q, exp, tier, corrupted, three aspects,
        // three aspect levels. InitL receives this order.
        int[] creditStats = new int[] { item.id, item.q, item.exp, item.tier, item.corrupted, item.aspect[0], item.aspect[1], item.aspect[2], item.aspectLvl[0], item.aspectLvl[1], item.aspectLvl[2] };
        // Each peer makes its own local copy of the drop.
        GameObject creditDrop = (GameObject)Instantiate(Resources.Load("i3"), transform.position, Quaternion.identity);
        creditDrop.SendMessage("InitL", creditStats);
        item = new Item(51, Random.Range(1, 6), Random.Range(5, 35), 0, 0, new int[3], new int[3]);
        int[] fragmentStats = new int[] { item.id, item.q, item.exp, item.tier, item.corrupted, item.aspect[0], item.aspect[1], item.aspect[2], item.aspectLvl[0], item.aspectLvl[1], item.aspectLvl[2] };
        GameObject fragmentDrop = (GameObject)Instantiate(Resources.Load("i3"), transform.position, Quaternion.identity);
        fragmentDrop.SendMessage("InitL", fragmentStats);
    }
}
