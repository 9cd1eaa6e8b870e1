/*
 * Drives a ranged pirate enemy whose behaviour runs only on the server, with effects mirrored to
 * every peer over RPC. Awake sets its drop list and base stats, and starts the Fire loop on the
 * server. Fire shows a warning face on every peer through MakeFace, then fires a networked
 * projectile and pushes the pirate away from its target. Update starts the Attack dash coroutine
 * whenever a target is in range. The attacking, moving and shooting flags, plus the inherited
 * knocking flag, keep these steps from overlapping.
 */
using System.Collections;
using UnityEngine;

public class Pirate : EnemyScript
{
    public GameObject face;
    public Material f1;
    public Material f2;

    private bool attacking;
    private Vector3 dir;
    private bool moving;
    private Renderer faceRenderer;
    private bool shooting;
    private float spd = 10f;

    private void Awake()
    {
        faceRenderer = face.GetComponent<Renderer>();
        // The drop list is assigned before Initialize so it can be passed in.
        drops = new int[] { 57, 57, 57 };
        Initialize(200, 5, 75, drops, 100);
        // Clients never start Fire, so only the server decides when to shoot and spawns the
        // projectile.
        if (Network.isServer)
        {
            StartCoroutine(Fire());
        }
    }


    [RPC]
    private void MakeFace()
    {
        StartCoroutine(MakeFace2());
    }

    /// <summary>
    /// Runs on every peer. The 1 second wait matches the 1 second pause in Fire, so the shot sound
    /// and the restored face line up with the projectile spawning.
    /// </summary>
    private IEnumerator MakeFace2()
    {
        // While knocking is true, Update stops applying dash velocity, so the pirate holds still
        // during the warning.
        knocking = true;
        // Random.Range with ints excludes the upper bound, so a is 0 or 1 and each clip plays half
        // the time.
        int a = Random.Range(0, 2);
        if (a == 0)
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/cock"), Menuu.soundLevel / 10f);
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/die"), Menuu.soundLevel / 10f);
        }

        faceRenderer.material = f2;
        yield return new WaitForSeconds(1f);
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/pirateshot"), Menuu.soundLevel / 10f);
        faceRenderer.material = f1;
        knocking = false;
    }

    private IEnumerator Fire()
    {
        while (true)
        {
            // The int range gives 5 to 9, so the pause is 2.5 to 4.5 seconds in steps of 0.5.
            yield return new WaitForSeconds(Random.Range(5, 10) * 0.5f);
            if (target)
            {
                GetComponent<NetworkView>().RPC("MakeFace", RPCMode.All);
                yield return new WaitForSeconds(1f);
                // The target can be lost during the warning; continue skips the shot and goes back
                // to the random wait.
                if (!target)
                {
                    continue;
                }
                // Setting shooting stops Update from starting dashes or overriding velocity until
                // the 1.5 second recoil ends.
                shooting = true;
                GameObject g = (GameObject)Network.Instantiate(Resources.Load("proj/pirateproj"), t.position, Quaternion.identity, 0);
                g.SendMessage("EnemySet", target.transform.position, SendMessageOptions.DontRequireReceiver);
                // The push goes away from the target: a target to the right gives x velocity -10,
                // while the y velocity is kept.
                if (target.transform.position.x > t.position.x)
                {
                    r.velocity = new Vector3(-10f, r.velocity.y, 0f);
                }
                else
                {
                    r.velocity = new Vector3(10f, r.velocity.y, 0f);
                }

                yield return new WaitForSeconds(1.5f);
                shooting = false;
            }
        }
    }

    private void Update()
    {
        if (Network.isServer)
        {
            if (target && !shooting)
            {
                // A target more than 999 units away horizontally is dropped and the pirate is
                // stopped.
                if (Mathf.Abs(target.transform.position.x - t.position.x) < 999f)
                {
                    if (!attacking)
                    {
                        attacking = true;
                        StartCoroutine(Attack());
                    }
                }
                else
                {
                    target = null;
                    r.velocity = new Vector3(0f, 0f, 0f);
                }
            }

            if (moving && !knocking && !shooting)
            {
                // The velocity is reapplied every frame during a dash, so it overrides any other
                // change to it until moving turns false.
                r.velocity = dir * spd;
            }
        }
    }

    /// <summary>
    /// Faces the target, dashes toward it for 1 to 2 seconds, then rests 0.5 seconds before
    /// clearing attacking so Update can start the next dash.
    /// </summary>
    private IEnumerator Attack()
    {
        if (target.transform.position.x > t.position.x)
        {
            e.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        }
        else
        {
            e.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        }

        spd = 10f;
        dir = target.transform.position - t.position;
        // The jitter (-5 to 4) is added before normalizing, so it tilts the dash more when the
        // target is close. Example: offset (10, 0) plus 4 gives (10, 4), about (0.93, 0.37) after
        // normalizing.
        dir.y += Random.Range(-5, 5);
        dir.Normalize();
        moving = true;
        yield return new WaitForSeconds(Random.Range(2, 5) * 0.5f);
        moving = false;
        yield return new WaitForSeconds(0.5f);
        attacking = false;
    }
}
