/*
 * Controls an explosion that damages objects on certain layers for a short time, then removes
 * itself. A moloch explosion plays its sound and runs Die on every peer. Any other explosion runs
 * Die only on the server and sends the Au sound RPC to all. Plasma2 sets the damage it deals. Die
 * turns off the collider after a short delay and later destroys the object.
 */
using System.Collections;
using UnityEngine;

public class PlasmaExplode : MonoBehaviour
{
    public bool isMolochWep;
    public bool isMoloch;
    public float w;
    /// <summary>
    /// Stays 0 until Plasma2 sets it.
    /// </summary>
    private int damage;
    private void Awake()
    {
        if (isMoloch)
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/molochE"), Menuu.soundLevel / 10f);
            StartCoroutine(Die());
        }
        else if (Network.isServer)
        {
            StartCoroutine(Die());
            if (!isMoloch)
            {
                // isMoloch is false in this branch, so the check inside always passes.
                GetComponent<NetworkView>().RPC("Au", RPCMode.All);
            }
        }
    }

    [RPC]

    private void Au()
    {
        if (isMoloch || isMolochWep)
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/molochE"), Menuu.soundLevel / 10f);
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/plasma2"), Menuu.soundLevel / 10f);
        }
    }

    private void Plasma2(int damage)
    {
        this.damage = damage;
    }

    private IEnumerator Die()
    {
        if (isMoloch)
        {
            // This wait is how long the explosion can hit, since the collider is turned off right
            // after it: 0.5 seconds for moloch, 0.3 seconds otherwise.
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(0.3f);
        }

        GetComponent<Collider>().enabled = false;
        yield return new WaitForSeconds(2f);
        if (isMoloch)
        {
            Destroy(gameObject);
        }
        else
        {
            // Removing buffered RPCs first stops late joiners from getting calls for a view that
            // no longer exists.
            Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
            Network.Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.layer == 9 || c.gameObject.layer == 28)
        {
            // Sends the explosion's x position along with the damage, so the receiver can tell
            // which side the hit came from.
            float[] hitData = new float[] { damage, transform.position.x };
            if (Network.isServer)
            {
                c.gameObject.SendMessage("TD", hitData);
            }
            else
            {
            }
        }
    }

    private void Update()
    {
        // Drifts upward at 0.5 units per second.
        transform.Translate(Vector3.up * 0.5f * Time.deltaTime);
    }
}
