/*
 * Runs a melee enemy that keeps charging its target on the server and turns stronger once enough
 * plague stands have burst. The static plagueCounter is reset in Awake and raised elsewhere when a
 * stand bursts. CounterCheck polls it once a second: the first poll that sees exactly 1 sends
 * Plague to the main camera, and reaching 8 sends the buffered Anew RPC. Anew changes the look on
 * every peer and triples speed on the server, which Update and Attack then use.
 */
using System.Collections;
using UnityEngine;

public class PlagueBeast : EnemyScript
{
    /// <summary>
    /// Static, so every PlagueBeast instance shares one count.
    /// </summary>
    public static int plagueCounter;
    public GameObject[] particles = new GameObject[2];
    public GameObject[] bodyparts = new GameObject[4];
    public Material[] mats = new Material[4];
    private bool attacking;
    private Vector3 dir;
    private bool moving;
    private bool checked1;
    private float spd = 5f;

    private void Awake()
    {
        drops = new int[] { 21, 21, 31 };
        Initialize(2000, 6, 1820, drops, 1850);
        if (Network.isServer)
        {
            // Resetting here means a new beast starts its own count from zero.
            plagueCounter = 0;
            anew = true;
            StartCoroutine(CounterCheck());
        }
    }

    private IEnumerator CounterCheck()
    {
        while (true)
        {
            // The check is for exactly 1, so the message goes out only if a poll sees that value
            // before the count moves past it.
            if (plagueCounter == 1 && !checked1)
            {
                checked1 = true;
                Camera.main.gameObject.SendMessage("Plague");
            }

            if (plagueCounter >= 8 && anew)
            {
                anew = false;
                // AllBuffered means clients that join later also run Anew, so they see the changed
                // form too. The break ends polling after this.
                GetComponent<NetworkView>().RPC("Anew", RPCMode.AllBuffered);
                break;
            }

            yield return new WaitForSeconds(1f);
        }
    }

    [RPC]
    private void Anew()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/plague"), Menuu.soundLevel / 10f);
        particles[0].SetActive(true);
        particles[1].SetActive(true);
        for (int a = 0; a < 4; a++)
        {
            bodyparts[a].GetComponent<Renderer>().material = mats[a];
        }

        // A plain Instantiate creates a local object on each peer, not a networked one.
        Instantiate(Resources.Load("plagueB"), t.position, Quaternion.identity);
        if (Network.isServer)
        {
            // Only the server moves the beast, so the speed change from 5 to 15 matters only
            // there.
            spd = 15f;
            Camera.main.gameObject.SendMessage("Plague2");
        }
    }

    private void Update()
    {
        if (Network.isServer)
        {
            if (target && !attacking)
            {
                attacking = true;
                StartCoroutine(Attack());
            }

            if (moving && !knocking)
            {
                // Velocity is set to zero whenever the beast is not dashing or is knocking, so it
                // stands still between charges.
                r.velocity = dir * spd;
            }
            else
            {
                r.velocity = new Vector3(0f, 0f, 0f);
            }
        }
    }

    /// <summary>
    /// Charges straight at where the target was when it started, for 2 seconds, then waits 0.5
    /// seconds before Update may start the next charge.
    /// </summary>
    private IEnumerator Attack()
    {
        if (target.transform.position.x > t.position.x)
        {
            e.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        }
        else
        {
            e.transform.rotation = Quaternion.Euler(0f, 180f, 0);
        }

        dir = target.transform.position - t.position;
        dir.Normalize();
        moving = true;
        yield return new WaitForSeconds(2f);
        moving = false;
        yield return new WaitForSeconds(0.5f);
        attacking = false;
    }
}
