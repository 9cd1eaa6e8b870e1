/*
 * Marks a mission objective as done once and hands out its rewards on every peer. Complete can be
 * called many times, but its flag lets only the first call send a buffered Disable to all peers.
 * Disable raises stats and objective counts, asks GameScript to check the objectives, turns off
 * the collider, and starts two coroutines. Those coroutines spill experience orbs and item pickups
 * at the objective's position.
 */
using UnityEngine;
using System.Collections;

public class ObjectiveScript : MonoBehaviour {
    private bool completed;
    [RPC]
    void Complete()
    {
        if (!completed)
        {
            completed = true;
            // AllBuffered means peers that join later also run Disable and get the objective's
            // rewards.
            GetComponent<NetworkView>().RPC("Disable", RPCMode.AllBuffered, new object[0]);
        }
    }
    [RPC]
    void Disable()
    {
        GameScript.cadetValue += 7;
        Menuu.characterStat[3]++;
        MenuScript.player.SendMessage("W");
        GameScript.objectivesComplete++;
        GameScript g = (GameScript)Camera.main.GetComponent("GameScript");
        g.CheckObjectives();
        // Turning off the collider stops the objective from being triggered again on this peer.
        GetComponent<Collider>().enabled = false;
        StartCoroutine(EXP());
        StartCoroutine(CREDIT());
    }
    IEnumerator EXP()
    {
        // The total is 10..49 plus 255 per challenge level. It is paid out biggest orb first, one
        // orb every 0.2 s.
        int exp = Random.Range(10, 50);
        exp += GameScript.challengeLevel * 255;
        while (exp > 0)
        {
            // The checks are strict, so an orb is taken only when more than its value remains. For
            // example, 37 pays exp4 (17 left), exp3 (2 left), then two exp0 orbs.
            if ((exp - 1000) > 0)
            {
                exp = exp - 1000;
                Instantiate(Resources.Load("exp/exp7"), new Vector3(transform.position.x, transform.position.y, 0.0f), Quaternion.identity);
            }
            else if ((exp - 250) > 0)
            {
                exp = exp - 250;
                Instantiate(Resources.Load("exp/exp6"), new Vector3(transform.position.x, transform.position.y, 0.0f), Quaternion.identity);
            }
            else if ((exp - 60) > 0)
            {
                exp = exp - 60;
                Instantiate(Resources.Load("exp/exp5"), new Vector3(transform.position.x, transform.position.y, 0.0f), Quaternion.identity);
            }
            else if ((exp - 20) > 0)
            {
                exp = exp - 20;
                Instantiate(Resources.Load("exp/exp4"), new Vector3(transform.position.x, transform.position.y, 0.0f), Quaternion.identity);
            }
            else if ((exp - 15) > 0)
            {
                exp = exp - 15;
                Instantiate(Resources.Load("exp/exp3"), new Vector3(transform.position.x, transform.position.y, 0.0f), Quaternion.identity);
            }
            else if ((exp - 10) > 0)
            {
                exp = exp - 10;
                Instantiate(Resources.Load("exp/exp2"), new Vector3(transform.position.x, transform.position.y, 0.0f), Quaternion.identity);
            }
            else if ((exp - 5) > 0)
            {
                exp = exp - 5;
                Instantiate(Resources.Load("exp/exp1"), new Vector3(transform.position.x, transform.position.y, 0.0f), Quaternion.identity);
            }
            else
            {
                exp = exp - 1;
                Instantiate(Resources.Load("exp/exp0"), new Vector3(transform.position.x, transform.position.y, 0.0f), Quaternion.identity);
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
    IEnumerator CREDIT()
    {
        for (int i = 0; i < Random.Range(5, 10); i=i)
        {
            // One pass in three drops item 57 with 1..4, and the rest drop item 52 with 1..14.
            // Both add 25 per challenge level.
            int rand = Random.Range(0, 3);
            if (rand == 0)
            {
                int[] st = new int[11] { 57, Random.Range(1,5)+ GameScript.challengeLevel * 25, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
                GameObject it = (GameObject)Instantiate((GameObject)Resources.Load("i3"), new Vector3(transform.position.x, transform.position.y, 0.0f), Quaternion.identity);
                it.SendMessage("InitL", st);
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                int[] st = new int[11] { 52, Random.Range(1, 15) + GameScript.challengeLevel * 25, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
                GameObject it = (GameObject)Instantiate((GameObject)Resources.Load("i3"), new Vector3(transform.position.x, transform.position.y, 0.0f), Quaternion.identity);
                it.SendMessage("InitL", st);
                yield return new WaitForSeconds(0.1f);
            }
            // i moves on only at the end of the body, so each pass makes one drop, 0.1 s apart.
            i++;
        }
        yield return null;
    }
}
