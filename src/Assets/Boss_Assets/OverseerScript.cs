/*
 * Drives a networked boss in 2D: the server picks attacks, and remote calls replay their
 * animations, sounds and spawns on every peer. Awake starts Behavior only on the server. That loop
 * chooses a random attack, broadcasts the matching call, and sets dir, spd and moving. Update on
 * the server turns those three fields into the rigidbody's velocity. Every peer moves the eye
 * toward a random point on its own and keeps the boss on z = 0.
 */
using UnityEngine;
using System.Collections;

public class OverseerScript : EnemyScript
{

    private float spd = 5;
    public AudioClip demonswordd;
    public AudioClip demonprojj;
    public GameObject wing1;
    public GameObject wing2;
    public Material wing11;
    public Material wing21;
    public GameObject head;
    public Material blackHead;
    private bool attacking;
    private Vector3 dir;
    private bool moving;
    public GameObject eyeObj;
    public GameObject[] particle = new GameObject[2];
    private Vector3 eyeEnd = new Vector3(0, 0, -0.15f);
    private float smoothTime = 0.1f;
    private Vector3 velocity = Vector3.zero;
    void Awake()
    {
        // The idle clip sits on layer 0 and both attack clips on layer 1, so a1 and a2 blend over
        // the idle loop instead of replacing it.
        b.GetComponent<Animation>()["i"].layer = 0;
        b.GetComponent<Animation>()["a1"].layer = 1;
        b.GetComponent<Animation>()["a2"].layer = 1;
        b.GetComponent<Animation>()["a1"].speed = 0.5f;
        drops = new int[3];
		
        Initialize(60000, 20, 6000, drops,6000);
        if (Network.isServer)
        {
            StartCoroutine(Behavior());
        }
        StartCoroutine(EyeShake());
    }
    IEnumerator EyeShake()
    {
        while (true)
        {
            // Random.Range with ints excludes the top value, so the wait is 2..7 × 0.3, from 0.6
            // to 2.1 seconds.
            yield return new WaitForSeconds(Random.Range(2, 8)*0.3f);
            // Each axis gets -10..10 × 0.1, a target between -1.0 and 1.0 in steps of 0.1, which
            // Update eases the eye toward.
            float x = Random.Range(-10, 11) * 0.1f;
            float y = Random.Range(-10, 11) * 0.1f;
            eyeEnd = new Vector3(x, y, -0.15f);
        }
    }
    [RPC]
    void EE()
    {
        if (target.transform.position.x > t.position.x)
        {
            e.transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
        else
        {
            GetComponent<NetworkView>().RPC("aud", RPCMode.All, new object[0]);
            e.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }
    /// <summary>
    /// Runs only on the server and repeats while hp is above zero, so clients see the boss only
    /// through the remote calls and the synced movement.
    /// </summary>
    IEnumerator Behavior()
    {
        while (hp > 0)
        {
            print("target " + target);
            if (target != null)
            {
                // Rotating e 180 degrees on y when the target is to the right turns the model
                // toward it.
                if (target.transform.position.x > t.position.x)
                {
                    e.transform.localRotation = Quaternion.Euler(0, 180, 0);
                }
                else
                {
                    GetComponent<NetworkView>().RPC("aud", RPCMode.All, new object[0]);
                    e.transform.localRotation = Quaternion.Euler(0, 0, 0);
                }
    
                // rand is 0..11, so the branches weigh 4/12 shooting, 2/12 swords, 4/12 dash and
                // 2/12 summon.
                int rand = Random.Range(0, 12);
                if (rand < 4)//pewpew
                {
                    yield return new WaitForSeconds(0.5f);
                    GetComponent<NetworkView>().RPC("Shoot", RPCMode.All, new object[0]);
                    
                        // One time in six the boss backs away at speed 5, since this dir points
                        // from the target to the boss. Otherwise it closes in at 14.
                        if (Random.Range(0, 6) == 0)
                        {
                            dir = (t.position - target.transform.position);
                            spd = 5;
                        }
                        else
                        {
                            spd = 14;
                            dir = (target.transform.position - t.position);
                        }
                        dir.Normalize();
                    
                    
                    // Update pushes the boss along dir only while moving is true. Moving goes
                    // false after the shared one-second wait at the loop end.
                    moving = true;
                }
                else if (rand < 6)//swords
                {
                    int facing = 0;
                    if (target.transform.position.x > t.position.x)
                    {
                        facing = 1;
                    }
                    else
                    {
                        facing = -1;
                    }
                    GetComponent<NetworkView>().RPC("Swords", RPCMode.All, new object[1] { facing });
                    dir = (target.transform.position - t.position);

                    spd = 7;
    
                    dir.Normalize();
               
                    moving = true;
                    // Movement here lasts this 4 s plus the 1 s below, so the boss drifts at speed
                    // 7 for about 5 s.
                    yield return new WaitForSeconds(4);
                }
                else if (rand < 10)
                {
                    yield return new WaitForSeconds(0.5f);
                    GetComponent<NetworkView>().RPC("Au", RPCMode.All, new object[1] { 1 });
                    // Dash: 0.5 s wind-up, then speed 25 for 1 s plus the 1 s loop wait, about 50
                    // units in all.
                    spd = 25;
                    dir = (target.transform.position - t.position);

                    dir.Normalize();
                    moving = true;
                    yield return new WaitForSeconds(1f);
                }
                else//summone
                {
                    int facing = 0;
                    if(target.transform.position.x > t.position.x)
                    {
                        facing = 1;
                    } else
                    {
                        facing = -1;
                    }
                    // This branch never sets moving, and moving is false from the last pass, so
                    // clearing the velocity leaves the boss standing while it summons.
                    r.velocity = new Vector3(0, 0, 0);
                    GetComponent<NetworkView>().RPC("Summon", RPCMode.All, new object[1] { facing });
                    yield return new WaitForSeconds(2.5f);
                }
            }
            yield return new WaitForSeconds(1.0f);
            moving = false;
        }
    }
    [RPC]
    void Shoot()
    {
        // Every peer receives Shoot, but only the server fires, and only when the target is more
        // than 35 units away.
        if (Network.isServer && target != null)
        {
            if (Vector3.Distance(target.transform.position, t.position) > 35)
            {
                StartCoroutine(Shoot2());
                   GetComponent<NetworkView>().RPC("Au", RPCMode.All, new object[1]{ 2 });
            }
        }
    }
    [RPC]
    void Au(int a)
    {
        if (a == 0)
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/overShot"), Menuu.soundLevel / 10f);
        }
        else if(a == 1)
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/overseer"), Menuu.soundLevel / 10f);
        }
        else if(a == 2)
        {
            StartCoroutine(AuShoot());
        }
    }
    private IEnumerator AuShoot()
    {
        for (int i = 0; i < 6; i++)
        {
           
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/overShot"), Menuu.soundLevel / 10f);
            yield return new WaitForSeconds(0.3f);
        }
    }
    /// <summary>
    /// Spawns up to six projectiles 0.3 s apart through Network.Instantiate, so each exists once
    /// for all peers. It stops as soon as the target is gone.
    /// </summary>
    IEnumerator Shoot2()
    {
        for (int i = 0; i < 6; i++)
        {
            if (target) 
            {
                r.velocity = new Vector3(0, 0, 0);
                Vector3 targetPos = target.transform.position;
                // The aim point is the target offset by -10..10 in x and -4..4 in y. The spawn
                // point sits 30 units above the target with its own x offset, so shots rain down
                // at an angle.
                targetPos = new Vector3(targetPos.x + Random.Range(-10, 11), targetPos.y + Random.Range(-4, 5), 0);
                GameObject p = (GameObject)Network.Instantiate(Resources.Load("proj/overseerP"), new Vector3(target.transform.position.x + Random.Range(-10, 11), target.transform.position.y + 30, 0), Quaternion.identity, 0);
                p.SendMessage("EnemySet", targetPos, SendMessageOptions.DontRequireReceiver); 
                
                yield return new WaitForSeconds(0.3f);
            }
            else
            {
                break;
            }
        }
    }
    [RPC]
    void Swords(int f)
    {
        StartCoroutine(Swords2(f));
    }
    IEnumerator Swords2(int f)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/overseer1"), Menuu.soundLevel / 10f);
        b.GetComponent<Animation>().Play("a1");
        yield return new WaitForSeconds(2);
    }
    [RPC]
    void Bolt(int f)
    {
        StartCoroutine(Bolt2(f));
    }
    IEnumerator Bolt2(int f)
    {
        b.GetComponent<Animation>().Play("a1");
        yield return new WaitForSeconds(2);
    }
    [RPC]
    void Summon(int f)
    {
        StartCoroutine(Summon2(f));
    }
    IEnumerator Summon2(int f)
    {
        b.GetComponent<Animation>().Play("a2");
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/overseer2"), Menuu.soundLevel / 10f);
        yield return new WaitForSeconds(1);
        // Every peer plays the clip and sound, but only the server creates the worm, so exactly
        // one networked copy appears for everyone.
        if (Network.isServer)
        {
            Network.Instantiate(Resources.Load("e/iceWorm"), t.position, Quaternion.identity, 0);
        }
        yield return new WaitForSeconds(0.5f);
    }
    void Update()
    {

        eyeObj.transform.localPosition = Vector3.SmoothDamp(eyeObj.transform.localPosition, eyeEnd, ref velocity, smoothTime);
        // Forcing z to 0 every frame keeps the boss on the 2D play plane whatever the physics
        // does.
        t.position = new Vector3(t.position.x, t.position.y, 0);
        
            // The velocity is rewritten every frame, so it is skipped while knocking is set and
            // knockback can carry the body.
            if (Network.isServer && target && moving && !knocking)
            {
                r.velocity = dir * spd;
            }
        
    }
}
