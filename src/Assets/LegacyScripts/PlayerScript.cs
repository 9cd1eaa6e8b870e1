/*
 * Drives the networked player character on a flat plane with the legacy NetworkView RPC system.
 * Update reads input only on the locally owned instance: it raycasts for ground and walls, turns
 * buttons into Rigidbody velocity, and starts coroutines for jumps, dashes, phasing, interaction
 * and attacks, while FixedUpdate clamps the velocity that results. Attack picks its behaviour from
 * the equipped weapon ID range, spawns a projectile locally and sends an RPC so other copies build
 * the same shot; the paired methods ending in 2 are those replays. Entering a mission beam or
 * teleporter is a handshake: clients ask the server, the server counts ready players in
 * MenuScript.playersReady and GameScript.teleporter and answers with AnswerBeam or AnswerUnBeam,
 * and Beam then toggles visibility and physics on every copy. Awake must run first, because nearly
 * every method relies on the Transform, Rigidbody and GameScript it caches.
 */
using UnityEngine;
using System.Collections;
using PreviewLabs;
public class PlayerScript : MonoBehaviour
{
    /// <summary>
    /// The shield object's active state doubles as its flag: Prism2 starts the shield only while it
    /// is inactive, and FRO, BUR and POI ignore status hits while it is active.
    /// </summary>
    public GameObject prismShield;
    bool prismCounter;
    public GameObject enhance;
    bool enhancing;
    public GameObject mechanic;
    bool mechanicing;
    public GameObject trickster;
    bool trickstering;
    bool hyper;
    public GameObject megaslash;
    public GameObject berserk;
    /// <summary>
    /// Static guard for the owner's berserk effect. Berserk sets it before starting Berserk2 and
    /// Berserk2 clears it after 15 seconds, so repeated RPCs during that time do nothing on the
    /// owner. Awake resets it, because a static value outlives the object that set it.
    /// </summary>
    public static bool berserkBool;
    public GameObject levelup2;
    bool bananaing;
    /// <summary>
    /// Base upward speed for Jump, which adds 0.7 per MODS[18] point and a weapon or augment bonus.
    /// With MODS[18] at 10 and a bonus of 10 the jump speed is 29 + 7 + 10 = 46.
    /// </summary>
    public int jumpValue = 29;
    /// <summary>
    /// Set on every copy by the DS RPC. ReloadLevel reads it to call EscapeDestroyer when HP is not
    /// zero, then clears it.
    /// </summary>
    bool runningaway;
    bool maalurking;
    /// <summary>
    /// Damage value passed to MageMash. Sword and lance swings call MageMash only while this value
    /// is above zero.
    /// </summary>
    public static int inmagemash;
    bool wyverning;
    public GameObject frostObj;
    public GameObject burnObj;
    public GameObject poisonObj;
    bool siriusing;
    bool bloozing;
    bool limitbreaking;
    public AudioClip critSound;
    bool upping;
    public GameObject crit;
    GameObject musicBox;
    /// <summary>
    /// Server-side flag. CheckToStartMission sets it, BeamP refuses teleporter requests while it is
    /// set, and StartMission and ContinueMission clear it.
    /// </summary>
    bool startedMission;
    bool wrathing;
    /// <summary>
    /// While true, Update skips all movement and input for the owner, and RequestBeam,
    /// RequestUnBeam and UnBeamP refuse requests. Beam(1), Initialize, Reset, StartMission and
    /// ContinueMission clear it.
    /// </summary>
    bool startingMission;
    /// <summary>
    /// Incremented by each Bubble2. A Bubble3 coroutine compares it with the value it saw at the
    /// start, and turns the shield off only if no newer bubble has begun since then.
    /// </summary>
    int bubbleCounter;
    /// <summary>
    /// Damage absorbed when TD pops the bubble. Bubble2 sets it to fth / 4, and TD caps it at 25
    /// before subtracting it.
    /// </summary>
    int bubbleStat;
    public GameObject bubbleShield;
    bool coldsnappin;
    bool swiftnessBool;
    public GameObject particleTriple;
    public GameObject photonBlades;
    public GameObject swiftness;
    /// <summary>
    /// Static: true on the owner from Beam(0) until Beam(1). While it is set, Update ignores
    /// walking, Attack does not start, and Jump and the dashes skip their velocity changes.
    /// </summary>
    public static bool beaming;
    bool usingItem;
    bool animSpecial;
    public GameObject levelup;
    public GameObject attackCube3;
    public GameObject attackCube2;
    public GameObject particleColossus;
    /// <summary>
    /// Static target for the Interact cases that message another object: Open in case 16, Request
    /// in case 53, and TryToRevive through Revive.
    /// </summary>
    public static GameObject curInteractObj;
    /// <summary>
    /// While true, Update ignores walking, Up, Down, dash, jump and attack input. Interact cases 50
    /// to 52 set it and UnImmobile clears it.
    /// </summary>
    public bool immobile;
    public static Transform missionTarget;
    public GameObject projectileMaker;
    public Transform shot;
    public static GameObject mCamera;
    public GameObject attackCube;
    public GameObject b;
    public GameObject e;
    public GameObject trigObj;
    PlayerTrigger trigger;
    public GameObject w;
    public GameObject weaponObj;
    public GameObject offhandObj;
    public GameObject headObj;
    public GameObject hairObj;
    public GameObject helmObj;
    public GameObject bodyObj;
    public GameObject legObj;
    bool knock;
    public GameObject arm1Obj;
    public GameObject arm2Obj;
    /// <summary>
    /// Two name labels. SetName writes the same text to both, but only index 0 is shown and hidden
    /// by Awake, W, Beam and SetName.
    /// </summary>
    public TextMesh[] txtName = new TextMesh[2];
    /// <summary>
    /// Base walking speed before modifiers. Trickster2 adds 15 and Swiftness2 adds 7, each for 15
    /// seconds, and Update halves it while attacking.
    /// </summary>
    int spd = 9;
    bool canAttack;
    /// <summary>
    /// Parallel arrays with indices 0 to 2. ActivateDroid flips activated[a] and sends Activate or
    /// Deactivate to droid[a] to match.
    /// </summary>
    GameObject[] droid = new GameObject[3];
    bool[] activated = new bool[3];
    Transform t;
    Rigidbody r;
    bool jumping;
    /// <summary>
    /// Static, rewritten by Update's downward raycast on each owner frame that is not blocked by a
    /// mission start or a knockback. Jump, the dashes, the walk animation, Phase input and sword
    /// 320 read it.
    /// </summary>
    public static bool grounded;
    bool trickFlipping;
    bool phasing;
    Ray ray;
    RaycastHit hit;
    Vector3 realPosition;
    Quaternion realRotation;
    int maxJumps = 3;
    PlayerTrigger playerTrigger;
    int curNPC;
    bool interacting;
    /// <summary>
    /// Level index recorded in Awake. When it is 0, Update moves the player back to (300, 20) after
    /// a fall below y = -500.
    /// </summary>
    int lastScene;
    bool canInteract;
    NetworkPlayerN networkPlayerN;
    GameScript gameScript;
    /// <summary>
    /// Static: true while the player stands in a mission or portal beam. Update then zeroes
    /// velocity each frame, and walking, dashing and jumping are blocked.
    /// </summary>
    public static bool beamed;
    bool exalting;
    /// <summary>
    /// Counter for SiriusS. The extra shot fires when it reaches 2, and the counter then returns to
    /// 0.
    /// </summary>
    int siriusshot;
    /// <summary>
    /// Client-side latch that allows one beam or unbeam request at a time. AnswerBeam and
    /// AnswerUnBeam clear it.
    /// </summary>
    bool requesting;
    GameObject fadeObj;
    bool downing;
    SpawnerScript spawner;
    bool canInteract2;
    bool attacking;
    /// <summary>
    /// Gate for TD. It is set when a hit is applied and cleared at the end of Flash about 0.9
    /// seconds later; further hits in that window are ignored.
    /// </summary>
    bool takingDamage;
    /// <summary>
    /// True for the first 0.1 seconds of K, while Update skips input and ray checks. knock stays
    /// true for 0.6 seconds in total and blocks a second knockback.
    /// </summary>
    bool knocking;
    /// <summary>
    /// Horizontal walking speed, recomputed on each frame that a direction is held.
    /// </summary>
    int fspd;
    bool dashing;
    /// <summary>
    /// Reset to 0 when the ground ray finds ground while the player is not rising fast. TrickFlip
    /// decrements it while it is above zero.
    /// </summary>
    int jumps;
    /// <summary>
    /// Set from three 0.5-unit rays: at the centre, 0.6 above it and 0.6 below it. The end of
    /// Update uses these flags to nudge the player 0.1 units off a wall.
    /// </summary>
    bool wallLeft;
    bool wallRight;
    bool savage;
    bool triple;
    /// <summary>
    /// True during DashLeft or DashRight respectively. While dashing left, the nudge away from a
    /// right-hand wall is skipped, and the reverse holds for dashing right.
    /// </summary>
    bool dashingLeft;
    bool dashingRight;
    /// <summary>
    /// Set from a single 0.8-unit ray at the centre. These longer-reach flags block walking and
    /// dashing toward the wall.
    /// </summary>
    bool wallRight2;
    bool wallLeft2;
    /// <summary>
    /// Totem created by CM(2) for weapon 312 and destroyed by CM with any other argument. While it
    /// is not null, a second totem is not created.
    /// </summary>
    GameObject magemashtotem;
    bool valflaming;
    bool doombringin;
    bool repeatin;
    /// <summary>
    /// Drops the current interaction target and state, so an Up press cannot start Interact until
    /// W(0) enables it again.
    /// </summary>
    private void ResetCurNPC()
    {
        curNPC = 0;
        canInteract = false;
        interacting = false;
    }
    /// <summary>
    /// Hides the interaction prompt without changing canInteract. The W(int) overload also changes
    /// the interaction state.
    /// </summary>
    public void W()
    {
        w.gameObject.SetActive(false);
    }
    /// <summary>
    /// Runs on each copy that receives it. The owner is launched upward at 20 and broadcasts the
    /// flip animation, and each copy spawns the effect and plays the sound locally.
    /// </summary>
    [RPC]
    void PLATINUM()
    {
        if (GetComponent<NetworkView>().isMine)
        {
            r.velocity = new Vector3(0f, 20f, 0f);
            GetComponent<NetworkView>().RPC("AnimE", RPCMode.All, 0);
        }
        Instantiate(Resources.Load("telvaren"), t.position, Quaternion.identity);
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/holy"), Menuu.soundLevel / 10);
    }
    void SpawnGolem()
    {
        StartCoroutine(SpawnGolem2());
    }
    /// <summary>
    /// After 30 seconds, spawns a golem with a one-in-four chance: Random.Range(0, 4) on ints
    /// returns 0 to 3. The golem appears only outside town and inside an instance, 20 units right
    /// of and 60 units above MenuScript.player.
    /// </summary>
    IEnumerator SpawnGolem2()
    {
        yield return new WaitForSeconds(30);
        if (Random.Range(0, 4) == 0 && GameScript.isTown == false && GameScript.inInstance == true)
        {
            Network.Instantiate(Resources.Load("e/golem"), new Vector3(MenuScript.player.transform.position.x + 20, MenuScript.player.transform.position.y + 60, 0), Quaternion.identity, 0);
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/plague"), Menuu.soundLevel / 10);
        }
    }
    /// <summary>
    /// Marks this player as running from the destroyer. ReloadLevel checks the flag to decide
    /// whether to call EscapeDestroyer.
    /// </summary>
    [RPC]
    void DS()
    {
        runningaway = true;
    }
    void FinalDes()
    {
        StartCoroutine(FinalDes2());
    }
    /// <summary>
    /// Announces a boss through the camera's BOSS RPC, waits 6 seconds, then spawns it over the
    /// network 75 units right of MenuScript.player at a random height offset of -50 to 49.
    /// GameScript.choice 1 and 2 use BOSS codes 12 and 13 with the same prefab; any other value
    /// uses code 14 and a different prefab.
    /// </summary>
    IEnumerator FinalDes2()
    {
        if (GameScript.choice == 1)
        {
            Camera.main.gameObject.GetComponent<NetworkView>().RPC("BOSS", RPCMode.All, 12);
            yield return new WaitForSeconds(6);
            Network.Instantiate(Resources.Load("e/destroyerTrue"), new Vector3(MenuScript.player.transform.position.x + 75, MenuScript.player.transform.position.y + Random.Range(-50, 50), 0), Quaternion.identity, 0);
        }
        else if (GameScript.choice == 2)
        {
            Camera.main.gameObject.GetComponent<NetworkView>().RPC("BOSS", RPCMode.All, 13);
            yield return new WaitForSeconds(6);
            Network.Instantiate(Resources.Load("e/destroyerTrue"), new Vector3(MenuScript.player.transform.position.x + 75, MenuScript.player.transform.position.y + Random.Range(-50, 50), 0), Quaternion.identity, 0);
        }
        else
        {
            Camera.main.gameObject.GetComponent<NetworkView>().RPC("BOSS", RPCMode.All, 14);
            yield return new WaitForSeconds(6);
            Network.Instantiate(Resources.Load("e/lennyBoss"), new Vector3(MenuScript.player.transform.position.x + 75, MenuScript.player.transform.position.y + Random.Range(-50, 50), 0), Quaternion.identity, 0);
        }
    }
    /// <summary>
    /// Spawns 150 units to the right at a random height offset of -50 to 49. There is no delay,
    /// sound or location check.
    /// </summary>
    void Celestial()
    {
        Network.Instantiate(Resources.Load("e/celestial"), new Vector3(MenuScript.player.transform.position.x + 150, MenuScript.player.transform.position.y + Random.Range(-50, 50), 0), Quaternion.identity, 0);
    }
    /// <summary>
    /// Broadcasts DS first, so every copy marks runningaway and ReloadLevel can later run
    /// EscapeDestroyer. The spawn follows one second later, 100 units to the right.
    /// </summary>
    void Destroyer()
    {
        GetComponent<NetworkView>().RPC("DS", RPCMode.All);
        StartCoroutine(SpawnDestroyer());
    }
    IEnumerator SpawnDestroyer()
    {
        yield return new WaitForSeconds(1);
        Network.Instantiate(Resources.Load("e/destroyer"), new Vector3(MenuScript.player.transform.position.x + 100, MenuScript.player.transform.position.y, 0), Quaternion.identity, 0);
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/plague"), Menuu.soundLevel / 10);
    }
    void SpawnDragon()
    {
        StartCoroutine(SpawnDragon2());
    }
    /// <summary>
    /// After 30 seconds, spawns only if the player is still in an instance outside town and the
    /// current biome is 7. The dragon appears 75 units directly above MenuScript.player.
    /// </summary>
    IEnumerator SpawnDragon2()
    {
        yield return new WaitForSeconds(30);
        if (GameScript.isTown == false && GameScript.inInstance == true && SpawnerScript.curBiome == 7)
        {
            Network.Instantiate(Resources.Load("e/lavadragon"), new Vector3(MenuScript.player.transform.position.x, MenuScript.player.transform.position.y + 75, 0), Quaternion.identity, 0);
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/plague"), Menuu.soundLevel / 10);
        }
    }
    void SpawnMoloch()
    {
        StartCoroutine(SpawnMoloch2());
    }
    void SpawnDemon()
    {
        StartCoroutine(SpawnDemon2());
    }
    void SpawnBully()
    {
        StartCoroutine(SpawnBully2());
    }
    void SpawnPlague()
    {
        StartCoroutine(SpawnPlague2());
    }
    /// <summary>
    /// This spawner and the next two act before their single yield. Starting the coroutine runs up
    /// to that yield, so the enemy appears in the same frame as the call, at a fixed offset from
    /// MenuScript.player.
    /// </summary>
    IEnumerator SpawnMoloch2()
    {
        print("Spawnmoloch2 in playerscript");
        Network.Instantiate(Resources.Load("e/moloch"), new Vector3(MenuScript.player.transform.position.x + 15, MenuScript.player.transform.position.y + 45, 0), Quaternion.identity, 0);
        yield return null;
    }
    IEnumerator SpawnDemon2()
    {
        Network.Instantiate(Resources.Load("e/demon"), new Vector3(MenuScript.player.transform.position.x + 25, MenuScript.player.transform.position.y + 5, 0), Quaternion.identity, 0);
        yield return null;
    }
    IEnumerator SpawnBully2()
    {
        Network.Instantiate(Resources.Load("e/bully"), new Vector3(MenuScript.player.transform.position.x - 10, MenuScript.player.transform.position.y + 5, 0), Quaternion.identity, 0);
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bullyBreath"), Menuu.soundLevel / 10);
        yield return null;
    }
    /// <summary>
    /// Waits 3 seconds, then spawns 30 units left of MenuScript.player and plays the warning sound.
    /// </summary>
    IEnumerator SpawnPlague2()
    {
        yield return new WaitForSeconds(3);
        Network.Instantiate(Resources.Load("e/plagueBeast"), new Vector3(MenuScript.player.transform.position.x - 30, MenuScript.player.transform.position.y, 0), Quaternion.identity, 0);
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/plague"), Menuu.soundLevel / 10);
    }
    /// <summary>
    /// Caches components and sets up ownership. Every later method depends on t, r, gameScript and
    /// spawner being assigned here.
    /// </summary>
    void Awake()
    {
        // Static flags outlive the object, so resetting here clears a berserk state left over from
        // an earlier player object.
        berserkBool = false;
        musicBox = GameObject.Find("musicBox");
        canAttack = true;
        // Camera and scripts are cached now. OnLevelWasLoaded and ReloadLevel read GameScript from
        // Camera.main again after loads.
        mCamera = Camera.main.gameObject;
        networkPlayerN = (NetworkPlayerN)gameObject.GetComponent("NetworkPlayerN");
        // Keeps the player object across scene loads. OnLevelWasLoaded then links it to the camera
        // of the new scene.
        DontDestroyOnLoad(gameObject);
        lastScene = Application.loadedLevel;
        t = transform;
        r = GetComponent<Rigidbody>();
        gameScript = (GameScript)Camera.main.gameObject.GetComponent("GameScript");
        spawner = (SpawnerScript)Camera.main.gameObject.GetComponent("SpawnerScript");
        // The owner keeps physics and its trigger. A remote copy moves to layer 26, becomes
        // kinematic and has its trigger disabled, so physics and trigger detection for this player
        // run only on the owner's machine.
        if (GetComponent<NetworkView>().isMine)
        {
            fadeObj = gameScript.fadeObj;
            playerTrigger = (PlayerTrigger)trigObj.GetComponent("PlayerTrigger");
        }
        else
        {
            gameObject.layer = 26;
            r.isKinematic = true;
            trigObj.SetActive(false);
        }
        // Every player object resets the static ready count when it wakes, so a new join clears a
        // partial mission count.
        MenuScript.playersReady = 0;
        if (MenuScript.selectedMultiplayer)
        {
            if (GetComponent<NetworkView>().isMine)
            {
                // Fills in a default name when none was chosen. AllBuffered means players who
                // connect later also receive the name.
                if (Menuu.curName == null)
                {
                    Menuu.curName = "艾文";
                }
                GetComponent<NetworkView>().RPC("SetName", RPCMode.AllBuffered, Menuu.curName);
            }
        }
        else
        {
            // Single player hides the name label.
            txtName[0].gameObject.SetActive(false);
        }
    }
    public void UnImmobile()
    {
        immobile = false;
    }
    /// <summary>
    /// Clears the interaction, request and mission flags. Unity also invokes a method with this
    /// name in the editor when the component is added or reset.
    /// </summary>
    void Reset()
    {
        interacting = false;
        canInteract = false;
        requesting = false;
        beamed = false;
        startingMission = false;
    }
    /// <summary>
    /// For the owner, clears all ten teleporter counts so the new scene starts with no one in a
    /// teleporter. It reads GameScript again from the new main camera and sends StartCamera with
    /// this object.
    /// </summary>
    void OnLevelWasLoaded()
    {
        if (GetComponent<NetworkView>().isMine)
        {
            gameScript = (GameScript)Camera.main.gameObject.GetComponent("GameScript");
            for (int i = 0; i < 10; i++)
            {
                GameScript.teleporter[i] = 0;
            }
            Camera.main.SendMessage("StartCamera", gameObject);
            fadeObj = gameScript.fadeObj;
        }
    }

    /// <summary>
    /// On the server's own player object, a disconnect zeroes every teleporter count.
    /// CheckToProceed compares the counts with Network.connections.Length + 1, so players have to
    /// step into teleporters again after someone leaves.
    /// </summary>
    void OnPlayerDisconnected()
    {
        if (Network.isServer)
        {
            if (GetComponent<NetworkView>().isMine)
            {
                for (int i = 0; i < 10; i++)
                {
                    GameScript.teleporter[i] = 0;
                }
            }
        }
    }
    /// <summary>
    /// Per-frame control, used only on the owner. Order matters: the beam, dash and jump velocity
    /// overrides run first, then the ground and wall rays, then input, which can overwrite the
    /// horizontal velocity set earlier, and finally the wall push-back.
    /// </summary>
    void Update()
    {
        if (GetComponent<NetworkView>().isMine)
        {
            // Nothing is read or moved while a mission start is pending or during the first 0.1
            // seconds of a knockback from K.
            if (!startingMission)
            {
                if (!knocking)
                {
                    if (Input.GetKeyDown(KeyCode.L))
                    {
                        print("startedMission: " + startedMission);
                    }
                    // Velocity is forced to zero on each frame the player is beamed, which holds
                    // them still inside the beam.
                    if (beamed) { r.velocity = new Vector3(0, 0, 0); }
                    // While dashing, vertical speed is held at 2 on each frame. The 20 upward set
                    // by a grounded dash therefore lasts only until the next frame, and the dash
                    // stays nearly level for its 0.4 seconds.
                    if (dashing) r.velocity = new Vector3(r.velocity.x, 2, 0);
                    // While jumping, horizontal velocity is zeroed first. The Left and Right
                    // handling later in the same frame can set it again, so a jump with no
                    // direction held goes straight up.
                    if (jumping) r.velocity = new Vector3(0, r.velocity.y, 0);
                    Vector3 down = t.TransformDirection(Vector3.down);
                    Debug.DrawRay(transform.position, Vector3.down, Color.green);
                    // Ground test: a 1-unit ray down against the layer mask. A hit on layer 11, 9
                    // or 23 counts as ground only while vertical speed is below 5, so rising
                    // through such a surface during a jump does not count as landing and does not
                    // reset jumps.
                    if (Physics.Raycast(t.position, down, out hit, 1, 8391168))
                    {
                        if (hit.transform.gameObject.layer == 11 || hit.transform.gameObject.layer == 9 || hit.transform.gameObject.layer == 23)
                        {
                            if (r.velocity.y < 5)
                            {
                                jumps = 0;
                                grounded = true;
                                Animate(0);
                            }
                            else
                            {
                                grounded = false;
                                Animate(2);
                            }
                        }
                        else
                        {
                            grounded = false;
                            Animate(2);
                        }
                    }
                    else
                    {
                        grounded = false;
                        Animate(2);
                    }
                    // wallRight2 comes from one 0.8-unit ray at the centre and blocks walking and
                    // dashing to the right. wallRight comes from three shorter rays and drives the
                    // push-back at the end of Update.
                    if (Physics.Raycast(t.position, Vector3.right, out hit, 0.8f, 8390656))
                    {
                        wallRight2 = true;
                    }
                    else
                    {
                        wallRight2 = false;
                    }
                    if (Physics.Raycast(t.position, Vector3.right, out hit, 0.5f, 8390656) || Physics.Raycast(new Vector3(t.position.x, t.position.y + 0.6f, 0), Vector3.right, out hit, 0.5f, 8390656) || Physics.Raycast(new Vector3(t.position.x, t.position.y - 0.6f, 0), Vector3.right, out hit, 0.5f, 8390656))
                    {
                        wallRight = true;
                    }
                    else
                    {
                        wallRight = false;
                    }

                    if (Physics.Raycast(t.position, Vector3.left, out hit, 0.8f, 8390656))
                    {
                        wallLeft2 = true;
                    }
                    else
                    {
                        wallLeft2 = false;
                    }
                    if (Physics.Raycast(t.position, Vector3.left, out hit, 0.5f, 8390656) || Physics.Raycast(new Vector3(t.position.x, t.position.y + 0.6f, 0), Vector3.left, out hit, 0.5f, 8390656) || Physics.Raycast(new Vector3(t.position.x, t.position.y - 0.6f, 0), Vector3.left, out hit, 0.5f, 8390656))
                    {
                        wallLeft = true;
                    }
                    else
                    {
                        wallLeft = false;
                    }
                    // The ray runs downward from 1.3 above the centre for 1 unit, so it finds a
                    // 2048-mask surface between 0.3 and 1.3 above the player's centre. When not
                    // phasing, a hit starts TrickFlip, which pushes the player up at 20. A new
                    // TrickFlip can start on each frame the hit persists.
                    Vector3 overhead = new Vector3(t.position.x, t.position.y + 1.3f, 0);
                    if (Physics.Raycast(overhead, down, out hit, 1, 2048))
                    {
                        if (!phasing)
                        {
                            trickFlipping = true;
                            StartCoroutine(TrickFlip());
                        }
                    }
                    // Full control applies only when the game is neither paused nor over. The dead
                    // branch below allows only a slow drift.
                    if (!GameScript.pausing && !GameScript.dead)
                    {
                        // Facing: the body e turns 180 degrees about Y when the mouse, or the
                        // controller cursor in controller mode, is to the right of the player, and
                        // 0 degrees otherwise.
                        if (!Menuu.usingController)
                        {
                            var lookPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                            if (lookPos.x > t.position.x)
                            {
                                e.transform.rotation = Quaternion.Euler(new Vector3(e.transform.rotation.x, 180, e.transform.rotation.z));
                            }
                            else
                            {
                                e.transform.rotation = Quaternion.Euler(new Vector3(e.transform.rotation.x, 0, e.transform.rotation.z));
                            }
                        }
                        else if (ControllerCursor.staticX > t.position.x)
                        {
                            e.transform.rotation = Quaternion.Euler(new Vector3(e.transform.rotation.x, 180, e.transform.rotation.z));
                        }
                        else
                        {
                            e.transform.rotation = Quaternion.Euler(new Vector3(e.transform.rotation.x, 0, e.transform.rotation.z));
                        }
                        // A fresh press of either direction ends a dash early. That releases the
                        // vertical hold above and lets walking run again.
                        if (Input.GetButtonDown("Right"))
                        {
                            dashing = false;
                        }
                        if (Input.GetButtonDown("Left"))
                        {
                            dashing = false;
                        }
                        // Holding Left walks unless the player is beamed, immobile, dashing or
                        // beaming. The axis test keeps Menuu.usingController matched to the device
                        // in use, and that flag later decides whether aiming reads the controller
                        // cursor or the mouse.
                        if (Input.GetButton("Left") && !beamed && !immobile && !dashing && !beaming)
                        {
                            if (Input.GetAxis("Horizontal") < -0.5f)
                            {
                                Menuu.usingController = true;
                            }
                            else if (Input.GetButton("Left"))
                            {
                                Menuu.usingController = false;
                            }
                            // Walking toward a wall within 0.8 units is ignored, and the current
                            // velocity is left as it is.
                            if (!wallLeft2)
                            {
                                dashing = false;
                                int boon = 0;
                                // Equipped ID 422 adds a flat 10 whether or not combat mode is on,
                                // unlike the combat-only bonuses further down.
                                if (GameScript.equippedIDs[0] == 422)
                                {
                                    boon = 10;
                                }
                                // Speed formula: attacking halves the base spd, MODS[16] adds half
                                // its value, and frost subtracts a fifth of its value; the result
                                // is truncated to an int. Example with spd 9, MODS[16] 10 and
                                // frost 20: walking gives (int)(9 + 5 - 4) = 10, attacking gives
                                // (int)(4.5 + 5 - 4) = 5.
                                if (attacking)
                                {
                                    fspd = (int)(((spd * 0.5f) + (GameScript.MODS[16] * 0.5f)) + boon - (GameScript.frost * 0.2f));
                                    // This floor of 2 applies before the bonuses; the floor of 3
                                    // further down applies after them.
                                    if (fspd < 2)
                                    {
                                        fspd = 2;
                                    }
                                }
                                else
                                {
                                    fspd = (int)((spd + (GameScript.MODS[16] * 0.5f)) + boon - (GameScript.frost * 0.2f));
                                }
                                // The combat-mode weapon bonuses exclude each other, and the first
                                // matching ID wins. Augments 15 and 20 then add 5 or 10.
                                // Continuing the example, a walking speed of 10 with weapon 316 in
                                // combat and augment 15 becomes 10 + 10 + 5 = 25.
                                int speedBonus = 0;
                                if (GameScript.combatMode && GameScript.equippedIDs[0] == 316)
                                {
                                    speedBonus = 10;
                                }
                                else if (GameScript.combatMode && GameScript.equippedIDs[0] == 363)
                                {
                                    speedBonus = -5;
                                }
                                else if (GameScript.combatMode && GameScript.equippedIDs[0] == 369)
                                {
                                    speedBonus = 10;
                                }
                                else if (GameScript.combatMode && GameScript.equippedIDs[0] == 571)
                                {
                                    speedBonus = 10;
                                }
                                if (Menuu.curAugment == 15)
                                {
                                    speedBonus += 5;
                                }
                                if (Menuu.curAugment == 20)
                                {
                                    speedBonus += 10;
                                }
                                fspd += speedBonus;
                                // After the bonuses the speed is raised to at least 3. Augment 9
                                // then sets it to 0, which removes walking altogether.
                                if (fspd < 3)
                                {
                                    fspd = 3;
                                }
                                if (Menuu.curAugment == 9)
                                {
                                    fspd = 0;
                                }
                                // Only X is replaced, so gravity, jump speed and dash lift keep
                                // their vertical value. The walk mode is chosen only on the
                                // ground.
                                r.velocity = new Vector3(-fspd, r.velocity.y, 0);
                                if (grounded) Animate(1);
                            }
                        }
                        // Mirror of the Left branch, using positive velocity and the right-side
                        // wall check.
                        if (Input.GetButton("Right") && !beamed && !immobile && !dashing && !beaming)
                        {
                            if (Input.GetAxis("Horizontal") > 0.5f)
                            {
                                Menuu.usingController = true;
                            }
                            else if (Input.GetButton("Right"))
                            {
                                Menuu.usingController = false;
                            }
                            if (!wallRight2)
                            {
                                int boon = 0;
                                if (GameScript.equippedIDs[0] == 422)
                                {
                                    boon = 10;
                                }
                                if (attacking)
                                {
                                    fspd = (int)(((spd * 0.5f) + (GameScript.MODS[16] * 0.5f)) + boon - (GameScript.frost * 0.2f));
                                }
                                else
                                {
                                    fspd = (int)((spd + (GameScript.MODS[16] * 0.5f)) + boon - (GameScript.frost * 0.2f));
                                }
                                int speedBonus = 0;
                                if (GameScript.combatMode && GameScript.equippedIDs[0] == 316)
                                {
                                    speedBonus = 10;
                                }
                                else if (GameScript.combatMode && GameScript.equippedIDs[0] == 363)
                                {
                                    speedBonus = -5;
                                }
                                else if (GameScript.combatMode && GameScript.equippedIDs[0] == 369)
                                {
                                    speedBonus = 10;
                                }
                                else if (GameScript.combatMode && GameScript.equippedIDs[0] == 571)
                                {
                                    speedBonus = 10;
                                }
                                if (Menuu.curAugment == 15)
                                {
                                    speedBonus += 5;
                                }
                                if (Menuu.curAugment == 20)
                                {
                                    speedBonus += 10;
                                }
                                fspd += speedBonus;
                                if (fspd < 3)
                                {
                                    fspd = 3;
                                }
                                if (Menuu.curAugment == 9)
                                {
                                    fspd = 0;
                                }
                                r.velocity = new Vector3(fspd, r.velocity.y, 0);
                                if (grounded) Animate(1);
                            }
                        }
                        // Releasing a direction returns a grounded player to mode 0, unless they
                        // are phasing through a platform.
                        if (Input.GetButtonUp("Left") && !phasing)
                        {
                            if (grounded)
                            {
                                Animate(0);
                            }
                        }
                        if (Input.GetButtonUp("Right") && !phasing)
                        {
                            if (grounded)
                            {
                                Animate(0);
                            }
                        }
                        // upping and downing tell FixedUpdate whether augment 20's hover should
                        // let vertical motion through. With that augment, Up and Down set vertical
                        // speed directly to 20 and -20.
                        if (Input.GetButton("Up") && !immobile && !interacting && !canInteract)
                        {
                            upping = true;
                            if (Menuu.curAugment == 20)
                            {
                                r.velocity = new Vector3(r.velocity.x, 20, 0);
                            }
                        }
                        if (Input.GetButtonUp("Up"))
                        {
                            upping = false;
                        }
                        // Pressing Up, not holding it, starts an interaction. When W(0) has
                        // enabled canInteract, Interact runs with the ID from SetCurrentNPC, and
                        // interacting blocks a second start until Interact finishes 0.5 seconds
                        // later.
                        if (Input.GetButtonDown("Up") && !immobile && !GameScript.talking)
                        {
                            w.SetActive(false);
                            if (!interacting && canInteract)
                            {
                                interacting = true;
                                StartCoroutine(Interact(curNPC));
                            }
                            else if (Menuu.curAugment == 20)
                            {
                                r.velocity = new Vector3(r.velocity.x, 20, 0);
                            }
                        }
                        if (Input.GetButton("Down") && !immobile)
                        {
                            downing = true;
                            if (Menuu.curAugment == 20)
                            {
                                r.velocity = new Vector3(r.velocity.x, -20, 0);
                            }
                        }
                        if (Input.GetButtonUp("Down"))
                        {
                            downing = false;
                        }

                        // Drop-through: pressing Down while standing on a 2048-mask surface starts
                        // Phase, which switches off collisions between layers 8 and 11 for 0.35
                        // seconds.
                        if (Input.GetButtonDown("Down") && !immobile && grounded && !phasing)
                        {
                            if (Physics.Raycast(t.position, down, out hit, 1, 2048))
                            {
                                phasing = true;
                                StartCoroutine(Phase());
                            }
                        }
                        // A dash costs one energy unless augment 2 is fitted. Augment 6 disables
                        // dashing, and a wall within 0.8 units on that side blocks it. The else-if
                        // lets only one dash direction start per frame, and with no energy
                        // Error(1) shows its text instead.
                        if (Input.GetButtonDown("Dash Left") && !beamed && !immobile && !wallLeft2 && Menuu.curAugment != 6)
                        {
                            if (GameScript.energy > 0)
                            {
                                if (Menuu.curAugment != 2)
                                {
                                    GameScript.energy -= 1;
                                }
                                gameScript.UpdateEnergy();
                                dashing = true;
                                jumping = false;
                                StartCoroutine(DashLeft());
                            }
                            else
                            {
                                Error(1);
                            }
                        }
                        else if (Input.GetButtonDown("Dash Right") && !beamed && !immobile && !wallRight2 && Menuu.curAugment != 6)
                        {
                            if (GameScript.energy > 0)
                            {
                                if (Menuu.curAugment != 2)
                                {
                                    GameScript.energy -= 1;
                                }
                                gameScript.UpdateEnergy();
                                dashing = true;
                                jumping = false;
                                StartCoroutine(DashRight());
                            }
                            else
                            {
                                Error(1);
                            }
                        }
                        // Jumping has no ground check. Any press with energy left jumps again, so
                        // air jumps are paid for with energy, and the jumping flag blocks only a
                        // second jump within the same 0.2-second window.
                        if (Input.GetButtonDown("Jump") && !jumping && !beamed && !immobile)
                        {
                            if (GameScript.energy > 0)
                            {
                                if (Menuu.curAugment != 2)
                                {
                                    GameScript.energy -= 1;
                                }
                                gameScript.UpdateEnergy();
                                phasing = false;
                                jumping = true;
                                dashing = false;
                                StartCoroutine(Jump());
                            }
                            else
                            {
                                Error(1);
                            }
                        }
                        // Attacks on left mouse or on a negative value of the named attack axis,
                        // and only in combat mode. Attack applies its own cooldown and state
                        // checks.
                        if (Input.GetMouseButtonDown(0) || Input.GetAxis("攻击") < 0)
                        {
                            if (!immobile && !attacking && GameScript.combatMode)
                            {
                                StartCoroutine(Attack());
                            }
                        }
                    }
                    //dead
                    else if (GameScript.dead)
                    {
                        // While dead, the player can only drift at 1.5 units per second toward a
                        // held direction; there is no jumping, dashing or attacking.
                        if (Input.GetButton("Left") || Input.GetAxis("Horizontal") < -0.5f)
                        {
                            if (!beamed && !dashing && !beaming && !wallLeft2)
                            {
                                dashing = false;
                                r.velocity = new Vector3(-1.5f, r.velocity.y, 0);
                            }
                        }
                        if (Input.GetButton("Right") || Input.GetAxis("Horizontal") > 0.5f)
                        {
                            if (!beamed && !dashing && !beaming && !wallRight2)
                            {
                                dashing = false;
                                r.velocity = new Vector3(1.5f, r.velocity.y, 0);
                            }
                        }
                    }
                    // In scene 0, a fall below y = -500 puts the player back at (300, 20).
                    if (lastScene == 0)
                    {
                        if (t.position.y < -500)
                        {
                            t.position = new Vector3(300, 20, 0);
                        }
                    }
                    // Wall push-back: touching a wall nudges the position 0.1 units away on each
                    // frame, except while dashing away from that wall.
                    if (wallRight && !dashingLeft)
                    {
                        t.position = new Vector3(t.position.x - 0.1f, t.position.y, 0);
                    }
                    if (wallLeft && !dashingRight)
                    {
                        t.position = new Vector3(t.position.x + 0.1f, t.position.y, 0);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Velocity limits applied at each physics step, in this order: fall cap, horizontal cap or
    /// weapon glide, uniform cap, and hover.
    /// </summary>
    void FixedUpdate()
    {
        // Fall speed is capped by setting it to -24 once it passes -25. LimitBreak's limitbreaking
        // flag lifts the cap so sword 320's -50 plunge is not cut short.
        if (r.velocity.y < -25 && !limitbreaking)
        {
            r.velocity = new Vector3(r.velocity.x, -24, 0);
        }
        // Horizontal speed above 60 in either direction is set back to 59. Because of the else-if,
        // the glide for weapons 477 and 322 is skipped on a step where horizontal speed was
        // clamped.
        if (r.velocity.x > 60)
        {
            r.velocity = new Vector3(59, r.velocity.y, 0);
        }
        else if (r.velocity.x < -60)
        {
            r.velocity = new Vector3(-59, r.velocity.y, 0);
        }
        else if (GameScript.equippedIDs[0] == 477 || GameScript.equippedIDs[0] == 322)
        {
            // With weapon 477 or 322 equipped in combat, a fall faster than 5 is slowed to 4.
            if (r.velocity.y < -5 && GameScript.combatMode)
            {
                r.velocity = new Vector3(r.velocity.x, -4, 0);
            }
        }
        // Uniform 14 caps falling at 9 once it passes 10.
        if (Menuu.curUniform == 14)
        {
            if (r.velocity.y < -10)
            {
                r.velocity = new Vector3(r.velocity.x, -9, 0);
            }
        }
        // Augment 20 is a hover: vertical speed is zeroed at each step unless Up or Down is held,
        // in which case Update has already set it to 20 or -20.
        if (Menuu.curAugment == 20)
        {
            if (!downing && !upping)
            {
                r.velocity = new Vector3(r.velocity.x, 0, 0);
            }
        }
    }
    /// <summary>
    /// Auto-fire loop that CM(2) starts for weapons 476 and 414. While combat mode lasts it fires a
    /// shot at the cursor every 0.6 seconds, and repeatin keeps CM from starting a second loop.
    /// </summary>
    IEnumerator Repeater()
    {
        repeatin = true;
        while (GameScript.combatMode)
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/repeat"), Menuu.soundLevel / 10);
            int dmg = gameScript.GetFinalStat(3);
            //crit
            if (Random.Range(0, 100) + (GameScript.MODS[11] * 0.9f) >= 95)
            {
                GetComponent<AudioSource>().PlayOneShot(critSound, Menuu.soundLevel / 10);
                float dmg2 = dmg;
                Instantiate(crit, transform.position, Quaternion.identity);
                // The crit multiplier is 1.5 plus 0.05 per MODS[12] point. With MODS[12] at 10
                // damage doubles, so 40 becomes 80, truncated to an int.
                dmg2 *= (1.5f + (GameScript.MODS[12] * 0.05f));
                dmg = (int)dmg2;
            }
            Vector3 targ;
            // Aim is a vector from the player to the controller cursor or the mouse in world
            // space. Package2 projectiles take this relative direction.
            if (Menuu.usingController)
            {
                targ = new Vector3(ControllerCursor.staticX, ControllerCursor.staticY, 0) - t.position;
            }
            else
            {
                targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position;
            }
            // The prefab is found by weapon ID in its resource path. The same ID, direction and
            // damage go to the other copies, so ShootProjectile there builds a matching shot
            // locally.
            Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
            GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot" + GameScript.equippedIDs[0]), shot.transform.position, Quaternion.identity);
            proj.SendMessage("Set", pack);
            GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, GameScript.equippedIDs[0], targ, dmg);
            yield return new WaitForSeconds(0.6f);
            if (GameScript.combatMode == false)
            {
                break;
            }
        }
        repeatin = false;
    }
    /// <summary>
    /// Casts ColdsnapP once per second while combat mode lasts. coldsnappin keeps CM from starting
    /// a duplicate loop.
    /// </summary>
    IEnumerator Coldsnap()
    {
        coldsnappin = true;
        while (GameScript.combatMode)
        {
            ColdsnapP();
            yield return new WaitForSeconds(1);
            if (GameScript.combatMode == false)
            {
                break;
            }
        }
        coldsnappin = false;
    }
    /// <summary>
    /// Casts ValflameProj once per second while combat mode lasts. valflaming prevents a duplicate
    /// loop.
    /// </summary>
    IEnumerator Valflame()
    {
        valflaming = true;
        while (GameScript.combatMode)
        {
            ValflameProj();
            yield return new WaitForSeconds(1);
            if (GameScript.combatMode == false)
            {
                break;
            }
        }
        valflaming = false;
    }
    /// <summary>
    /// Adds one mana every 0.6 seconds during combat mode. The exalting check inside makes a
    /// duplicate start end at once.
    /// </summary>
    IEnumerator Exalted()
    {
        if (!exalting)
        {
            exalting = true;
            while (GameScript.combatMode)
            {
                GameScript.mana += 1;
                gameScript.UpdateMana();
                yield return new WaitForSeconds(0.6f);
            }
            exalting = false;
        }
    }
    /// <summary>
    /// Holds HP at 1 during combat mode: once per second, any higher value is lowered to 1.
    /// </summary>
    IEnumerator Wyvern()
    {
        if (!wyverning)
        {
            wyverning = true;
            while (GameScript.combatMode)
            {
                if (GameScript.hp > 1)
                {
                    GameScript.hp = 1;
                    gameScript.UpdateHP();
                }
                yield return new WaitForSeconds(1);
            }
        }
        wyverning = false;
        yield return null;
    }
    /// <summary>
    /// Deals 1 damage to the player every 2 seconds during combat mode, and shows the number on
    /// every copy through TDTEXT.
    /// </summary>
    IEnumerator Doombringer()
    {
        if (!doombringin)
        {
            doombringin = true;
            while (GameScript.combatMode)
            {
                gameScript.TD(1);
                GetComponent<NetworkView>().RPC("TDTEXT", RPCMode.All, 1);
                yield return new WaitForSeconds(2);
            }
        }
        doombringin = false;
        yield return null;
    }
    /// <summary>
    /// Drains one mana every 0.6 seconds. bonus runs 1, 2, 3 and then resets to 0, and a shot fires
    /// when it is 2. Shots therefore land on ticks 2, 5, 8 and so on, one every 1.8 seconds, each
    /// at twice stat 4.
    /// </summary>
    IEnumerator Wrath()
    {
        if (!wrathing)
        {
            wrathing = true;
            int bonus = 0;
            while (GameScript.combatMode)
            {
                GameScript.mana -= 1;
                gameScript.UpdateMana();
                bonus += 1;
                int dmg = gameScript.GetFinalStat(4) * 2;
                if (bonus % 2 == 0)
                {
                    // Random.Range(-1, 2) on ints returns -1, 0 or 1, so burst is -5, 0 or 5 on
                    // each axis.
                    Vector3 burst = new Vector3(Random.Range(-1, 2) * 5, Random.Range(-1, 2) * 5, 0);
                    Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition);


                    Package3 pack = new Package3(targ, burst, dmg, GameScript.MODS[10]);
                    GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot" + 516), shot.transform.position, Quaternion.identity);
                    proj.SendMessage("Set2", pack);
                    GetComponent<NetworkView>().RPC("ShootProjectile2", RPCMode.Others, 516, targ, dmg, burst);
                }
                if (bonus > 2)
                {
                    bonus = 0;
                }
                yield return new WaitForSeconds(0.6f);
            }
        }
        wrathing = false;
        yield return null;
    }
    /// <summary>
    /// Drains one mana every 0.4 seconds while combat mode lasts.
    /// </summary>
    IEnumerator Dragoonlance()
    {
        while (GameScript.combatMode)
        {
            GameScript.mana -= 1;
            gameScript.UpdateMana();
            yield return new WaitForSeconds(0.4f);
        }
    }
    /// <summary>
    /// Drains one energy every 0.4 seconds while combat mode lasts. siriusing blocks a second loop.
    /// </summary>
    IEnumerator Sirius()
    {
        siriusing = true;
        while (GameScript.combatMode)
        {
            GameScript.energy -= 1;
            gameScript.UpdateEnergy();
            yield return new WaitForSeconds(0.4f);
        }
        siriusing = false;
    }
    /// <summary>
    /// Caps HP at 50, checked every 0.4 seconds during combat mode.
    /// </summary>
    IEnumerator Banana()
    {
        bananaing = true;
        while (GameScript.combatMode)
        {
            if (GameScript.hp > 50)
            {
                GameScript.hp = 50;
                gameScript.UpdateHP();
            }
            yield return new WaitForSeconds(0.4f);
        }
        bananaing = false;
    }
    /// <summary>
    /// Fires Blaze every 2 seconds during combat mode. CM starts it for uniform 4, whatever the
    /// weapon.
    /// </summary>
    IEnumerator Blooze()
    {
        bloozing = true;
        print("bloozin");
        while (GameScript.combatMode)
        {
            Blaze();
            yield return new WaitForSeconds(2);
        }
        bloozing = false;
    }
    /// <summary>
    /// Receives a mode code. With 2 it starts the weapon's passive effect: either a loop coroutine
    /// that ends once GameScript.combatMode turns false, most of them guarded by a flag, or an
    /// immediate stat change. Any other value only removes the weapon-312 totem. Both paths end by
    /// setting networkPlayerN.mode to 6.
    /// </summary>
    public void CM(int a)
    {
        int wepID = GameScript.equippedIDs[0];
        if (a == 2) //atkspeed
        {
            if (Menuu.curUniform == 4)
            {
                if (!bloozing)
                {
                    StartCoroutine(Blooze());
                }
            }
            if (wepID == 312)
            {
                // One totem at a time: it is created through the network, and its Set RPC goes to
                // every copy with stat 5.
                if (magemashtotem == null)
                {
                    GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/mashtotem"), Menuu.soundLevel / 10);
                    magemashtotem = (GameObject)Network.Instantiate(Resources.Load("spec/magemash"), t.position, Quaternion.identity, 0);
                    magemashtotem.GetComponent<NetworkView>().RPC("Set", RPCMode.All, gameScript.GetFinalStat(5));
                }
            }
            else if (wepID == 327)
            {
                if (!valflaming)
                {
                    StartCoroutine(Valflame());
                }
            }
            else if (wepID == 365)
            {
                if (!doombringin)
                {
                    StartCoroutine(Doombringer());
                }
            }
            else if (wepID == 379)
            {
                StartCoroutine(Dragoonlance());
            }
            else if (wepID == 476)
            {
                if (!repeatin)
                {
                    StartCoroutine(Repeater());
                }
            }
            else if (wepID == 414)
            {
                if (!repeatin)
                {
                    StartCoroutine(Repeater());
                }
            }
            else if (wepID == 416)
            {
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/chain"), Menuu.soundLevel / 10);
            }
            else if (wepID == 420)
            {
                if (!coldsnappin)
                {
                    StartCoroutine(Coldsnap());
                }
            }
            else if (wepID == 421)
            {
                if (!siriusing)
                {
                    StartCoroutine(Sirius());
                }
            }
            else if (wepID == 479)
            {
                // Weapon 479 drops HP to 1 at once, and Wyvern keeps it there.
                GameScript.hp = 1;
                gameScript.UpdateHP();
                if (!wyverning)
                {
                    StartCoroutine(Wyvern());
                }
            }
            else if (wepID == 468)
            {
                // Weapon 468 empties the mana pool on entering this mode.
                GameScript.mana = 0;
                gameScript.UpdateMana();
            }
            else if (wepID == 424)
            {
                if (!exalting)
                {
                    StartCoroutine(Exalted());
                }
            }
            else if (wepID == 516)
            {
                if (!wrathing)
                {
                    StartCoroutine(Wrath());
                }
            }
            else if (wepID == 529)
            {
                if (!bananaing)
                {
                    StartCoroutine(Banana());
                }
            }
        }
        else
        {
            if (wepID == 312)
            {
                // RemoveRPCs drops the totem's buffered calls first, so players joining later do
                // not receive its Set call, and then the object is destroyed over the network.
                if (magemashtotem != null)
                {
                    Network.RemoveRPCs(magemashtotem.GetComponent<NetworkView>().viewID);
                    Network.Destroy(magemashtotem);
                }
            }
        }
        networkPlayerN.mode = 6;
    }
    // spells
    void Use()
    {
        // Item-use pose: Animate(7) locks the animation for 0.2 seconds through AnimSpecial, and
        // usingItem stops walking modes from replacing it for 0.5 seconds.
        usingItem = true;
        Animate(7);
        StartCoroutine(StopUsing());
    }
    IEnumerator StopUsing()
    {
        yield return new WaitForSeconds(0.5f);
        usingItem = false;
    }
    /// <summary>
    /// Three projectiles 0.1 seconds apart, each at half of stat 3. The aim and package are built
    /// once before the loop, so all three follow the cursor position from the moment of the first
    /// call.
    /// </summary>
    IEnumerator Cerberus()
    {
        int wepID = GameScript.equippedIDs[0];
        int shotDmg = gameScript.GetFinalStat(3) / 2;
        Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position;
        Package2 pack = new Package2(targ, shotDmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        int i = 0;
        while (i < 3)
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/i/i428"), Menuu.soundLevel / 10);
            yield return new WaitForSeconds(0.1f);
            GameObject proj = (GameObject)Instantiate(Resources.Load("spec/cerberus"), shot.transform.position, Quaternion.identity);
            proj.SendMessage("Set", pack);
            GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, wepID, targ, shotDmg);
            i++;
        }
    }
    /// <summary>
    /// Three projectiles in the same frame with one shared package, each at a third of stat 4. One
    /// RPC per projectile lets the 315 branch of ShootProjectile rebuild each of them on other
    /// copies.
    /// </summary>
    void Trigoddess()
    {
        int wepID = GameScript.equippedIDs[0];
        int shotDmg = gameScript.GetFinalStat(4) / 3;
        Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position;
        Package2 pack = new Package2(targ, shotDmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        for (int i = 0; i < 3; i++)
        {
            GameObject proj = (GameObject)Instantiate(Resources.Load("spec/trigoddess"), shot.transform.position, Quaternion.identity);
            proj.SendMessage("Set", pack);
            GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, wepID, targ, shotDmg);
        }
    }
    /// <summary>
    /// Package3 takes the cursor's absolute world position plus a burst offset, here zero, whereas
    /// Package2 shots take a direction from the player. Damage is stat 4 plus stat 5.
    /// </summary>
    void Fractured()
    {
        int dmg = gameScript.GetFinalStat(4) + gameScript.GetFinalStat(5);
        int wepID = GameScript.equippedIDs[0];
        Vector3 burst = new Vector3(0, 0, 0);
        Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition);


        Package3 pack = new Package3(targ, burst, dmg, GameScript.MODS[10]);
        GameObject proj = (GameObject)Instantiate(Resources.Load("spec/fractured"), shot.transform.position, Quaternion.identity);
        proj.SendMessage("Set2", pack);
        GetComponent<NetworkView>().RPC("ShootProjectile2", RPCMode.Others, wepID, targ, dmg, burst);
    }
    /// <summary>
    /// Fires inmagemash damage toward the cursor from the player's own position. MageMash2 repeats
    /// it on other copies at the position sent.
    /// </summary>
    void MageMash()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/magemash"), Menuu.soundLevel / 10);
        int dmg = inmagemash;
        Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj = (GameObject)Instantiate(Resources.Load("spec/magemashP"), t.position, Quaternion.identity);
        proj.SendMessage("Set", pack);
        GetComponent<NetworkView>().RPC("MageMash2", RPCMode.Others, t.position, dmg, targ);
    }
    /// <summary>
    /// Replay on other copies. The Package2 is rebuilt with GameScript.equippedIDs[0] and MODS[10]
    /// as they stand on the receiving machine, since those are static values there. The other
    /// methods ending in 2 follow the same pattern.
    /// </summary>
    [RPC]
    void MageMash2(Vector3 pos, int dmg, Vector3 targ)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/magemash"), Menuu.soundLevel / 10);
        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj = (GameObject)Instantiate(Resources.Load("spec/magemashP"), pos, Quaternion.identity);
        proj.SendMessage("Set", pack);
    }
    /// <summary>
    /// Places a projectile 5 units to whichever side the cursor is on, with stat 5 damage. Its
    /// Package2 carries the player's position rather than a direction. Sword 318 fires it only at
    /// full HP.
    /// </summary>
    void Excalibur()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/excal"), Menuu.soundLevel / 10);
        int dmg = gameScript.GetFinalStat(5);
        Package2 pack = new Package2(transform.position, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj;
        Vector3 pos;
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > t.position.x)
        {
            pos = new Vector3(t.position.x + 5, t.position.y, 0);
        }
        else
        {
            pos = new Vector3(t.position.x - 5, t.position.y, 0);
        }
        proj = (GameObject)Instantiate(Resources.Load("proj/excalibur"), pos, Quaternion.identity);
        proj.SendMessage("Set", pack);
        GetComponent<NetworkView>().RPC("Excalibur2", RPCMode.Others, pos, dmg);
    }
    [RPC]
    void Excalibur2(Vector3 pos, int dmg)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/excal"), Menuu.soundLevel / 10);
        Package2 pack = new Package2(transform.position, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj = (GameObject)Instantiate(Resources.Load("proj/excalibur"), pos, Quaternion.identity);
        proj.SendMessage("Set", pack);
    }
    /// <summary>
    /// Spawns at the cursor, pointing up, with half of stat 4 as damage. z is forced to 0 because
    /// the converted mouse point does not lie on the z = 0 plane.
    /// </summary>
    void ColdsnapP()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/cold"), Menuu.soundLevel / 10);
        int dmg = gameScript.GetFinalStat(4) / 2;
        Vector3 targ = Vector3.up;
        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj;
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        pos = new Vector3(pos.x, pos.y, 0);
        proj = (GameObject)Instantiate(Resources.Load("spec/coldsnap"), pos, Quaternion.identity);
        proj.SendMessage("Set", pack);
        GetComponent<NetworkView>().RPC("ColdsnapP2", RPCMode.Others, pos, targ, dmg);
    }
    /// <summary>
    /// Replay at the exact position and direction that the owner sent.
    /// </summary>
    [RPC]
    void ColdsnapP2(Vector3 pos, Vector3 targ, int dmg)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/cold"), Menuu.soundLevel / 10);
        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj;
        proj = (GameObject)Instantiate(Resources.Load("spec/coldsnap"), pos, Quaternion.identity);
        proj.SendMessage("Set", pack);
    }
    /// <summary>
    /// Same pattern as ColdsnapP with the valflame prefab and sound; Valflame calls it once per
    /// second.
    /// </summary>
    void ValflameProj()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/valflame"), Menuu.soundLevel / 10);
        int dmg = gameScript.GetFinalStat(4) / 2;
        Vector3 targ = Vector3.up;
        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj;
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        pos = new Vector3(pos.x, pos.y, 0);
        proj = (GameObject)Instantiate(Resources.Load("spec/valflame"), pos, Quaternion.identity);
        proj.SendMessage("Set", pack);
        GetComponent<NetworkView>().RPC("ValflameProj2", RPCMode.Others, pos, targ, dmg);
    }
    [RPC]
    void ValflameProj2(Vector3 pos, Vector3 targ, int dmg)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/valflame"), Menuu.soundLevel / 10);
        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj;
        proj = (GameObject)Instantiate(Resources.Load("spec/valflame"), pos, Quaternion.identity);
        proj.SendMessage("Set", pack);
    }
    /// <summary>
    /// Damage is half the sum of stats 1, 2 and 5: for 30, 20 and 50 that is 100 / 2 = 50. The
    /// projectile appears at the cursor, pointing up.
    /// </summary>
    void Doom()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/excal"), Menuu.soundLevel / 10);
        int dmg = (gameScript.GetFinalStat(1) + gameScript.GetFinalStat(2) + gameScript.GetFinalStat(5));
        dmg /= 2;
        Vector3 targ = Vector3.up;
        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj;
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        pos = new Vector3(pos.x, pos.y, 0);
        proj = (GameObject)Instantiate(Resources.Load("spec/doom"), pos, Quaternion.identity);
        proj.SendMessage("Set", pack);
        GetComponent<NetworkView>().RPC("Doom2", RPCMode.Others, pos, targ, dmg);
    }
    [RPC]
    void Doom2(Vector3 pos, Vector3 targ, int dmg)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/excal"), Menuu.soundLevel / 10);
        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj;
        proj = (GameObject)Instantiate(Resources.Load("spec/doom"), pos, Quaternion.identity);
        proj.SendMessage("Set", pack);
    }
    /// <summary>
    /// The direction is simply left or right of the player. A rightward lance uses the king2 prefab
    /// and a leftward one king1, and KingLance2 makes the same choice from the direction sent.
    /// </summary>
    void KingLance()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/excal"), Menuu.soundLevel / 10);
        int dmg = gameScript.GetFinalStat(3);
        Vector3 targ;
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > t.position.x)
        {
            targ = Vector3.right;
        }
        else
        {
            targ = Vector3.left;
        }
        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj;
        Vector3 pos = t.position;
        if (targ.x > 0)
        {
            proj = (GameObject)Instantiate(Resources.Load("spec/king2"), pos, Quaternion.identity);
            proj.SendMessage("Set", pack);
        }
        else
        {
            proj = (GameObject)Instantiate(Resources.Load("spec/king1"), pos, Quaternion.identity);
            proj.SendMessage("Set", pack);
        }
        GetComponent<NetworkView>().RPC("KingLance2", RPCMode.Others, pos, targ, dmg);
    }
    [RPC]
    void KingLance2(Vector3 pos, Vector3 targ, int dmg)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/excal"), Menuu.soundLevel / 10);
        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj;
        if (targ.x > 0)
        {
            proj = (GameObject)Instantiate(Resources.Load("spec/king2"), pos, Quaternion.identity);
            proj.SendMessage("Set", pack);
        }
        else
        {
            proj = (GameObject)Instantiate(Resources.Load("spec/king1"), pos, Quaternion.identity);
            proj.SendMessage("Set", pack);
        }
    }
    /// <summary>
    /// Half of stat 1, spawned 5 units to the cursor side and aimed at the cursor.
    /// </summary>
    void Ringabolt()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/excal"), Menuu.soundLevel / 10);
        int dmg = gameScript.GetFinalStat(1) / 2;
        Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj;
        Vector3 pos;
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > t.position.x)
        {
            pos = new Vector3(t.position.x + 5, t.position.y, 0);
        }
        else
        {
            pos = new Vector3(t.position.x - 5, t.position.y, 0);
        }
        proj = (GameObject)Instantiate(Resources.Load("proj/ringaboltp"), pos, Quaternion.identity);
        proj.SendMessage("Set", pack);
        GetComponent<NetworkView>().RPC("Ringabolt2", RPCMode.Others, pos, targ, dmg);
    }
    [RPC]
    void Ringabolt2(Vector3 pos, Vector3 targ, int dmg)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/excal"), Menuu.soundLevel / 10);
        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj = (GameObject)Instantiate(Resources.Load("proj/ringaboltp"), pos, Quaternion.identity);
        proj.SendMessage("Set", pack);
    }
    /// <summary>
    /// Spawns 25 units to the cursor side, rotated 90 degrees about Z, with stat 4 damage.
    /// </summary>
    void Atma()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/stormbringer"), Menuu.soundLevel / 10);
        int dmg = gameScript.GetFinalStat(4);
        Vector3 pos = transform.position;
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > t.position.x)
        {
            pos = new Vector3(transform.position.x + 25, transform.position.y, 0);
        }
        else
        {
            pos = new Vector3(transform.position.x - 25, transform.position.y, 0);
        }
        Package2 pack = new Package2(pos, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj = (GameObject)Instantiate(Resources.Load("spec/atma"), pos, Quaternion.Euler(0, 0, 90));
        proj.SendMessage("Set", pack);
        GetComponent<NetworkView>().RPC("Atma2", RPCMode.Others, pos, dmg);
    }
    [RPC]
    void Atma2(Vector3 pos, int dmg)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/stormbringer"), Menuu.soundLevel / 10);
        Package2 pack = new Package2(transform.position, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj = (GameObject)Instantiate(Resources.Load("spec/atma"), pos, Quaternion.Euler(0, 0, 90));
        proj.SendMessage("Set", pack);
    }
    /// <summary>
    /// Same placement as Atma with the stormbringer prefab. Weapons 419 and 374 call it when at
    /// least 7 mana is available and pay that mana first.
    /// </summary>
    void Stormbringer()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shock"), Menuu.soundLevel / 10);
        int dmg = gameScript.GetFinalStat(4);
        Vector3 pos = transform.position;
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > t.position.x)
        {
            pos = new Vector3(transform.position.x + 25, transform.position.y, 0);
        }
        else
        {
            pos = new Vector3(transform.position.x - 25, transform.position.y, 0);
        }
        Package2 pack = new Package2(pos, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj = (GameObject)Instantiate(Resources.Load("spec/stormbringer"), pos, Quaternion.Euler(0, 0, 90));
        proj.SendMessage("Set", pack);
        GetComponent<NetworkView>().RPC("Stormbringer2", RPCMode.Others, pos, dmg);
    }
    [RPC]
    void Stormbringer2(Vector3 pos, int dmg)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shock"), Menuu.soundLevel / 10);
        Package2 pack = new Package2(transform.position, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj = (GameObject)Instantiate(Resources.Load("spec/stormbringer"), pos, Quaternion.Euler(0, 0, 90));
        proj.SendMessage("Set", pack);
    }
    /// <summary>
    /// Strikes at the player, or at the cursor for weapon 574, and broadcasts the flip animation to
    /// every copy.
    /// </summary>
    void Shock()
    {
        GetComponent<NetworkView>().RPC("AnimE", RPCMode.All, 0);
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shock"), Menuu.soundLevel / 10);
        int dmg = gameScript.GetFinalStat(4);
        Vector3 pos = transform.position;
        if (GameScript.equippedIDs[0] == 574)
        {
            pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        pos = new Vector3(pos.x, pos.y, 0);
        Package2 pack = new Package2(pos, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shock"), pos, Quaternion.identity);
        proj.SendMessage("Set", pack);
        GetComponent<NetworkView>().RPC("Shock2", RPCMode.Others, pos, dmg);
    }
    [RPC]
    void Shock2(Vector3 pos, int dmg)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shock"), Menuu.soundLevel / 10);
        Package2 pack = new Package2(pos, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shock"), pos, Quaternion.identity);
        proj.SendMessage("Set", pack);
    }
    /// <summary>
    /// Stat 4 damage, spawned 5 units to the cursor side and aimed at the cursor. Sword 322 pairs
    /// it with a recoil.
    /// </summary>
    void Messenger()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/excal"), Menuu.soundLevel / 10);
        int dmg = gameScript.GetFinalStat(4);
        Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj;
        Vector3 pos;
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > t.position.x)
        {
            pos = new Vector3(t.position.x + 5, t.position.y, 0);
        }
        else
        {
            pos = new Vector3(t.position.x - 5, t.position.y, 0);
        }
        proj = (GameObject)Instantiate(Resources.Load("spec/messenger"), pos, Quaternion.identity);
        proj.SendMessage("Set", pack);
        GetComponent<NetworkView>().RPC("Messenger2", RPCMode.Others, pos, targ, dmg);
    }
    [RPC]
    void Messenger2(Vector3 pos, Vector3 targ, int dmg)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/excal"), Menuu.soundLevel / 10);
        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj = (GameObject)Instantiate(Resources.Load("spec/messenger"), pos, Quaternion.identity);
        proj.SendMessage("Set", pack);
    }
    /// <summary>
    /// Sentinel ID 3999 makes Staff choose the inferno prefab. The server calls Staff itself; a
    /// client asks the server through an RPC, so the networked object is created on the server.
    /// </summary>
    void Inferno()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/blaze"), Menuu.soundLevel / 10);
        Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position;

        Package4 pk = new Package4(3999, gameScript.GetFinalStat(4), Network.player, GameScript.MODS[10]);
        if (Network.isServer)
        {
            Staff(3999, gameScript.GetFinalStat(4), Network.player);
        }
        else
        {
            GetComponent<NetworkView>().RPC("Staff", RPCMode.Server, 3999, gameScript.GetFinalStat(4), Network.player);
        }
    }
    /// <summary>
    /// ID 1002 in the RPC tells ShootProjectile on other copies to use the blaze prefab and sound
    /// instead of a weapon shot.
    /// </summary>
    void Blaze()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/blaze"), Menuu.soundLevel / 10);
        int dmg = gameScript.GetFinalStat(4);
        Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position;
        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj = (GameObject)Instantiate(Resources.Load("proj/blaze"), shot.transform.position, Quaternion.identity);
        proj.SendMessage("Set", pack);
        GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, 1002, targ, dmg);
    }
    /// <summary>
    /// Shows the effect object for 20 seconds on each copy that receives the RPC.
    /// </summary>
    [RPC]
    void Megaslash()
    {
        StartCoroutine(Megaslash2());
    }
    IEnumerator Megaslash2()
    {
        megaslash.SetActive(true);
        yield return new WaitForSeconds(20);
        megaslash.SetActive(false);
    }
    /// <summary>
    /// Same as Megaslash with the photon blades object.
    /// </summary>
    [RPC]
    void Photon()
    {
        StartCoroutine(Photon2());
    }
    IEnumerator Photon2()
    {
        photonBlades.SetActive(true);
        yield return new WaitForSeconds(20);
        photonBlades.SetActive(false);
    }
    /// <summary>
    /// Every receiving copy shows the triple effect, but only the owner arms triple. The next
    /// eligible shot consumes it through TripleShot, whose TripleOff RPC hides the effect again.
    /// </summary>
    [RPC]
    void TripleS()
    {
        Instantiate(Resources.Load("ex1"), t.position, Quaternion.identity);
        particleTriple.SetActive(true);
        if (GetComponent<NetworkView>().isMine)
        {
            triple = true;
        }
    }
    /// <summary>
    /// Shares the triple effect but arms hyper on the owner. The next gun attack clears it and
    /// fires HyperBeam.
    /// </summary>
    [RPC]
    void Hyper()
    {
        Instantiate(Resources.Load("ex1"), t.position, Quaternion.identity);
        particleTriple.SetActive(true);
        if (GetComponent<NetworkView>().isMine)
        {
            hyper = true;
        }
    }
    /// <summary>
    /// Five times stat 2, spawned 25 units to the cursor side and rotated like Stormbringer.
    /// </summary>
    void HyperBeam()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shock"), Menuu.soundLevel / 10);
        int dmg = gameScript.GetFinalStat(2) * 5;
        Vector3 pos = transform.position;
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > t.position.x)
        {
            pos = new Vector3(transform.position.x + 25, transform.position.y, 0);
        }
        else
        {
            pos = new Vector3(transform.position.x - 25, transform.position.y, 0);
        }
        Package2 pack = new Package2(pos, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj = (GameObject)Instantiate(Resources.Load("spec/hyper"), pos, Quaternion.Euler(0, 0, 90));
        proj.SendMessage("Set", pack);
        GetComponent<NetworkView>().RPC("HyperBeam2", RPCMode.Others, pos, dmg);
    }
    [RPC]
    void HyperBeam2(Vector3 pos, int dmg)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shock"), Menuu.soundLevel / 10);
        Package2 pack = new Package2(transform.position, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj = (GameObject)Instantiate(Resources.Load("spec/hyper"), pos, Quaternion.Euler(0, 0, 90));
        proj.SendMessage("Set", pack);
    }
    [RPC]
    void TripleOff()
    {
        particleTriple.SetActive(false);
    }
    /// <summary>
    /// Only the owner performs the lunge; other copies see it through the ShootProjectile RPC.
    /// </summary>
    [RPC]
    void Savage()
    {
        if (GetComponent<NetworkView>().isMine)
        {
            StartCoroutine(Savage2());
        }
    }
    /// <summary>
    /// Lunges toward the cursor: the direction gets 5 extra units of height before it is normalised
    /// and scaled to a speed of 30, while a blade (ID 900) is aimed the opposite way.
    /// ShootProjectile is sent with RPCMode.All, so the owner also builds its blade through that
    /// RPC. savage stays true for 0.2 seconds.
    /// </summary>
    IEnumerator Savage2()
    {
        savage = true;
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector3 savagedir = mousePos - t.position;
        Vector3 savageblade = t.position - mousePos;
        savagedir = new Vector3(savagedir.x, savagedir.y + 5, 0);
        savagedir.Normalize();
        savageblade.Normalize();
        int dmg = gameScript.GetFinalStat(1) * 2;
        GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.All, 900, savageblade, dmg);
        if (r.isKinematic == false)
        {
            r.velocity = savagedir * 30;
        }
        yield return new WaitForSeconds(0.2f);
        savage = false;
    }
    /// <summary>
    /// On the owner the effect runs only if it is not already active; remote copies start the
    /// visual on each call.
    /// </summary>
    [RPC]
    void Berserk()
    {
        if (GetComponent<NetworkView>().isMine)
        {
            if (!berserkBool)
            {
                berserkBool = true;
                StartCoroutine(Berserk2());
            }
        }
        else
        {
            StartCoroutine(Berserk2());
        }
    }
    IEnumerator Berserk2()
    {
        berserk.SetActive(true);
        yield return new WaitForSeconds(15);
        berserk.SetActive(false);
        if (GetComponent<NetworkView>().isMine)
        {
            berserkBool = false;
        }
    }
    /// <summary>
    /// On the owner it needs an equipped ID from 400 to 499 and no active trickster. For 15 seconds
    /// it adds 15 to spd and 10 to the dash bonus, and gives TD a one-in-four chance to cancel a
    /// hit.
    /// </summary>
    [RPC]
    void Trickster()
    {
        if (GetComponent<NetworkView>().isMine)
        {
            if (GameScript.equippedIDs[0] < 500 && GameScript.equippedIDs[0] >= 400)
            {
                if (!trickstering)
                {
                    trickstering = true;
                    StartCoroutine(Trickster2());
                }
            }
        }
        else
        {
            StartCoroutine(Trickster2());
        }
    }
    /// <summary>
    /// Only the owner's spd changes; remote copies run the same 15-second timer just for the
    /// visual.
    /// </summary>
    IEnumerator Trickster2()
    {
        if (GetComponent<NetworkView>().isMine)
        {
            spd += 15;
        }
        trickster.SetActive(true);
        yield return new WaitForSeconds(15);
        trickster.SetActive(false);
        if (GetComponent<NetworkView>().isMine)
        {
            spd -= 15;
            trickstering = false;
        }
    }
    /// <summary>
    /// The owner fires 20 Plasma shots half a second apart, 10 seconds in all; remote copies show
    /// the visual for the same time.
    /// </summary>
    [RPC]
    void Mechanic()
    {
        if (GetComponent<NetworkView>().isMine)
        {
            if (!mechanicing)
            {
                mechanicing = true;
                StartCoroutine(Mechanic2());
            }
        }
        else
        {
            StartCoroutine(Mechanic2());
        }
    }
    IEnumerator Mechanic2()
    {
        mechanic.SetActive(true);
        for (int i = 0; i < 20; i++)
        {
            if (GetComponent<NetworkView>().isMine)
            {
                Plasma();
            }
            yield return new WaitForSeconds(0.5f);
        }
        mechanic.SetActive(false);
        if (GetComponent<NetworkView>().isMine)
        {
            mechanicing = false;
        }
    }
    /// <summary>
    /// The owner gains one mana every half second for 70 ticks, 35 seconds in all.
    /// </summary>
    [RPC]
    void Enhanced()
    {
        if (GetComponent<NetworkView>().isMine)
        {
            if (!enhancing)
            {
                enhancing = true;
                StartCoroutine(Enhanced2());
            }
        }
        else
        {
            StartCoroutine(Enhanced2());
        }
    }
    IEnumerator Enhanced2()
    {
        enhance.SetActive(true);
        for (int i = 0; i < 70; i++)
        {
            if (GetComponent<NetworkView>().isMine)
            {
                GameScript.mana++;
                gameScript.UpdateMana();
            }
            yield return new WaitForSeconds(0.5f);
        }
        enhance.SetActive(false);
        if (GetComponent<NetworkView>().isMine)
        {
            enhancing = false;
        }
    }
    /// <summary>
    /// Adds 7 to the owner's spd for 15 seconds; swiftnessBool blocks a second start meanwhile.
    /// </summary>
    [RPC]
    void Swiftness()
    {
        if (GetComponent<NetworkView>().isMine)
        {
            if (!swiftnessBool)
            {
                swiftnessBool = true;
                StartCoroutine(Swiftness2());
            }
        }
        else
        {
            StartCoroutine(Swiftness2());
        }
    }
    IEnumerator Swiftness2()
    {
        if (GetComponent<NetworkView>().isMine)
        {
            spd += 7;
        }
        swiftness.SetActive(true);
        yield return new WaitForSeconds(15);
        swiftness.SetActive(false);
        if (GetComponent<NetworkView>().isMine)
        {
            spd -= 7;
            swiftnessBool = false;
        }
    }
    /// <summary>
    /// Floating error text near MenuScript.player, or near the origin when there is none. Case 0
    /// sits 10 units right and 4 up; cases 1 and 2 sit 1 unit below. Update uses case 1 when energy
    /// is empty, and Interact uses case 2 when profession 1 tries to open storage.
    /// </summary>
    void Error(int a)
    {
        string msg = string.Empty;
        Vector3 pos = new Vector3(0, 0, 0);
        if (MenuScript.player)
        {
            pos = MenuScript.player.transform.position;
        }
        switch (a)
        {
            case 0:
                msg = "不能放置于此！";
                pos = new Vector3(pos.x + 10, pos.y + 4, 0);
                break;
            case 1:
                msg = "能量不够！";
                pos = new Vector3(pos.x, pos.y - 1, 0);
                break;
            case 2:
                msg = "你是铁人！";
                pos = new Vector3(pos.x, pos.y - 1, 0);
                break;
        }
        GameObject proj = (GameObject)Instantiate(Resources.Load("txtError"), pos, Quaternion.identity);
        proj.SendMessage("InitError", msg);
    }
    /// <summary>
    /// Network-instantiates a turret at the cursor's x and y with z at 0, and passes the damage
    /// through a Set message. Guns 413 and 415 call it directly during their attack.
    /// </summary>
    [RPC]
    void TurretS(int dmg)
    {
        Vector3 pos = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
        GameObject proj = (GameObject)Network.Instantiate(Resources.Load("spec/silver"), pos, Quaternion.identity, 0);
        proj.SendMessage("Set", dmg);
    }
    /// <summary>
    /// Same as TurretS with the pyre prefab; spear 519 uses it instead of a shot.
    /// </summary>
    [RPC]
    void TurretF(int dmg)
    {
        Vector3 pos = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
        GameObject proj = (GameObject)Network.Instantiate(Resources.Load("spec/pyre"), pos, Quaternion.identity, 0);
        proj.SendMessage("Set", dmg);
    }
    /// <summary>
    /// Same placement with the turret prefab; gun 473 uses it with stat 3 in one attack of three.
    /// </summary>
    [RPC]
    void Turret(int dmg)
    {
        Vector3 pos = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
        GameObject proj = (GameObject)Network.Instantiate(Resources.Load("proj/turret"), pos, Quaternion.identity, 0);
        proj.SendMessage("Set", dmg);
    }
    /// <summary>
    /// Only the server acts on this request, creating the turret at the position sent.
    /// </summary>
    [RPC]
    void Turret2(int dmg, Vector3 pos)
    {
        if (Network.isServer)
        {
            GameObject proj = (GameObject)Network.Instantiate(Resources.Load("proj/turret"), pos, Quaternion.identity, 0);
            proj.SendMessage("Set", dmg);
        }
    }
    /// <summary>
    /// Starts at the player and receives the damage and the cursor's x through SetC and SetC2.
    /// </summary>
    [RPC]
    void Copter(int dmg)
    {
        Vector3 targ = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
        GameObject proj = (GameObject)Network.Instantiate(Resources.Load("proj/copter"), t.position, Quaternion.identity, 0);
        proj.SendMessage("SetC", dmg);
        proj.SendMessage("SetC2", targ.x);
    }
    /// <summary>
    /// Only the server acts, creating the copter at the position sent.
    /// </summary>
    [RPC]
    void Copter2(int dmg, Vector3 pos)
    {
        if (Network.isServer)
        {
            GameObject proj = (GameObject)Network.Instantiate(Resources.Load("proj/copter"), pos, Quaternion.identity, 0);
            proj.SendMessage("Set", dmg);
        }
    }
    /// <summary>
    /// Twice stat 3, aimed at the cursor's absolute position. ShootSpecial with ID 1001 rebuilds
    /// the plasma on other copies.
    /// </summary>
    void Plasma()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/plasma1"), Menuu.soundLevel / 10);
        int dmg = gameScript.GetFinalStat(3) * 2;
        Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        PackPlasma pack = new PackPlasma(dmg, targ);
        GameObject proj = (GameObject)Instantiate(Resources.Load("proj/plasma"), shot.transform.position, Quaternion.identity);
        proj.SendMessage("Plasma2", pack);
        GetComponent<NetworkView>().RPC("ShootSpecial", RPCMode.Others, 1001, targ, dmg);
    }

    /// <summary>
    /// Plays the weapon's own sound, found by ID in its path, 0.3 seconds after the attack starts,
    /// which is when the branches below deliver the hit or shot.
    /// </summary>
    IEnumerator ATKSOUND()
    {
        yield return new WaitForSeconds(0.3f);
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/i/i" + GameScript.equippedIDs[0]), Menuu.soundLevel / 10);
    }
    /// <summary>
    /// Server-side network spawn at the muzzle, used by a client's sword 304.
    /// </summary>
    [RPC]
    private void GadgetSpawn()
    {
        Network.Instantiate(Resources.Load("proj/gadget"), shot.transform.position, Quaternion.identity, 0);
    }
    /// <summary>
    /// Per-weapon extras for sword IDs, started by Attack alongside the swing. Most of them wait
    /// 0.2 to 0.3 seconds to line up with the hit.
    /// </summary>
    IEnumerator SwordEffects(int id)
    {
        switch (id)
        {
            case 301:
                // 301: the aim is fixed now; after 0.2 seconds the server creates a networked
                // projectile, directly when this machine is the server and through an RPC
                // otherwise.
                Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position;
                Package4 pack = new Package4(id, gameScript.GetFinalStat(4), Network.player, GameScript.MODS[10]);
                // primary shot
                yield return new WaitForSeconds(0.2f);
                if (Network.isServer)
                {
                    NetworkedProjectile(id, gameScript.GetFinalStat(4), Network.player, targ);
                }
                else
                {
                    GetComponent<NetworkView>().RPC("NetworkedProjectile", RPCMode.Server, id, gameScript.GetFinalStat(4), Network.player, targ);
                }
                break;
            case 304:
                // 304: a one-in-four chance of a gadget, again created on the server.
                int a = Random.Range(0, 4);
                if (a == 0)
                {
                    if (Network.isServer)
                    {
                        Network.Instantiate(Resources.Load("proj/gadget"), shot.transform.position, Quaternion.identity, 0);
                    }
                    else
                    {
                        GetComponent<NetworkView>().RPC("GadgetSpawn", RPCMode.Server);
                    }
                }
                break;
            case 312:
                break;
            case 313:
                yield return new WaitForSeconds(0.3f);
                Fractured();
                break;
            case 315:
                yield return new WaitForSeconds(0.3f);
                Trigoddess();
                break;
            case 317:
                yield return new WaitForSeconds(0.3f);
                if (Random.Range(0, 2) == 0)
                {
                    Blaze();
                }
                else
                {
                    Shock();
                }
                break;
            case 318:
                yield return new WaitForSeconds(0.3f);
                // 318 fires only when HP equals max HP exactly.
                if (GameScript.hp == GameScript.maxhp)
                {
                    Excalibur();
                }
                break;
            case 320:
                yield return new WaitForSeconds(0.25f);
                // 320 works only in the air: LimitBreak lifts the fall cap and adds 20 to MODS[12]
                // for 0.3 seconds while the player is driven down at 50.
                if (!grounded)
                {
                    StartCoroutine(LimitBreak());
                    r.velocity = new Vector3(0, -50, 0);
                }
                break;
            case 322:
                yield return new WaitForSeconds(0.25f);
                Messenger();
                // 322 recoils 20 units away from the cursor, with 5 extra upward speed.
                if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > t.position.x)
                {
                    r.velocity = new Vector3(-20, r.velocity.y + 5, 0);
                }
                else
                {
                    r.velocity = new Vector3(20, r.velocity.y + 5, 0);
                }
                break;
            case 326:
                yield return new WaitForSeconds(0.2f);
                StartCoroutine(LostVoice());
                break;
            case 329:
                yield return new WaitForSeconds(0.3f);
                GetComponent<NetworkView>().RPC("Force", RPCMode.All);
                break;
            case 346:
                yield return new WaitForSeconds(0.3f);
                Ringabolt();
                break;
        }
        yield return null;
    }
    [RPC]
    void Force()
    {
        Instantiate(Resources.Load("spec/force"), t.position, Quaternion.identity);
    }
    /// <summary>
    /// Two shots 0.2 seconds apart, each with its own crit roll and burst. The second roll starts
    /// from the first shot's damage, so two crits compound: 40 at a 2.0 multiplier becomes 80, then
    /// 160.
    /// </summary>
    IEnumerator Devilsbane()
    {
        int dmg = gameScript.GetFinalStat(4) / 2;
        //crit
        if (Random.Range(0, 100) + (GameScript.MODS[11] * 0.9f) >= 95)
        {
            GetComponent<AudioSource>().PlayOneShot(critSound, Menuu.soundLevel / 10);
            float dmg2 = dmg;
            Instantiate(crit, transform.position, Quaternion.identity);
            dmg2 *= (1.5f + (GameScript.MODS[12] * 0.05f));
            dmg = (int)dmg2;
        }
        Vector3 burst = new Vector3(Random.Range(-1, 2) * 5, Random.Range(-1, 2) * 5, 0);
        Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition);


        Package3 pack = new Package3(targ, burst, dmg, GameScript.MODS[10]);
        GameObject proj = (GameObject)Instantiate(Resources.Load("spec/devilsbane"), shot.transform.position, Quaternion.identity);
        proj.SendMessage("Set2", pack);
        GetComponent<NetworkView>().RPC("ShootProjectile2", RPCMode.Others, 375, targ, dmg, burst);
        yield return new WaitForSeconds(0.2f);
        //crit
        if (Random.Range(0, 100) + (GameScript.MODS[11] * 0.9f) >= 95)
        {
            GetComponent<AudioSource>().PlayOneShot(critSound, Menuu.soundLevel / 10);
            float dmg2 = dmg;
            Instantiate(crit, transform.position, Quaternion.identity);
            dmg2 *= (1.5f + (GameScript.MODS[12] * 0.05f));
            dmg = (int)dmg2;
        }
        Vector3 burst1 = new Vector3(Random.Range(-1, 2) * 5, Random.Range(-1, 2) * 5, 0);
        Vector3 targ1 = Camera.main.ScreenToWorldPoint(Input.mousePosition);


        Package3 pack1 = new Package3(targ1, burst1, dmg, GameScript.MODS[10]);
        GameObject proj1 = (GameObject)Instantiate(Resources.Load("spec/devilsbane"), shot.transform.position, Quaternion.identity);
        proj1.SendMessage("Set2", pack1);
        GetComponent<NetworkView>().RPC("ShootProjectile2", RPCMode.Others, 375, targ1, dmg, burst1);
    }
    /// <summary>
    /// Same two-shot pattern as Devilsbane, with half of stat 3 and the lost prefab; sword 326
    /// starts it.
    /// </summary>
    IEnumerator LostVoice()
    {
        int dmg = gameScript.GetFinalStat(3) / 2;
        //crit
        if (Random.Range(0, 100) + (GameScript.MODS[11] * 0.9f) >= 95)
        {
            GetComponent<AudioSource>().PlayOneShot(critSound, Menuu.soundLevel / 10);
            float dmg2 = dmg;
            Instantiate(crit, transform.position, Quaternion.identity);
            dmg2 *= (1.5f + (GameScript.MODS[12] * 0.05f));
            dmg = (int)dmg2;
        }
        Vector3 burst = new Vector3(Random.Range(-1, 2) * 5, Random.Range(-1, 2) * 5, 0);
        Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition);


        Package3 pack = new Package3(targ, burst, dmg, GameScript.MODS[10]);
        GameObject proj = (GameObject)Instantiate(Resources.Load("spec/lost"), shot.transform.position, Quaternion.identity);
        proj.SendMessage("Set2", pack);
        GetComponent<NetworkView>().RPC("ShootProjectile2", RPCMode.Others, 326, targ, dmg, burst);
        yield return new WaitForSeconds(0.2f);
        //crit
        if (Random.Range(0, 100) + (GameScript.MODS[11] * 0.9f) >= 95)
        {
            GetComponent<AudioSource>().PlayOneShot(critSound, Menuu.soundLevel / 10);
            float dmg2 = dmg;
            Instantiate(crit, transform.position, Quaternion.identity);
            dmg2 *= (1.5f + (GameScript.MODS[12] * 0.05f));
            dmg = (int)dmg2;
        }
        Vector3 burst1 = new Vector3(Random.Range(-1, 2) * 5, Random.Range(-1, 2) * 5, 0);
        Vector3 targ1 = Camera.main.ScreenToWorldPoint(Input.mousePosition);


        Package3 pack1 = new Package3(targ1, burst1, dmg, GameScript.MODS[10]);
        GameObject proj1 = (GameObject)Instantiate(Resources.Load("spec/lost"), shot.transform.position, Quaternion.identity);
        proj1.SendMessage("Set2", pack1);
        GetComponent<NetworkView>().RPC("ShootProjectile2", RPCMode.Others, 326, targ1, dmg, burst1);
    }
    /// <summary>
    /// For 0.3 seconds, +20 MODS[12] adds 1.0 to the crit multiplier, and limitbreaking lifts
    /// FixedUpdate's fall cap.
    /// </summary>
    IEnumerator LimitBreak()
    {
        limitbreaking = true;
        GameScript.MODS[12] += 20;
        yield return new WaitForSeconds(0.3f);
        GameScript.MODS[12] -= 20;
        limitbreaking = false;
    }
    /// <summary>
    /// Gun extras before the shot; 419 spends 7 mana on a Stormbringer when the pool has that much.
    /// </summary>
    IEnumerator GunEffects(int id)
    {
        switch (id)
        {
            case 419:
                yield return new WaitForSeconds(0.3f);
                if (GameScript.mana >= 7)
                {
                    GameScript.mana -= 7;
                    gameScript.UpdateMana();
                    Stormbringer();
                }
                break;
        }
    }
    /// <summary>
    /// Every lance except 366 lunges 20 units toward the cursor and 5 up when the attack starts on
    /// the ground. 364 adds another 35 on top of that, whether grounded or not.
    /// </summary>
    IEnumerator LanceEffects(int id)
    {
        if (grounded && id != 366)
        {
            if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > t.position.x)
            {
                r.velocity = new Vector3(r.velocity.x + 20, r.velocity.y + 5, 0);
            }
            else
            {
                r.velocity = new Vector3(r.velocity.x - 20, r.velocity.y + 5, 0);
            }
        }
        switch (id)
        {
            case 350:
                break;
            case 364:
                if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > t.position.x)
                {
                    r.velocity = new Vector3(r.velocity.x + 35, r.velocity.y + 5, 0);
                }
                else
                {
                    r.velocity = new Vector3(r.velocity.x - 35, r.velocity.y + 5, 0);
                }
                break;
            case 365:
                yield return new WaitForSeconds(0.3f);
                Doom();
                break;
            case 368:
                yield return new WaitForSeconds(0.3f);
                KingLance();
                break;
            case 351:
                yield return new WaitForSeconds(0.3f);
                Vector3 burst2 = new Vector3(Random.Range(-1, 2) * 5, Random.Range(-1, 2) * 5, 0);
                Vector3 targ2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);


                Package3 pack3 = new Package3(targ2, burst2, 3 + Random.Range(0, 5), GameScript.MODS[10]);
                GameObject proj = (GameObject)Instantiate(Resources.Load("proj/runelance"), shot.transform.position, Quaternion.identity);
                proj.SendMessage("Set2", pack3);
                GetComponent<NetworkView>().RPC("ShootProjectile2", RPCMode.Others, id, targ2, gameScript.GetFinalStat(1) + Random.Range(-2, 5), burst2);
                break;
            case 371:
                yield return new WaitForSeconds(0.2f);
                int dmg = gameScript.GetFinalStat(4);
                Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position;
                Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
                // 371 spawns the firestorm 5 units above the muzzle, and can also start
                // TripleShot.
                GameObject proj3 = (GameObject)Instantiate(Resources.Load("spec/firestorm"), new Vector3(shot.transform.position.x, shot.transform.position.y + 5, 0), Quaternion.identity);
                proj3.SendMessage("Set", pack);
                GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, 371, targ, dmg);
                if (triple)
                {
                    StartCoroutine(TripleShot());
                }
                break;
            case 374:
                yield return new WaitForSeconds(0.3f);
                if (GameScript.mana >= 7)
                {
                    GameScript.mana -= 7;
                    gameScript.UpdateMana();
                    Stormbringer();
                }
                break;
            case 375:
                StartCoroutine(Devilsbane());
                break;
            case 377:
                break;
        }
        yield return null;
    }
    /// <summary>
    /// triple is cleared before the first wait. Other shots in the same attack, such as gun 465's
    /// three, therefore start only one TripleShot. Two more shots follow 0.2 seconds apart at stat
    /// 2 damage, sharing one crit roll.
    /// </summary>
    IEnumerator TripleShot()
    {
        triple = false;
        int wepID = GameScript.equippedIDs[0];
        GetComponent<NetworkView>().RPC("TripleOff", RPCMode.All);
        yield return new WaitForSeconds(0.2f);
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/i/i" + GameScript.equippedIDs[0]), Menuu.soundLevel / 10);
        int dmg = gameScript.GetFinalStat(2);
        if (Random.Range(0, 100) + (GameScript.MODS[11] * 0.9f) >= 95)
        {
            GetComponent<AudioSource>().PlayOneShot(critSound, Menuu.soundLevel / 10);
            float dmg2 = dmg;
            Instantiate(crit, transform.position, Quaternion.identity);
            dmg2 *= (1.5f + (GameScript.MODS[12] * 0.05f));
            dmg = (int)dmg2;
        }
        Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position;


        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot" + GameScript.equippedIDs[0]), shot.transform.position, Quaternion.identity);
        proj.SendMessage("Set", pack);
        GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, wepID, targ, dmg);
        yield return new WaitForSeconds(0.2f);
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/i/i" + GameScript.equippedIDs[0]), Menuu.soundLevel / 10);
        targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position;
        pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
        proj = (GameObject)Instantiate(Resources.Load("proj/shot" + GameScript.equippedIDs[0]), shot.transform.position, Quaternion.identity);
        proj.SendMessage("Set", pack);
        GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, wepID, targ, dmg);
    }
    /// <summary>
    /// Main attack; the weapon ID range picks the branch, as marked below: under 350, 350 to 399,
    /// 400 to 499 split at 450, 500 to 549, and 550 to 599. canAttack and attacking form the
    /// cooldown: attacking ends after the branch's waits and canAttack returns 0.1 seconds later,
    /// about 0.6 to 0.8 seconds per attack.
    /// </summary>
    IEnumerator Attack()
    {
        if (!attacking && canAttack && !gameScript.combatSwitching && !beaming)
        {
            int wepID = GameScript.equippedIDs[0];
            canAttack = false;
            attacking = true;
            StartCoroutine(ATKSOUND());
            //sword
            if (wepID < 350)
            {
                StartCoroutine(SwordEffects(wepID));
                Animate(3);
                yield return new WaitForSeconds(0.3f);
                // These sword IDs use the second hit volume. The hit box turns on 0.3 seconds into
                // the swing and stays on for 0.2 seconds.
                if (wepID == 302 || wepID == 320 || wepID == 347 || wepID == 319 || wepID == 324) attackCube2.SetActive(true);
                else
                    attackCube.SetActive(true);
                if (inmagemash > 0)
                {
                    MageMash();
                }
                yield return new WaitForSeconds(0.2f);
                attackCube2.SetActive(false);
                attackCube.SetActive(false);
            }
            //lance
            else if (wepID < 400)
            {
                StartCoroutine(LanceEffects(wepID));
                Animate(5);
                yield return new WaitForSeconds(0.3f);
                attackCube3.SetActive(true);
                if (inmagemash > 0)
                {
                    MageMash();
                }
                // Lance 370 keeps its hit box on twice as long, 0.4 seconds.
                float hitTime = 0.2f;
                if (wepID == 370)
                {
                    hitTime = 0.4f;
                }
                yield return new WaitForSeconds(hitTime);
                attackCube3.SetActive(false);
            }
            //gun
            else if (wepID < 500)
            {
                if (wepID < 450)
                {
                    StartCoroutine(GunEffects(wepID));
                    GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shoot"), Menuu.soundLevel / 10);
                    Animate(4);
                    yield return new WaitForSeconds(0.3f);
                    // Guns below 450 start from stat 2 and add a share of another stat by ID. 413
                    // and 415 also place a turret but still fire their normal shot.
                    int dmg = gameScript.GetFinalStat(2);
                    switch (wepID)
                    {
                        case 412:
                            dmg += gameScript.GetFinalStat(3) / 2;
                            break;
                        case 413:
                            TurretS(gameScript.GetFinalStat(3) / 3);
                            break;
                        case 415:
                            TurretS(gameScript.GetFinalStat(4) / 2);
                            break;
                        case 417:
                            dmg += gameScript.GetFinalStat(3);
                            break;
                        case 418:
                            dmg += gameScript.GetFinalStat(4) / 2;
                            break;
                        case 420:
                            dmg += gameScript.GetFinalStat(4) / 2;
                            break;
                        case 421:
                            dmg += gameScript.GetFinalStat(3);
                            StartCoroutine(SiriusS());
                            break;
                        case 423:
                            dmg += gameScript.GetFinalStat(0) / 2;
                            break;
                        case 424:
                            dmg += GameScript.mana;
                            break;
                        case 425:
                            dmg += gameScript.GetFinalStat(2);
                            break;
                        case 426:
                            dmg += gameScript.GetFinalStat(3) / 2;
                            break;
                        case 427:
                            dmg += gameScript.GetFinalStat(5) / 2;
                            break;
                        case 429:
                            // 429 scales with missing HP: stat 4 / 2 plus 4 per missing point, so
                            // 40 missing HP adds 160.
                            dmg += gameScript.GetFinalStat(4) / 2 + (GameScript.maxhp - GameScript.hp) * 4;
                            break;
                    }
                    // An armed Hyper fires HyperBeam in addition to the normal shot and is then
                    // used up.
                    if (hyper == true)
                    {
                        hyper = false;
                        HyperBeam();
                    }
                    // 428 fires Cerberus's three half-damage shots in place of the single shot and
                    // skips the crit roll.
                    if (wepID == 428)
                    {
                        StartCoroutine(Cerberus());
                    }
                    else
                    {
                        //crit
                        int critChance = 0;
                        // Crit chance: 423 adds 10 and uniform 1 adds 5 to the roll, and 417 and
                        // 423 also get +0.5 on the multiplier. Example: a roll of 81 with MODS[11]
                        // 10 (+9), weapon 423 (+10) and uniform 1 (+5) totals 105, a crit at 1.5 +
                        // 0.05 * MODS[12] + 0.5.
                        if (wepID == 423)
                        {
                            critChance = 10;
                        }
                        if (Menuu.curUniform == 1)
                        {
                            critChance += 5;
                        }
                        if (Random.Range(0, 100) + (GameScript.MODS[11] * 0.9f) + critChance >= 95)
                        {
                            GetComponent<AudioSource>().PlayOneShot(critSound, Menuu.soundLevel / 10);
                            float dmg2 = dmg;
                            Instantiate(crit, transform.position, Quaternion.identity);
                            float critBonus = 0;
                            if (wepID == 417 || wepID == 423)
                            {
                                critBonus = 0.5f;
                            }
                            dmg2 *= (1.5f + (GameScript.MODS[12] * 0.05f) + critBonus);
                            dmg = (int)dmg2;
                        }
                        Vector3 targ;
                        if (Menuu.usingController)
                        {
                            targ = new Vector3(ControllerCursor.staticX, ControllerCursor.staticY, 0) - t.position;
                        }
                        else
                        {
                            targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position;
                        }
                        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
                        GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot" + GameScript.equippedIDs[0]), shot.transform.position, Quaternion.identity);
                        proj.SendMessage("Set", pack);
                        GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, wepID, targ, dmg);
                        if (triple)
                        {
                            StartCoroutine(TripleShot());
                        }
                    }
                    yield return new WaitForSeconds(0.3f);
                }
                else if (wepID < 500)
                {
                    // Guns from 450 to 499 skip GunEffects, and the single-shot weapons among them
                    // recoil after firing.
                    GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shoot"), Menuu.soundLevel / 10);
                    Animate(4);
                    yield return new WaitForSeconds(0.3f);
                    int dmg = gameScript.GetFinalStat(2);
                    switch (wepID)
                    {
                        case 462:
                            dmg += gameScript.GetFinalStat(0);
                            break;
                        case 463:
                            dmg += gameScript.GetFinalStat(0) / 2;
                            break;
                        case 464:
                            dmg /= 2;
                            dmg += gameScript.GetFinalStat(3) / 2;
                            break;
                        case 465:
                            dmg /= 2;
                            dmg += gameScript.GetFinalStat(4) / 2;
                            break;
                        case 466:
                            dmg += gameScript.GetFinalStat(4);
                            Instantiate(Resources.Load("burst"), shot.transform.position, Quaternion.identity);
                            break;
                        case 467:
                            dmg += gameScript.GetFinalStat(4) / 2;
                            break;
                        case 468:
                            dmg += gameScript.GetFinalStat(0);
                            dmg += gameScript.GetFinalStat(3);
                            break;
                        case 469:
                            dmg += gameScript.GetFinalStat(1) / 2;
                            break;
                        case 470:
                            dmg += gameScript.GetFinalStat(1);
                            break;
                        case 471:
                            dmg += gameScript.GetFinalStat(3) / 2;
                            dmg += gameScript.GetFinalStat(0) / 2;
                            break;
                        case 472:
                            dmg += gameScript.GetFinalStat(0);
                            dmg += gameScript.GetFinalStat(4);
                            break;
                        case 473:
                            break;
                        case 474:
                            dmg += gameScript.GetFinalStat(3) / 2;
                            break;
                        case 475:
                            dmg += gameScript.GetFinalStat(5) / 2;
                            break;
                        case 476:
                            dmg += gameScript.GetFinalStat(0) / 2;
                            break;
                        case 477:
                            dmg += gameScript.GetFinalStat(4) / 2;
                            break;
                        case 478:
                            dmg += gameScript.GetFinalStat(4) / 2;
                            break;
                        case 479:
                            // 479 ignores stats and uses a fixed 1200.
                            dmg = 1200;
                            break;
                    }
                    if (hyper == true)
                    {
                        hyper = false;
                        HyperBeam();
                    }
                    //crit
                    int critChance = 0;
                    if (wepID == 475)
                    {
                        critChance = 10;
                    }
                    if (Menuu.curUniform == 1)
                    {
                        critChance += 5;
                    }
                    if (Random.Range(0, 100) + (GameScript.MODS[11] * 0.9f) + critChance >= 95)
                    {
                        GetComponent<AudioSource>().PlayOneShot(critSound, Menuu.soundLevel / 10);
                        float dmg2 = dmg;
                        Instantiate(crit, transform.position, Quaternion.identity);
                        float critBonus = 0;
                        if (wepID == 475)
                        {
                            critBonus = 0.5f;
                        }
                        dmg2 *= (1.5f + (GameScript.MODS[12] * 0.05f) + critBonus);
                        dmg = (int)dmg2;
                    }

                    // 472 costs 7 energy per shot on top of its stat-based damage.
                    if (wepID == 472)
                    {
                        GameScript.energy -= 7;
                        gameScript.UpdateEnergy();
                    }
                    // Recoil for this group: 10 units away from the cursor plus 5 up.
                    if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > t.position.x)
                    {
                        r.velocity = new Vector3(-10, r.velocity.y + 5, 0);
                    }
                    else
                    {
                        r.velocity = new Vector3(10, r.velocity.y + 5, 0);
                    }
                    Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position;
                    // dmg / 2 is integer division before the conversion, so 45 gives 22. Only 497
                    // uses it, for three shots in the same frame.
                    float shotDmg = dmg / 2;
                    if (wepID == 497)
                    {
                        Package2 pack = new Package2(targ, (int)shotDmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
                        int i = 0;
                        while (i < 3)
                        {
                            GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot" + GameScript.equippedIDs[0]), shot.transform.position, Quaternion.identity);
                            proj.SendMessage("Set", pack);
                            GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, wepID, targ, (int)shotDmg);
                            if (triple)
                            {
                                StartCoroutine(TripleShot());
                            }
                            i++;
                        }
                    }
                    else if (wepID == 464)
                    {
                        // 464, like 469 below, starts TripleShot on every attack whether or not
                        // triple is armed.
                        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
                        GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot" + GameScript.equippedIDs[0]), shot.transform.position, Quaternion.identity);
                        proj.SendMessage("Set", pack);
                        GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, wepID, targ, dmg);
                        StartCoroutine(TripleShot());
                    }
                    else if (wepID == 465)
                    {
                        // 465 fires three parallel shots at the muzzle and 2 units above and below
                        // it; each can start TripleShot, but the first one clears triple.
                        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
                        GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot" + GameScript.equippedIDs[0]), shot.transform.position, Quaternion.identity);
                        proj.SendMessage("Set", pack);
                        GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, wepID, targ, dmg);
                        if (triple)
                        {
                            StartCoroutine(TripleShot());
                        }
                        Package2 pack1 = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
                        proj = (GameObject)Instantiate(Resources.Load("proj/shot" + GameScript.equippedIDs[0]), new Vector3(shot.transform.position.x, shot.transform.position.y + 2, 0), Quaternion.identity);
                        proj.SendMessage("Set", pack1);
                        GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, wepID, targ, dmg);
                        if (triple)
                        {
                            StartCoroutine(TripleShot());
                        }
                        Package2 pack2 = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
                        proj = (GameObject)Instantiate(Resources.Load("proj/shot" + GameScript.equippedIDs[0]), new Vector3(shot.transform.position.x, shot.transform.position.y - 2, 0), Quaternion.identity);
                        proj.SendMessage("Set", pack2);
                        GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, wepID, targ, dmg);
                        if (triple)
                        {
                            StartCoroutine(TripleShot());
                        }
                    }
                    else if (wepID == 469)
                    {
                        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
                        GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot" + GameScript.equippedIDs[0]), shot.transform.position, Quaternion.identity);
                        proj.SendMessage("Set", pack);
                        GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, wepID, targ, dmg);
                        StartCoroutine(TripleShot());
                    }
                    else if (wepID == 473)
                    {
                        // 473: a one-in-three chance (0 out of 0 to 2) places a turret with stat
                        // 3; otherwise it fires Plasma.
                        if (Random.Range(0, 3) == 0)
                        {
                            Turret(gameScript.GetFinalStat(3));
                        }
                        else
                        {
                            Plasma();
                        }
                    }
                    else if (wepID == 477)
                    {
                        // 477 fires two shots aimed as if from 5 units above and 5 units below the
                        // player, so they spread around the cursor.
                        targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - new Vector3(t.position.x, t.position.y + 5, 0);
                        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
                        GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot" + GameScript.equippedIDs[0]), shot.transform.position, Quaternion.identity);
                        proj.SendMessage("Set", pack);
                        GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, wepID, targ, dmg);
                        if (triple)
                        {
                            StartCoroutine(TripleShot());
                        }
                        targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - new Vector3(t.position.x, t.position.y - 5, 0);
                        Package2 pack1 = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
                        GameObject proj1 = (GameObject)Instantiate(Resources.Load("proj/shot" + GameScript.equippedIDs[0]), shot.transform.position, Quaternion.identity);
                        proj1.SendMessage("Set", pack1);
                        GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, wepID, targ, dmg);
                        if (triple)
                        {
                            StartCoroutine(TripleShot());
                        }
                    }
                    else if (wepID == 478)
                    {
                        targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position;
                        // 478 hands the shot to Staff on the server, like the default staff
                        // branch.
                        Package4 pp = new Package4(wepID, dmg, Network.player, GameScript.MODS[10]);
                        if (Network.isServer)
                        {
                            Staff(wepID, dmg, Network.player);
                        }
                        else
                        {
                            GetComponent<NetworkView>().RPC("Staff", RPCMode.Server, wepID, dmg, Network.player);
                        }
                    }
                    else
                    {
                        Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
                        GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot" + GameScript.equippedIDs[0]), shot.transform.position, Quaternion.identity);
                        proj.SendMessage("Set", pack);
                        GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, wepID, targ, dmg);
                        if (triple)
                        {
                            StartCoroutine(TripleShot());
                        }
                    }
                    yield return new WaitForSeconds(0.3f);
                }
            }
            //spear
            else if (wepID < 550)
            {
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shoot"), Menuu.soundLevel / 10);
                Animate(3);
                yield return new WaitForSeconds(0.3f);
                // Spears start from stat 4 and add a share of another stat by ID.
                int dmg = gameScript.GetFinalStat(4);
                switch (wepID)
                {
                    case 512:
                        dmg += gameScript.GetFinalStat(5);
                        break;
                    case 513:
                        dmg += gameScript.GetFinalStat(0) / 2;
                        break;
                    case 514:
                        dmg += gameScript.GetFinalStat(5) / 2;
                        break;
                    case 515:
                        break;
                    case 516:
                        dmg += gameScript.GetFinalStat(4);
                        break;
                    case 517:
                        dmg += gameScript.GetFinalStat(2) / 2;
                        break;
                    case 518:
                        dmg += gameScript.GetFinalStat(5) / 2;
                        break;
                    case 519:
                        dmg += gameScript.GetFinalStat(3) / 2;
                        break;
                    case 520:
                        dmg += gameScript.GetFinalStat(5);
                        break;
                    case 521:
                        dmg += gameScript.GetFinalStat(2);
                        break;
                    case 522:
                        dmg += gameScript.GetFinalStat(3);
                        dmg += gameScript.GetFinalStat(2);
                        break;
                    case 523:
                        dmg += gameScript.GetFinalStat(1);
                        break;
                    case 524:
                        dmg += gameScript.GetFinalStat(5) / 2;
                        break;
                    case 525:
                        dmg += gameScript.GetFinalStat(1) / 2;
                        break;
                    case 526:
                        dmg += gameScript.GetFinalStat(0);
                        dmg += gameScript.GetFinalStat(3);
                        break;
                    case 527:
                        dmg += gameScript.GetFinalStat(2);
                        break;
                    case 528:
                        dmg += gameScript.GetFinalStat(2) / 2;
                        break;
                    case 529:
                        dmg += gameScript.GetFinalStat(4) * 2;
                        break;
                }
                int critChance = 0;
                // 518 adds 25 to the crit roll. 526 and 522 cost 5 and 3 mana per attack.
                if (wepID == 518)
                {
                    critChance = 25;
                }
                else if (wepID == 526)
                {
                    GameScript.mana -= 5;
                    gameScript.UpdateMana();
                }
                else if (wepID == 522)
                {
                    GameScript.mana -= 3;
                    gameScript.UpdateMana();
                }
                if (Menuu.curUniform == 1)
                {
                    critChance += 5;
                }
                if (Random.Range(0, 100) + (GameScript.MODS[11] * 0.9f) + critChance >= 95)
                {
                    GetComponent<AudioSource>().PlayOneShot(critSound, Menuu.soundLevel / 10);
                    float dmg2 = dmg;
                    Instantiate(crit, transform.position, Quaternion.identity);
                    dmg2 *= (1.5f + (GameScript.MODS[12] * 0.05f));
                    dmg = (int)dmg2;
                    // 520 heals 2 HP on a crit.
                    if (wepID == 520)
                    {
                        GameScript.hp += 2;
                        gameScript.UpdateHP();
                    }
                }
                if (wepID == 547)
                {
                    Vector3 burst = new Vector3(Random.Range(-1, 2) * 5, Random.Range(-1, 2) * 5, 0);
                    Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition);


                    Package3 pack = new Package3(targ, burst, dmg, GameScript.MODS[10]);
                    GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot" + wepID), shot.transform.position, Quaternion.identity);
                    Package2 pack2 = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
                    proj.SendMessage("Set", pack2);
                    GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, wepID, targ, dmg);
                }
                else if (wepID == 546)
                {
                    Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position;
                    // 546 fires two shots from 5 and 10 units above the muzzle, each with a random
                    // -2 to 2 offset on both aim axes.
                    targ = new Vector3(targ.x + Random.Range(-2, 3), targ.y + Random.Range(-2, 3), 0);
                    Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
                    GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot" + GameScript.equippedIDs[0]), new Vector3(shot.transform.position.x, shot.transform.position.y + 5, 0), Quaternion.identity);
                    proj.SendMessage("Set", pack);
                    GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, wepID, targ, dmg);
                    if (triple)
                    {
                        StartCoroutine(TripleShot());
                    }
                    Vector3 targ1 = Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position;
                    targ1 = new Vector3(targ1.x + Random.Range(-2, 3), targ1.y + Random.Range(-2, 3), 0);
                    Package2 pack1 = new Package2(targ1, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
                    GameObject proj1 = (GameObject)Instantiate(Resources.Load("proj/shot" + GameScript.equippedIDs[0]), new Vector3(shot.transform.position.x, shot.transform.position.y + 10, 0), Quaternion.identity);
                    proj1.SendMessage("Set", pack1);
                    GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, wepID, targ1, dmg);
                    if (triple)
                    {
                        StartCoroutine(TripleShot());
                    }

                }
                else if (wepID == 513)
                {
                    Vector3 burst = new Vector3(Random.Range(-1, 2) * 5, Random.Range(-1, 2) * 5, 0);
                    Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition);


                    Package3 pack = new Package3(targ, burst, dmg, GameScript.MODS[10]);
                    GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot" + wepID), shot.transform.position, Quaternion.identity);
                    proj.SendMessage("Set2", pack);
                    GetComponent<NetworkView>().RPC("ShootProjectile2", RPCMode.Others, wepID, targ, dmg, burst);
                    Vector3 burst1 = new Vector3(Random.Range(-1, 2) * 5, Random.Range(-1, 2) * 5, 0);
                    Vector3 targ1 = Camera.main.ScreenToWorldPoint(Input.mousePosition);


                    Package3 pack1 = new Package3(targ1, burst1, dmg, GameScript.MODS[10]);
                    GameObject proj1 = (GameObject)Instantiate(Resources.Load("proj/shot" + wepID), shot.transform.position, Quaternion.identity);
                    proj1.SendMessage("Set2", pack1);
                    GetComponent<NetworkView>().RPC("ShootProjectile2", RPCMode.Others, wepID, targ1, dmg, burst1);
                }
                else if (wepID == 517)
                {
                    Vector3 burst = new Vector3(Random.Range(-1, 2) * 5, Random.Range(-1, 2) * 5, 0);
                    Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition);


                    // 517 creates its projectile at the cursor itself, pointing up;
                    // ShootProjectile2 repeats that placement for ID 517.
                    Package3 pack = new Package3(Vector3.up, burst, dmg, GameScript.MODS[10]);
                    GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot" + wepID), new Vector3(targ.x, targ.y, 0), Quaternion.identity);
                    proj.SendMessage("Set2", pack);
                    GetComponent<NetworkView>().RPC("ShootProjectile2", RPCMode.Others, wepID, targ, dmg, burst);
                }
                else if (wepID == 519)
                {
                    TurretF(dmg);
                }
                else if (wepID == 528)
                {
                    Vector3 burst = new Vector3(Random.Range(-1, 2) * 5, Random.Range(-1, 2) * 5, 0);
                    Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition);


                    Package3 pack = new Package3(targ, burst, dmg, GameScript.MODS[10]);
                    GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot" + wepID), shot.transform.position, Quaternion.identity);
                    proj.SendMessage("Set2", pack);
                    GetComponent<NetworkView>().RPC("ShootProjectile2", RPCMode.Others, wepID, targ, dmg, burst);
                    Vector3 burst1 = new Vector3(Random.Range(-1, 2) * 5, Random.Range(-1, 2) * 5, 0);
                    Vector3 targ1 = Camera.main.ScreenToWorldPoint(Input.mousePosition);


                    Package3 pack1 = new Package3(targ1, burst1, dmg, GameScript.MODS[10]);
                    GameObject proj1 = (GameObject)Instantiate(Resources.Load("proj/shot" + wepID), shot.transform.position, Quaternion.identity);
                    proj1.SendMessage("Set2", pack1);
                    GetComponent<NetworkView>().RPC("ShootProjectile2", RPCMode.Others, wepID, targ1, dmg, burst1);
                    Vector3 burst2 = new Vector3(Random.Range(-1, 2) * 5, Random.Range(-1, 2) * 5, 0);
                    Vector3 targ2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);


                    Package3 pack2 = new Package3(targ2, burst2, dmg, GameScript.MODS[10]);
                    GameObject proj2 = (GameObject)Instantiate(Resources.Load("proj/shot" + wepID), shot.transform.position, Quaternion.identity);
                    proj2.SendMessage("Set2", pack2);
                    GetComponent<NetworkView>().RPC("ShootProjectile2", RPCMode.Others, wepID, targ2, dmg, burst2);
                }
                else if (wepID == 525)
                {
                    StartCoroutine(AirSplit());
                }
                else
                {
                    Vector3 burst = new Vector3(Random.Range(-1, 2) * 5, Random.Range(-1, 2) * 5, 0);
                    Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition);


                    Package3 pack = new Package3(targ, burst, dmg, GameScript.MODS[10]);
                    GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot" + wepID), shot.transform.position, Quaternion.identity);
                    proj.SendMessage("Set2", pack);
                    GetComponent<NetworkView>().RPC("ShootProjectile2", RPCMode.Others, wepID, targ, dmg, burst);
                }
                yield return new WaitForSeconds(0.3f);
            }
            //staves
            else if (wepID < 600)
            {
                Animate(3);
                yield return new WaitForSeconds(0.3f);
                // Staves start from a quarter of stat 5.
                int dmg = gameScript.GetFinalStat(5) / 4;
                switch (wepID)
                {
                    case 562:
                        dmg += gameScript.GetFinalStat(0) / 2;
                        break;
                    case 563:
                        dmg += gameScript.GetFinalStat(4) / 2;
                        break;
                    case 564:
                        break;
                    case 565:
                        dmg += gameScript.GetFinalStat(3) / 2;
                        dmg += gameScript.GetFinalStat(4) / 2;
                        break;
                    case 566:
                        dmg += gameScript.GetFinalStat(4) / 2;
                        break;
                    case 567:
                        dmg += gameScript.GetFinalStat(1) / 2;
                        break;
                    case 568:
                        dmg += gameScript.GetFinalStat(0) / 2;
                        break;
                    case 569:
                        dmg += gameScript.GetFinalStat(0) / 2;
                        break;
                    case 570:
                        // 570 gains its bonus only when HP is exactly 100.
                        if (GameScript.hp == 100)
                        {
                            dmg += gameScript.GetFinalStat(0) / 2;
                            dmg += gameScript.GetFinalStat(4) / 2;
                        }
                        break;
                    case 571:
                        dmg += gameScript.GetFinalStat(3) / 2;
                        break;
                    case 572:
                        dmg += gameScript.GetFinalStat(3) / 2;
                        break;
                    case 573:
                        dmg += gameScript.GetFinalStat(0);
                        break;
                    case 574:
                        dmg += gameScript.GetFinalStat(4) / 2;
                        break;
                    case 575:
                        dmg += gameScript.GetFinalStat(1) / 2;
                        break;
                    case 576:
                        dmg += gameScript.GetFinalStat(4) / 4;
                        break;
                    case 577:
                        dmg += gameScript.GetFinalStat(0) / 2;
                        dmg += gameScript.GetFinalStat(4) / 2;
                        break;
                    case 578:
                        dmg += gameScript.GetFinalStat(4) / 2;
                        break;
                    case 579:
                        dmg += gameScript.GetFinalStat(4) / 2;
                        dmg += gameScript.GetFinalStat(0) / 2;
                        break;

                }
                if (wepID == 563 || wepID == 574)
                {
                    GameScript.mana -= 2;
                    gameScript.UpdateMana();
                }
                else if (wepID == 565 || wepID == 573 || wepID == 579)
                {
                    GameScript.mana -= 5;
                    gameScript.UpdateMana();
                }
                else if (wepID == 577)
                {
                    GameScript.mana -= 8;
                    gameScript.UpdateMana();
                }
                else if (wepID == 569)
                {
                    GameScript.hp += 1;
                    // 569 heals 1 HP and lowers each status value above zero by 10.
                    if (GameScript.burn > 0)
                    {
                        GameScript.burn -= 10;
                    }
                    if (GameScript.frost > 0)
                    {
                        GameScript.frost -= 10;
                    }
                    if (GameScript.poison > 0)
                    {
                        GameScript.poison -= 10;
                    }
                    gameScript.UpdateHP();
                }
                else if (wepID == 578)
                {
                    // 578 adds 7 per missing HP point: with max HP 100 and HP 60 it adds 280.
                    dmg += (GameScript.maxhp - GameScript.hp) * 7;
                }
                //crit
                int critChance = 0;
                if (Menuu.curUniform == 1)
                {
                    critChance += 5;
                }
                if (Random.Range(0, 100) + (GameScript.MODS[11] * 0.9f) + critChance >= 95)
                {
                    GetComponent<AudioSource>().PlayOneShot(critSound, Menuu.soundLevel / 10);
                    float dmg2 = dmg;
                    Instantiate(crit, transform.position, Quaternion.identity);
                    dmg2 *= (1.5f + (GameScript.MODS[12] * 0.05f));
                    dmg = (int)dmg2;
                }
                else if (wepID == 576)
                {
                    GetComponent<AudioSource>().PlayOneShot(critSound, Menuu.soundLevel / 10);
                    float dmg2 = dmg;
                    Instantiate(crit, transform.position, Quaternion.identity);
                    dmg2 *= (1.5f + (GameScript.MODS[12] * 0.05f));
                    dmg = (int)dmg2;
                }
                if (wepID == 597)
                {
                    Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position;
                    Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
                    GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot" + GameScript.equippedIDs[0]), new Vector3(shot.transform.position.x, shot.transform.position.y + 5, 0), Quaternion.identity);
                    proj.SendMessage("Set", pack);
                    GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, wepID, targ, dmg);
                    if (triple)
                    {
                        StartCoroutine(TripleShot());
                    }
                }
                else if (wepID == 567)
                {
                    Vector3 burst = new Vector3(Random.Range(-1, 2) * 5, Random.Range(-1, 2) * 5, 0);
                    Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition);


                    Package3 pack = new Package3(targ, burst, dmg, GameScript.MODS[10]);
                    GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot" + wepID), shot.transform.position, Quaternion.identity);
                    proj.SendMessage("Set2", pack);
                    GetComponent<NetworkView>().RPC("ShootProjectile2", RPCMode.Others, wepID, targ, dmg, burst);
                }
                else if (wepID == 574)
                {
                    Shock();
                }
                else if (wepID == 575)
                {
                    StartCoroutine(CasterSword());
                }
                else
                {
                    // Remaining staves hand the shot to Staff on the server: directly on the
                    // server, through an RPC from a client.
                    Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position;
                    Package4 pp = new Package4(wepID, dmg, Network.player, GameScript.MODS[10]);
                    if (Network.isServer)
                    {
                        Staff(wepID, dmg, Network.player);
                    }
                    else
                    {
                        GetComponent<NetworkView>().RPC("Staff", RPCMode.Server, wepID, dmg, Network.player);
                    }
                }
                yield return new WaitForSeconds(0.3f);
            }
            // Cooldown end: a new attack is accepted 0.1 seconds after attacking clears.
            attacking = false;
            yield return new WaitForSeconds(0.1f);
            canAttack = true;
        }
    }
    /// <summary>
    /// Two server-side staff projectiles with ID 575, 0.5 seconds apart, each at stat 5 / 4 plus
    /// stat 1 / 2.
    /// </summary>
    IEnumerator CasterSword()
    {
        int dmg = gameScript.GetFinalStat(5) / 4 + gameScript.GetFinalStat(1) / 2;
        Vector3 targ1 = Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position;
        Package4 pp = new Package4(575, dmg, Network.player, GameScript.MODS[10]);
        if (Network.isServer)
        {
            Staff(575, dmg, Network.player);
        }
        else
        {
            GetComponent<NetworkView>().RPC("Staff", RPCMode.Server, 575, dmg, Network.player);
        }
        yield return new WaitForSeconds(0.5f);
        Vector3 targ2 = Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position;
        Package4 pp2 = new Package4(575, dmg, Network.player, GameScript.MODS[10]);
        if (Network.isServer)
        {
            Staff(575, dmg, Network.player);
        }
        else
        {
            GetComponent<NetworkView>().RPC("Staff", RPCMode.Server, 575, dmg, Network.player);
        }
    }
    /// <summary>
    /// Three shots 0.2 seconds apart, each with its own burst and a fresh cursor position. Damage
    /// is stat 4 plus half of stat 1.
    /// </summary>
    IEnumerator AirSplit()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/air"), Menuu.soundLevel / 10);
        int dmg = gameScript.GetFinalStat(4) + gameScript.GetFinalStat(1) / 2;
        Vector3 burst = new Vector3(Random.Range(-1, 2) * 5, Random.Range(-1, 2) * 5, 0);
        Vector3 targ = Camera.main.ScreenToWorldPoint(Input.mousePosition);


        Package3 pack = new Package3(targ, burst, dmg, GameScript.MODS[10]);
        GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot" + 525), shot.transform.position, Quaternion.identity);
        proj.SendMessage("Set2", pack);
        GetComponent<NetworkView>().RPC("ShootProjectile2", RPCMode.Others, 525, targ, dmg, burst);
        yield return new WaitForSeconds(0.2f);
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/air"), Menuu.soundLevel / 10);

        Vector3 burst1 = new Vector3(Random.Range(-1, 2) * 5, Random.Range(-1, 2) * 5, 0);
        Vector3 targ1 = Camera.main.ScreenToWorldPoint(Input.mousePosition);


        Package3 pack1 = new Package3(targ1, burst1, dmg, GameScript.MODS[10]);
        GameObject proj1 = (GameObject)Instantiate(Resources.Load("proj/shot" + 525), shot.transform.position, Quaternion.identity);
        proj1.SendMessage("Set2", pack1);
        GetComponent<NetworkView>().RPC("ShootProjectile2", RPCMode.Others, 525, targ1, dmg, burst1);
        yield return new WaitForSeconds(0.2f);
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/air"), Menuu.soundLevel / 10);

        Vector3 burst2 = new Vector3(Random.Range(-1, 2) * 5, Random.Range(-1, 2) * 5, 0);
        Vector3 targ2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);


        Package3 pack2 = new Package3(targ2, burst2, dmg, GameScript.MODS[10]);
        GameObject proj2 = (GameObject)Instantiate(Resources.Load("proj/shot" + 525), shot.transform.position, Quaternion.identity);
        proj2.SendMessage("Set2", pack2);
        GetComponent<NetworkView>().RPC("ShootProjectile2", RPCMode.Others, 525, targ2, dmg, burst2);
    }
    /// <summary>
    /// On every second gun-421 attack, one extra shot fires 0.2 seconds later at stat 2 plus stat
    /// 3; it can also start TripleShot.
    /// </summary>
    IEnumerator SiriusS()
    {
        yield return new WaitForSeconds(0.2f);
        int wepID = 421;
        siriusshot++;
        if (siriusshot == 2)
        {
            siriusshot = 0;
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shoot"), Menuu.soundLevel / 10);
            int dmg = gameScript.GetFinalStat(2);
            dmg += gameScript.GetFinalStat(3);
            //crit
            if (Random.Range(0, 100) + (GameScript.MODS[11] * 0.9f) >= 95)
            {
                GetComponent<AudioSource>().PlayOneShot(critSound, Menuu.soundLevel / 10);
                float dmg2 = dmg;
                Instantiate(crit, transform.position, Quaternion.identity);
                float critBonus = 0;
                if (wepID == 417)
                {
                    critBonus = 0.5f;
                }
                dmg2 *= (1.5f + (GameScript.MODS[12] * 0.05f) + critBonus);
                dmg = (int)dmg2;
            }
            Vector3 targ;
            if (Menuu.usingController)
            {
                targ = new Vector3(ControllerCursor.staticX, ControllerCursor.staticY, 0) - t.position;
            }
            else
            {
                targ = Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position;
            }
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/i/i421"), Menuu.soundLevel / 10);
            Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
            GameObject proj = (GameObject)Instantiate(Resources.Load("proj/shot" + GameScript.equippedIDs[0]), shot.transform.position, Quaternion.identity);
            proj.SendMessage("Set", pack);
            GetComponent<NetworkView>().RPC("ShootProjectile", RPCMode.Others, wepID, targ, dmg);
            if (triple)
            {
                StartCoroutine(TripleShot());
            }
        }
    }
    /// <summary>
    /// Runs on the server. It creates a networked projectile at this player's muzzle, using the
    /// lightning prefab for ID 301, and configures it through an AllBuffered RPC so copies on every
    /// machine, including later joiners, receive the damage, ID and direction.
    /// </summary>
    [RPC]
    void NetworkedProjectile(int id, int dmg, NetworkPlayer owner, Vector3 dir)
    {
        GameObject proj;
        Package2 pack = new Package2(dir, dmg, id, GameScript.MODS[10]);
        if (id == 301)
        {
            proj = (GameObject)Network.Instantiate(Resources.Load("proj/lightning"), shot.transform.position, Quaternion.identity, 0);
        }
        else
        {
            proj = (GameObject)Network.Instantiate(Resources.Load("proj/shot" + id), shot.transform.position, Quaternion.identity, 0);
        }
        proj.GetComponent<NetworkView>().RPC("SetNetworked", RPCMode.AllBuffered, dmg, id, dir);
    }
    /// <summary>
    /// Server-side counterpart for staff-type shots. The sentinel 3999 maps to the inferno prefab
    /// and other IDs to proj/shot plus the ID; SetStaff is buffered to every copy together with the
    /// owner.
    /// </summary>
    [RPC]
    void Staff(int id, int dmg, NetworkPlayer owner)
    {
        GameObject proj;
        Package4 pack = new Package4(id, dmg, owner, GameScript.MODS[10]);
        if (id == 3999)
        {
            proj = (GameObject)Network.Instantiate(Resources.Load("spec/inferno"), shot.transform.position, Quaternion.identity, 0);
        }
        else
        {
            proj = (GameObject)Network.Instantiate(Resources.Load("proj/shot" + id), shot.transform.position, Quaternion.identity, 0);
        }
        proj.GetComponent<NetworkView>().RPC("SetStaff", RPCMode.AllBuffered, dmg, owner, GameScript.MODS[10]);
    }
    /// <summary>
    /// Replay of burst shots on other copies. A few IDs map to special prefabs, 517 spawns at the
    /// target, and the rest spawn at this copy's muzzle.
    /// </summary>
    [RPC]
    void ShootProjectile2(int id, Vector3 targ, int dmg, Vector3 burst)
    {
        Package3 pack = new Package3(targ, burst, dmg, GameScript.MODS[10]);
        GameObject proj;
        if (id == 351)
        {
            proj = (GameObject)Instantiate(Resources.Load("proj/runelance"), shot.transform.position, Quaternion.identity);
        }
        else if (id == 326)
        {
            proj = (GameObject)Instantiate(Resources.Load("spec/lost"), shot.transform.position, Quaternion.identity);
        }
        else if (id == 375)
        {
            proj = (GameObject)Instantiate(Resources.Load("spec/devilsbane"), shot.transform.position, Quaternion.identity);
        }
        else if (id == 313)
        {
            proj = (GameObject)Instantiate(Resources.Load("spec/fractured"), shot.transform.position, Quaternion.identity);
        }
        else if (id == 517)
        {
            proj = (GameObject)Instantiate(Resources.Load("proj/shot" + id), new Vector3(targ.x, targ.y, 0), Quaternion.identity);
        }
        else
        {
            proj = (GameObject)Instantiate(Resources.Load("proj/shot" + id), shot.transform.position, Quaternion.identity);
        }
        proj.SendMessage("Set2", pack);
    }

    /// <summary>
    /// Replay of direct shots. ID 900, sent by Savage2 to every copy, adds an explosion, and 466
    /// adds the muzzle burst. Several IDs map to named prefabs, and 1002 also plays the blaze
    /// sound. The final Set uses the ID that was sent rather than the receiver's weapon; for 315,
    /// 597, 371 and 428 it is a second Set after the first.
    /// </summary>
    [RPC]
    void ShootProjectile(int id, Vector3 targ, int dmg)
    {
        if (id == 900)
        {
            print("野蛮人");
            Instantiate(Resources.Load("爆炸"), transform.position, Quaternion.identity);
        }
        if (id == 466)
        {
            Instantiate(Resources.Load("burst"), shot.transform.position, Quaternion.identity);
        }
        GameObject proj;
        if (id == 301)
        {
            proj = (GameObject)Instantiate(Resources.Load("proj/lightning"), shot.transform.position, Quaternion.identity);
        }
        else if (id == 1002)
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/blaze"), Menuu.soundLevel / 10);

            proj = (GameObject)Instantiate(Resources.Load("proj/blaze"), shot.transform.position, Quaternion.identity);
        }
        else if (id == 315)
        {
            Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
            proj = (GameObject)Instantiate(Resources.Load("spec/trigoddess"), shot.transform.position, Quaternion.identity);
            proj.SendMessage("Set", pack);
        }
        else if (id == 597)
        {
            Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
            proj = (GameObject)Instantiate(Resources.Load("proj/shot597"), new Vector3(shot.transform.position.x, shot.transform.position.y + 5, 0), Quaternion.identity);
            proj.SendMessage("Set", pack);
        }
        else if (id == 371)
        {
            Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
            proj = (GameObject)Instantiate(Resources.Load("spec/firestorm"), new Vector3(shot.transform.position.x, shot.transform.position.y + 5, 0), Quaternion.identity);
            proj.SendMessage("Set", pack);
        }
        else if (id == 428)
        {
            Package2 pack = new Package2(targ, dmg, GameScript.equippedIDs[0], GameScript.MODS[10]);
            proj = (GameObject)Instantiate(Resources.Load("spec/cerberus"), shot.transform.position, Quaternion.identity);
            proj.SendMessage("Set", pack);
        }
        else
        {
            proj = (GameObject)Instantiate(Resources.Load("proj/shot" + id), shot.transform.position, Quaternion.identity);
        }
        Package2 pack2 = new Package2(targ, dmg, id, GameScript.MODS[10]);
        proj.SendMessage("Set", pack2);
    }
    /// <summary>
    /// Plays the plasma sound and, for ID 1001, rebuilds a plasma projectile from the target that
    /// was sent.
    /// </summary>
    [RPC]
    void ShootSpecial(int id, Vector3 targ, int dmg)
    {
        string projName = string.Empty;
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/plasma1"), Menuu.soundLevel / 10);
        if (id == 1001)
        {
            projName = "plasma";
        }
        GameObject proj = (GameObject)Instantiate(Resources.Load("proj/" + projName), shot.transform.position, Quaternion.identity);
        PackPlasma pack = new PackPlasma(dmg, targ);
        proj.SendMessage("Plasma2", pack);
    }
    IEnumerator CastSpell(int id)
    {
        yield return null;
    }
    /// <summary>
    /// Uniform 3 has a 20% chance per jump (0 or 1 out of 0 to 9) to refund one mana and one
    /// energy. The jump replaces vertical speed with jumpValue plus 0.7 per MODS[18] point plus
    /// bonuses: 29 + 7 + 10 = 46 with MODS[18] at 10 and weapon 320.
    /// </summary>
    IEnumerator Jump()
    {
        if (!beamed && !beaming)
        {
            if (Menuu.curUniform == 3)
            {
                if (Random.Range(0, 10) < 2)
                {
                    GameScript.mana += 1;
                    GameScript.energy += 1;
                    gameScript.UpdateEnergy();
                    gameScript.UpdateMana();
                }
            }
            int jumpBonus = 0;
            if (GameScript.equippedIDs[0] == 320 || GameScript.equippedIDs[0] == 521 || GameScript.equippedIDs[0] == 529 || GameScript.equippedIDs[0] == 572)
            {
                jumpBonus = 10;
            }
            else if (GameScript.equippedIDs[0] == 370)
            {
                jumpBonus = -2;
            }

            if (Menuu.curAugment == 8)
            {
                jumpBonus += 10;
            }
            r.velocity = new Vector3(r.velocity.x, jumpValue + (GameScript.MODS[18]*0.7f) + jumpBonus, 0);
            // Out of combat, only an airborne jump flips and plays the second sound and effect. In
            // combat, weapon 370 flips with flip2 on every jump, and airborne jumps still get the
            // second sound and effect.
            if (!GameScript.combatMode)
            {
                if (grounded)
                {
                    GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/jump"), Menuu.soundLevel / 10);
                }
                else
                {
                    GetComponent<NetworkView>().RPC("AnimE", RPCMode.All, 0);
                    GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/jump2"), Menuu.soundLevel / 10);
                    Instantiate(Resources.Load("ex5"), t.position, Quaternion.identity);
                }
            }
            else
            {
                if (GameScript.equippedIDs[0] == 370)
                {
                    GetComponent<NetworkView>().RPC("AnimE2", RPCMode.All, 0);
                }
                if (grounded)
                {
                    GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/jump"), Menuu.soundLevel / 10);
                }
                else
                {
                    GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/jump2"), Menuu.soundLevel / 10);
                    Instantiate(Resources.Load("ex5"), t.position, Quaternion.identity);
                }
            }
        }
        // jumping is released after 0.2 seconds, even when a beam blocked the jump itself.
        yield return new WaitForSeconds(0.2f);
        jumping = false;
    }
    /// <summary>
    /// Toggles droid a: on the first call it activates toward the cursor's world position, and on
    /// the next call it deactivates. a must be 0, 1 or 2.
    /// </summary>
    void ActivateDroid(int a)
    {
        if (activated[a] == false)
        {
            activated[a] = true;
            droid[a].SendMessage("Activate", Camera.main.ScreenToWorldPoint(Input.mousePosition));
        }
        else
        {
            activated[a] = false;
            droid[a].SendMessage("Deactivate");
        }
    }
    /// <summary>
    /// IgnoreLayerCollision changes the global collision matrix, so for 0.35 seconds nothing on
    /// layer 8 collides with anything on layer 11, not only this player. Afterwards phasing and
    /// trickFlipping are cleared, which lets the overhead check in Update run again.
    /// </summary>
    IEnumerator Phase()
    {
        if (!GameScript.combatMode)
        {
            GetComponent<NetworkView>().RPC("AnimE", RPCMode.All, 0);
        }
        Physics.IgnoreLayerCollision(8, 11, true);
        yield return new WaitForSeconds(0.35f);
        Physics.IgnoreLayerCollision(8, 11, false);
        trickFlipping = false;
        phasing = false;
    }
    /// <summary>
    /// Plays flip on the body e and j on b; every receiving copy shows the same animation.
    /// </summary>
    [RPC]
    void AnimE(int anim)
    {
        e.GetComponent<Animation>().Play("flip");
        b.GetComponent<Animation>().Play("j");
    }
    [RPC]
    void AnimE2(int anim)
    {
        e.GetComponent<Animation>().Play("flip2");
        b.GetComponent<Animation>().Play("j");
    }
    /// <summary>
    /// Pushes the player up at 20 and takes one off jumps if any are counted. The flags clear 0.5
    /// seconds later.
    /// </summary>
    IEnumerator TrickFlip()
    {
        if (jumps > 0)
        {
            jumps -= 1;
        }
        if (!GameScript.combatMode)
        {
            GetComponent<NetworkView>().RPC("AnimE", RPCMode.All, 0);
        }
        r.velocity = new Vector3(r.velocity.x, 20, 0);
        yield return new WaitForSeconds(0.5f);
        trickFlipping = false;
        phasing = false;
    }
    /// <summary>
    /// Dash speed is -20, minus 0.6 per MODS[17] point, minus the bonuses, plus frost, and is held
    /// at -5 or faster. Example: MODS[17] 10 and one 10 bonus give -36; frost 40 would give 4,
    /// which becomes -5. A grounded dash adds 20 upward and an airborne one adds 5 to the current
    /// vertical speed.
    /// </summary>
    IEnumerator DashLeft()
    {
        dashing = true;
        dashingLeft = true;
        if (!beamed && !beaming)
        {
            if (Menuu.curUniform == 3)
            {
                if (Random.Range(0, 10) < 2)
                {
                    GameScript.mana += 1;
                    GameScript.energy += 1;
                    gameScript.UpdateEnergy();
                    gameScript.UpdateMana();
                }
            }
            int bonus = 0;
            if (GameScript.equippedIDs[0] == 377 || GameScript.equippedIDs[0] == 521 || GameScript.equippedIDs[0] == 529)
            {
                bonus = 10;
            }
            if (Menuu.curAugment == 8)
            {
                bonus += 10;
            }
            if (trickstering)
            {
                bonus += 10;
            }
            float dashSpeed;
            if (grounded)
            {
                dashSpeed = -20 - (GameScript.MODS[17] * 0.6f) - bonus + GameScript.frost;
                if (dashSpeed > -5)
                {
                    dashSpeed = -5;
                }
                r.velocity = new Vector3(dashSpeed, 20, 0);
            }
            else
            {
                if (!GameScript.combatMode)
                {
                    GetComponent<NetworkView>().RPC("AnimE", RPCMode.All, 0);
                }
                else if (GameScript.equippedIDs[0] == 370)
                {
                    GetComponent<NetworkView>().RPC("AnimE2", RPCMode.All, 0);
                }
                dashSpeed = -20 - (GameScript.MODS[17] * 0.6f) - bonus + GameScript.frost;
                if (dashSpeed > -5)
                {
                    dashSpeed = -5;
                }
                r.velocity = new Vector3(dashSpeed, r.velocity.y + 5, 0);
            }
        }
        // dashing and the direction flag end after 0.4 seconds.
        yield return new WaitForSeconds(0.4f);
        dashing = false;
        dashingLeft = false;
    }
    /// <summary>
    /// Forwards the tune number to the music box object found in Awake.
    /// </summary>
    IEnumerator PlayTune(int a)
    {
        musicBox.SendMessage("PlayTune", a);
        yield return null;
    }
    /// <summary>
    /// Moves the player to GameScript.doorPos, switches to tune 98 and plays the door sound.
    /// </summary>
    void DoorToShip()
    {
        t.position = new Vector3(GameScript.doorPos.x, GameScript.doorPos.y, 0);
        StartCoroutine(PlayTune(98));
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/door"), Menuu.soundLevel / 10);
    }
    /// <summary>
    /// Mirror of DashLeft with positive speed, held at 5 or faster.
    /// </summary>
    IEnumerator DashRight()
    {
        dashing = true;
        dashingRight = true;
        if (!beamed && !beaming)
        {
            if (Menuu.curUniform == 3)
            {
                if (Random.Range(0, 10) < 2)
                {
                    GameScript.mana += 1;
                    GameScript.energy += 1;
                    gameScript.UpdateEnergy();
                    gameScript.UpdateMana();
                }
            }
            int bonus = 0;
            if (GameScript.equippedIDs[0] == 377 || GameScript.equippedIDs[0] == 521 || GameScript.equippedIDs[0] == 529)
            {
                bonus = 10;
            }
            if (Menuu.curAugment == 8)
            {
                bonus += 10;
            }
            if (trickstering)
            {
                bonus += 10;
            }
            float dashSpeed;
            if (grounded)
            {
                dashSpeed = 20 + (GameScript.MODS[17] * 0.6f) + bonus - GameScript.frost;
                if (dashSpeed < 5)
                {
                    dashSpeed = 5;
                }
                r.velocity = new Vector3(dashSpeed, 20, 0);
            }
            else
            {
                if (!GameScript.combatMode)
                {
                    GetComponent<NetworkView>().RPC("AnimE", RPCMode.All, 0);
                }
                else if (GameScript.equippedIDs[0] == 370)
                {
                    GetComponent<NetworkView>().RPC("AnimE2", RPCMode.All, 0);
                }
                dashSpeed = 20 + (GameScript.MODS[17] * 0.6f) + bonus - GameScript.frost;
                if (dashSpeed < 5)
                {
                    dashSpeed = 5;
                }
                r.velocity = new Vector3(dashSpeed, r.velocity.y + 5, 0);
            }
        }
        yield return new WaitForSeconds(0.4f);
        dashing = false;
        dashingRight = false;
    }
    /// <summary>
    /// Started by an Up press with the ID from SetCurrentNPC. It stops the player, leaves combat
    /// mode (IDs 20 to 29 and 17 use different exit variants) and build mode, and hides the prompt
    /// unless the ID is 6, then handles the ID. interacting clears 0.5 seconds later.
    /// </summary>
    IEnumerator Interact(int id)
    {
        r.velocity = new Vector3(0, 0, 0);
        if (GameScript.combatMode)
        {
            if (id >= 20 && id < 30)
            {
                gameScript.ExitCM2();
            }
            else if (id == 17)
            {
                gameScript.ExitCM3();
            }
            else
            {
                gameScript.ExitCM();
            }
        }
        if (GameScript.buildMode)
        {
            gameScript.ExitBuildMode();
        }
        if (id != 6)
        {
            w.SetActive(false);
        }
        switch (id)
        {
            case 0:
                Portal(0);
                break;
            case 1:
                Portal(1);
                break;
            case 2:
                Portal(2);
                break;
            case 15:
                Portal(9);
                break;
            case 3:
                // Mission beam (3): the server toggles its own beamed state and the ready count
                // directly, and checks whether everyone is in. A client sends one request and
                // waits for AnswerBeam or AnswerUnBeam.
                if (Network.isServer)
                {
                    if (!startingMission)
                    {
                        if (beamed)
                        {
                            beamed = false;
                            RemovePlayer();
                            GetComponent<NetworkView>().RPC("Beam", RPCMode.All, 1);
                        }
                        else
                        {
                            beamed = true;
                            AddPlayer();
                            r.velocity = new Vector3(0, 0, 0);
                            GetComponent<NetworkView>().RPC("Beam", RPCMode.All, 0);
                            CheckToStartMission();
                        }
                    }
                }
                else
                {
                    if (!requesting)
                    {
                        requesting = true;
                        if (beamed)
                        {
                            GetComponent<NetworkView>().RPC("RequestUnBeam", RPCMode.Server, Network.player);
                        }
                        else
                        {
                            GetComponent<NetworkView>().RPC("RequestBeam", RPCMode.Server, Network.player);
                        }
                    }
                }
                break;
            case 4:
                // Fixed-position doors: teleport, door sound, and tune 99 for this one.
                t.position = new Vector3(-221.5f, 9.5f, 0);
                StartCoroutine(PlayTune(99));
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/door"), Menuu.soundLevel / 10);
                break;
            case 5:
                DoorToShip();
                break;
            case 6:
                gameScript.Planets();
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/pc"), Menuu.soundLevel / 10);
                break;
            case 7:
                Portal(9);
                break;
            case 8:
                if (Menuu.curProfession != 1)
                {
                    gameScript.Storage();
                }
                else Error(2);
                break;
            case 9:
                gameScript.EmblemForge();
                break;
            case 10:
                gameScript.GearForge();
                break;
            case 11:
                gameScript.Cooking();
                break;
            case 12:
                gameScript.Alchemy();
                break;
            case 13:
                Revive();
                break;
            case 14:
                gameScript.Gather();
                break;
            case 16:
                // 16 opens the target object on the server, either directly or through its
                // NetworkView.
                if (Network.isServer)
                {
                    curInteractObj.SendMessage("Open");
                }
                else
                {
                    curInteractObj.GetComponent<NetworkView>().RPC("Open", RPCMode.Server);
                }
                break;
            case 17:
                if (Menuu.curAugment != 16)
                {
                    gameScript.CombatChipMenu();
                }
                break;
            case 18:
                t.position = new Vector3(-243.5f, 94, 0);
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/door"), Menuu.soundLevel / 10);
                print(Menuu.curAllegiance + " " + GameScript.allegianceQuest);
                // 18: the crystal step runs only for allegiance 0 with allegianceQuest above 1.
                if (Menuu.curAllegiance == 0)
                {
                    if (GameScript.allegianceQuest > 1)
                    {
                        gameScript.AetherCrystal();
                    }
                }
                break;
            case 19:
                t.position = new Vector3(-284, 2, 0);
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/door"), Menuu.soundLevel / 10);
                break;
            case 20:
                gameScript.NPCHelpBot();
                break;
            case 21:
                gameScript.NPCAtlas();
                break;
            case 22:
                gameScript.NPCHelpBot2();
                break;
            case 23:
                gameScript.NPCGafgard();
                break;
            case 24:
                gameScript.NPCFlora();
                break;
            case 25:
                gameScript.NPCHedwig();
                break;
            case 26:
                gameScript.NPCLorsavel();
                break;
            case 27:
                gameScript.Trash();
                break;
            case 28:
                gameScript.NPCCard();
                break;
            case 29:
                gameScript.NPCLenny();
                break;
            case 30:
                gameScript.Prism();
                break;
            case 31:
                gameScript.UltimateForge();
                break;
            case 32:
                gameScript.NPCQuest();
                break;
            case 33:
                gameScript.NPCGearMod();
                break;
            case 34:
                gameScript.NPCWallace();
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/wallace"), Menuu.soundLevel / 10);
                break;
            case 35:
                gameScript.NPCGromwell();
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/gromwell"), Menuu.soundLevel / 10);
                break;
            case 36:
                gameScript.NPCPerceval();
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/perceval"), Menuu.soundLevel / 10);
                break;
            case 37:
                gameScript.NPCRingabolt();
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/ringabolt"), Menuu.soundLevel / 10);
                break;
            case 38:
                gameScript.NPCWinston();
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/winston"), Menuu.soundLevel / 10);
                break;
            case 39:
                gameScript.NPCSeizer();
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/seizer"), Menuu.soundLevel / 10);
                break;
            case 40:
                break;
            case 41:
                gameScript.NPCBolgon();
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bolgon"), Menuu.soundLevel / 10);
                break;
            case 42:
                gameScript.NPCPeon();
                break;
            case 43:
                gameScript.NPCAtlasDead();
                break;
            case 50:
            case 51:
            case 52:
                // 50 to 52 freeze the player until UnImmobile is called.
                immobile = true;
                gameScript.ActivateWait();
                break;
            case 53:
                curInteractObj.SendMessage("Request");
                print("sending request");
                break;
            case 54:
                // 54 opens the book only when no arena is summoned.
                if (!GameScript.arenaSummoned)
                {
                    gameScript.Book();
                }
                break;
        }
        yield return new WaitForSeconds(0.5f);
        interacting = false;
    }
    /// <summary>
    /// DontRequireReceiver prevents an error when the target has no TryToRevive handler.
    /// </summary>
    void Revive()
    {
        if (curInteractObj)
        {
            curInteractObj.SendMessage("TryToRevive", SendMessageOptions.DontRequireReceiver);
        }
    }
    /// <summary>
    /// Runs on the owner when a revive completes: restores the player through GameScript, shows the
    /// item pose for 0.5 seconds and sets mode 1.
    /// </summary>
    [RPC]
    public void ReviveFinal()
    {
        if (GetComponent<NetworkView>().isMine)
        {
            gameScript.Revive();
            usingItem = true;
            StartCoroutine(StopUsing());
            networkPlayerN.mode = 1;
        }
    }
    IEnumerator AnimSpecial()
    {
        yield return new WaitForSeconds(0.2f);
        animSpecial = false;
    }
    /// <summary>
    /// Sets networkPlayerN.mode. For 0.2 seconds after a mode-7 request, every call is ignored.
    /// Dead forces 99. With the inventory open, 7 stays 7, and otherwise zero X velocity gives 8
    /// unless an item is in use. Otherwise modes 0 to 2 cannot replace an item pose, an attack or a
    /// combat switch, while 3 and above replace item and attack poses but still wait for combat
    /// switching.
    /// </summary>
    public void Animate(int a)
    {
        if (!animSpecial)
        {
            if (a == 7)
            {
                animSpecial = true;
                StartCoroutine(AnimSpecial());
            }
            if (GameScript.dead)
            {
                networkPlayerN.mode = 99;
            }
            else if (GameScript.inventoryOpen)
            {
                if (a == 7)
                {
                    animSpecial = true;
                    networkPlayerN.mode = 7;
                    print("using while inve" + a);
                }
                else if (!usingItem)
                {
                    if (r.velocity.x == 0)
                    {
                        networkPlayerN.mode = 8;
                    }
                    else
                    {
                        networkPlayerN.mode = a;
                    }
                }
                else
                {
                    networkPlayerN.mode = a;
                }
            }
            else if (!usingItem || a > 2)
            {
                if (!attacking || a > 2)
                {
                    if (!gameScript.combatSwitching)
                    {
                        networkPlayerN.mode = a;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Moves the player onto one of four boundary lines: 0 sets y to -90, 1 sets x to -90, 2 sets y
    /// to 90, 3 sets x to 90.
    /// </summary>
    public void Limit(int a)
    {
        switch (a)
        {
            case 0:
                t.position = new Vector3(t.position.x, -90, 0);
                break;
            case 1:
                t.position = new Vector3(-90, t.position.y, 0);
                break;
            case 2:
                t.position = new Vector3(t.position.x, 90, 0);
                break;
            case 3:
                t.position = new Vector3(90, t.position.y, 0);
                break;
        }
    }
    /// <summary>
    /// Launches the player upward at 50 and keeps horizontal speed.
    /// </summary>
    void Bubblegum()
    {
        r.velocity = new Vector3(r.velocity.x, 50, 0);
    }
    /// <summary>
    /// Plays the heal sound and effect, then restores h HP through GameScript.
    /// </summary>
    void WardHeal(int h)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/heal"), Menuu.soundLevel / 10);
        Instantiate(Resources.Load("ex3"), transform.position, Quaternion.identity);
        gameScript.RecoverHP(h);
    }
    /// <summary>
    /// Spawns a prism projectile at the player, configured with stat 5.
    /// </summary>
    void Prism()
    {
        GameObject proj = (GameObject)Instantiate(Resources.Load("proj/prism"), transform.position, Quaternion.identity);
        proj.SendMessage("Set", gameScript.GetFinalStat(5));
    }
    void Bubble()
    {
        GameObject proj = (GameObject)Instantiate(Resources.Load("proj/bubble"), transform.position, Quaternion.identity);
        proj.SendMessage("Set", gameScript.GetFinalStat(5));
    }
    /// <summary>
    /// Starts only when the shield is off. The duration is fth / 6 in integer arithmetic, so fth 40
    /// lasts 6 seconds, not 6.67.
    /// </summary>
    [RPC]
    void Prism2(int fth)
    {
        if (prismShield.activeSelf == false)
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bubble"), Menuu.soundLevel / 10);
            StartCoroutine(Prism3(fth));
        }
    }
    IEnumerator Prism3(int fth)
    {
        prismShield.SetActive(true);
        float duration = fth / 6;
        print("watiing " + duration);
        yield return new WaitForSeconds(duration);
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shatter"), Menuu.soundLevel / 10);
        prismShield.SetActive(false);
    }
    /// <summary>
    /// Starts only when no bubble is showing. It stores the absorb value and bumps the counter that
    /// Bubble3 checks.
    /// </summary>
    [RPC]
    void Bubble2(int fth)
    {
        if (bubbleShield.activeSelf == false)
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/bubble"), Menuu.soundLevel / 10);
            bubbleStat = fth / 4;
            bubbleCounter += 1;
            StartCoroutine(Bubble3());
        }
    }
    /// <summary>
    /// Remembers the counter value. If another bubble started within the 20 seconds, the old
    /// coroutine leaves the shield alone. Example: bubble A (count 1) pops at 5 seconds and bubble
    /// B (count 2) is cast at 8 seconds; A ends at 20 seconds, sees 2, and B lasts until 28
    /// seconds.
    /// </summary>
    IEnumerator Bubble3()
    {
        int thisBubble = bubbleCounter;
        bubbleShield.SetActive(true);
        yield return new WaitForSeconds(20);
        if (thisBubble == bubbleCounter)
        {
            if (bubbleShield.activeSelf)
            {
                Instantiate(Resources.Load("ex4"), transform.position, Quaternion.identity);
                GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shatter"), Menuu.soundLevel / 10);
            }
            bubbleShield.SetActive(false);
        }
    }
    /// <summary>
    /// Each receiving copy plays the ward sound and spawns a ward configured with fth; Augur below
    /// does the same with its own prefab.
    /// </summary>
    [RPC]
    void Ward(int fth)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/ward"), Menuu.soundLevel / 10);
        GameObject proj = (GameObject)Instantiate(Resources.Load("proj/ward"), transform.position, Quaternion.identity);
        proj.SendMessage("Set", fth);
    }
    [RPC]
    void Augur(int fth)
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/ward"), Menuu.soundLevel / 10);
        GameObject proj = (GameObject)Instantiate(Resources.Load("proj/augur"), transform.position, Quaternion.identity);
        proj.SendMessage("Set", fth);
    }
    /// <summary>
    /// Plays the sound and shows the level-up object for 2.5 seconds on each receiving copy.
    /// </summary>
    [RPC]
    void LevelUp2()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/levelup2"), Menuu.soundLevel / 10);
        StartCoroutine(Levelup2());
    }
    [RPC]
    void LevelUp()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/levelup"), Menuu.soundLevel / 10);
        StartCoroutine(Levelup());
    }
    IEnumerator Levelup2()
    {
        levelup2.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        levelup2.SetActive(false);
    }
    IEnumerator Levelup()
    {
        levelup.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        levelup.SetActive(false);
    }
    /// <summary>
    /// Teleporter entry for index a; 9 also sets nextBiome to 99. The server toggles directly:
    /// entering disables the collider, collisions and gravity, counts the player in teleporter a
    /// and checks whether everyone is in, and leaving undoes this. A client sets beamed at once,
    /// sends BeamP or UnBeamP and waits for the answer, with requesting blocking repeats.
    /// </summary>
    void Portal(int a)
    {
        if (a == 9)
        {
            GameScript.nextBiome = 99;
        }
        if (Network.isServer)
        {
            if (beamed)
            {
                beamed = false;
                RemovePlayerPort(a);
                GetComponent<Collider>().enabled = true;
                r.detectCollisions = true;
                r.useGravity = true;
                GetComponent<NetworkView>().RPC("Beam", RPCMode.All, 1);
            }
            else
            {
                beamed = true;
                AddPlayerPort(a);
                r.velocity = new Vector3(0, 0, 0);
                GetComponent<Collider>().enabled = false;
                r.detectCollisions = false;
                r.useGravity = false;
                GetComponent<NetworkView>().RPC("Beam", RPCMode.All, 0);
                CheckToProceed();
            }
        }
        else
        {
            print("is client");
            if (!requesting)
            {
                print("not requesting, GOOD");
                requesting = true;
                if (beamed)
                {
                    beamed = false;
                    print("was beamed already");
                    GetComponent<NetworkView>().RPC("UnBeamP", RPCMode.Server, Network.player, a);
                }
                else
                {
                    beamed = true;
                    print("wasn't beamed, GOOD");
                    GetComponent<NetworkView>().RPC("BeamP", RPCMode.Server, Network.player, a);
                }
            }
        }
    }
    /// <summary>
    /// Runs on the server. If no mission start is pending, it confirms to the requesting player,
    /// counts them as ready and checks whether the mission can start.
    /// </summary>
    [RPC]
    void RequestBeam(NetworkPlayer n)
    {
        print("requesting beam");
        if (!startingMission)
        {
            print("not starting mission, GOOD!");
            GetComponent<NetworkView>().RPC("AnswerBeam", n);
            AddPlayer();
            CheckToStartMission();
        }
    }
    /// <summary>
    /// Server side of leaving the mission beam: confirms to player n and lowers the ready count,
    /// unless a start is pending.
    /// </summary>
    [RPC]
    void RequestUnBeam(NetworkPlayer n)
    {
        print("requesting un beam");
        if (!startingMission)
        {
            print("not starting mission, GOOD!");
            GetComponent<NetworkView>().RPC("AnswerUnBeam", n);
            RemovePlayer();
        }
    }
    /// <summary>
    /// Teleporter version of the request, refused once startedMission is set. On acceptance the
    /// server answers, counts the player in teleporter a and checks every teleporter.
    /// </summary>
    [RPC]
    void BeamP(NetworkPlayer n, int a)
    {
        if (Network.isServer)
        {
            print("startedMission: " + startedMission);
            print("startedMission: " + startedMission);
            print("startedMission: " + startedMission);
            print("startedMission: " + startedMission);
            print("startedMission: " + startedMission);
            print("player is requesting. startedMission:" + startedMission);
            if (!startedMission)
            {
                GetComponent<NetworkView>().RPC("AnswerBeam", n);
                print("添加玩家");
                AddPlayerPort(a);
                CheckToProceed();
            }
            else
            {
                print("已经开始任务");
            }
        }
    }
    /// <summary>
    /// Buffered from Awake so every copy, including later joiners, labels this player; in single
    /// player the label is hidden instead.
    /// </summary>
    [RPC]
    void SetName(string n)
    {
        if (MenuScript.selectedMultiplayer)
        {
            txtName[0].text = n;
            txtName[1].text = n;
        }
        else
        {
            txtName[0].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Server side of leaving teleporter a: confirms to player n and lowers that teleporter's
    /// count, unless a start is pending.
    /// </summary>
    [RPC]
    void UnBeamP(NetworkPlayer n, int a)
    {
        if (!startingMission)
        {
            GetComponent<NetworkView>().RPC("AnswerUnBeam", n);
            RemovePlayerPort(a);
        }
    }
    /// <summary>
    /// Sent by the server to the requesting client. It clears requesting, stops the player, takes
    /// them out of physics, and broadcasts Beam(0).
    /// </summary>
    [RPC]
    void AnswerBeam()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/beam"), Menuu.soundLevel / 10);
        print("answer beam!");
        requesting = false;
        r.velocity = new Vector3(0, 0, 0);
        GetComponent<Collider>().enabled = false;
        r.detectCollisions = false;
        r.useGravity = false;
        GetComponent<NetworkView>().RPC("Beam", RPCMode.All, 0);
    }
    /// <summary>
    /// Counterpart of AnswerBeam: restores the collider, collisions and gravity and broadcasts
    /// Beam(1).
    /// </summary>
    [RPC]
    void AnswerUnBeam()
    {
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/beam2"), Menuu.soundLevel / 10);
        requesting = false;
        GetComponent<Collider>().enabled = true;
        r.detectCollisions = true;
        r.useGravity = true;
        GetComponent<NetworkView>().RPC("Beam", RPCMode.All, 1);
    }
    /// <summary>
    /// Static ready count compared by CheckToStartMission; RemovePlayer below lowers it.
    /// </summary>
    void AddPlayer()
    {
        MenuScript.playersReady += 1;
    }
    void RemovePlayer()
    {
        MenuScript.playersReady -= 1;
    }
    /// <summary>
    /// Server-only count of players standing in teleporter a.
    /// </summary>
    void AddPlayerPort(int a)
    {
        if (Network.isServer)
        {
            GameScript.teleporter[a] += 1;
            print("Added Player. Teleporter " + a + " has " + GameScript.teleporter[a]);
        }
    }
    /// <summary>
    /// Server-only decrement that stops at zero.
    /// </summary>
    void RemovePlayerPort(int a)
    {
        if (Network.isServer)
        {
            if (GameScript.teleporter[a] > 0)
            {
                GameScript.teleporter[a] -= 1;
            }
            print("Removed Player. Teleporter " + a + " has " + GameScript.teleporter[a]);
        }
    }
    /// <summary>
    /// Starts the mission once the ready count covers the server plus every client,
    /// Network.connections.Length + 1: with two clients, three players must be beamed.
    /// </summary>
    void CheckToStartMission()
    {
        if (Network.isServer)
        {
            print("CheckToStartMission()");
            if (MenuScript.playersReady >= Network.connections.Length + 1)
            {
                startingMission = true;
                startedMission = true;
                print("startingMission set to true");
                StartMission();
            }
        }
    }
    /// <summary>
    /// The same rule per teleporter: any of the ten counts reaching the player total continues the
    /// mission.
    /// </summary>
    void CheckToProceed()
    {
        if (Network.isServer)
        {
            for (int i = 0; i < 10; i++)
            {
                if (GameScript.teleporter[i] >= Network.connections.Length + 1)
                {
                    ContinueMission();
                }
            }
        }
    }
    /// <summary>
    /// The flags set by CheckToStartMission are cleared again here. Next biomes 8 and 11 are
    /// generated as towns with that biome set, other biomes from a new seed, and then all counts
    /// are reset.
    /// </summary>
    void StartMission()
    {
        canInteract = false;
        if (Network.isServer)
        {
            print("StartMission()");
            startedMission = false;
            startingMission = false;
            if (GameScript.nextBiome != 8 && GameScript.nextBiome != 11)
            {
                spawner.GenerateSeed();
            }
            else
            {
                SpawnerScript.curBiome = GameScript.nextBiome;
                spawner.GenerateTown();
            }
            MenuScript.playersReady = 0;
            for (int i = 0; i < 10; i++)
            {
                GameScript.teleporter[i] = 0;
            }
        }
    }
    /// <summary>
    /// Marks the game as inside an instance, resets the counts and tells every copy to run
    /// ReloadLevel.
    /// </summary>
    void ContinueMission()
    {
        canInteract = false;
        if (Network.isServer)
        {
            GameScript.inInstance = true;
            MenuScript.playersReady = 0;
            for (int i = 0; i < 10; i++)
            {
                GameScript.teleporter[i] = 0;
            }
            GetComponent<NetworkView>().RPC("ReloadLevel", RPCMode.All);
            startingMission = false;
            startedMission = false;
        }
    }
    /// <summary>
    /// Clears interaction, phase and mission-start flags without touching beam state.
    /// </summary>
    void Initialize()
    {
        canInteract = false;
        phasing = false;
        startingMission = false;
        trickFlipping = false;
    }
    /// <summary>
    /// Clears interaction and phase flags, reads GameScript from the camera again, fades out and
    /// destroys the world through the spawner. A player marked as running from the destroyer
    /// escapes if their HP is not zero.
    /// </summary>
    [RPC]
    void ReloadLevel()
    {
        canInteract = false;
        phasing = false;
        trickFlipping = false;
        gameScript = (GameScript)Camera.main.gameObject.GetComponent("GameScript");
        gameScript.fadeObj.SendMessage("fadeOut2");
        spawner.DestroyWorld(1);
        if (GameScript.hp != 0 && runningaway)
        {
            gameScript.EscapeDestroyer();
            runningaway = false;
        }
    }
    /// <summary>
    /// 0 shows the prompt and allows Interact. Any other value leaves the NPC, hides the prompt,
    /// restores the name label in multiplayer and disables interaction.
    /// </summary>
    public void W(int a)
    {
        if (a == 0)
        {
            txtName[0].gameObject.SetActive(false);
            w.SetActive(true);
            canInteract = true;
        }
        else
        {
            gameScript.LeaveNPC();
            w.SetActive(false);
            if (MenuScript.selectedMultiplayer)
            {
                txtName[0].gameObject.SetActive(true);
            }
            canInteract = false;
        }
    }
    /// <summary>
    /// Stores the ID that the next Interact will handle.
    /// </summary>
    public void SetCurrentNPC(int n)
    {
        curNPC = n;
    }
    /// <summary>
    /// Runs on every copy. 0 hides the body; on the owner it sets beaming and beamed and snaps the
    /// player to the PlayerTrigger's portal when there is one. 1 shows the body; on the owner it
    /// restores physics, clears mission and arena flags, gives 5 HP with augment 11, and records a
    /// biome-8 visit in saved prefs under a per-character key.
    /// </summary>
    [RPC]
    void Beam(int a)
    {
        w.SetActive(false);
        Instantiate(Resources.Load("beam"), new Vector3(t.position.x, t.position.y, 0), Quaternion.identity);
        if (a == 0)
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/beam2"), Menuu.soundLevel / 10);
            e.SetActive(false);
            if (GetComponent<NetworkView>().isMine)
            {
                canInteract2 = true;
                beaming = true;
                beamed = true;
                txtName[0].gameObject.SetActive(false);
                if (GetComponent<NetworkView>().isMine)
                {
                    if (t)
                    {
                        if (playerTrigger.portal)
                        {
                            r.velocity = new Vector3(0, 0, 0);
                            t.position = new Vector3(playerTrigger.portal.transform.position.x, playerTrigger.portal.transform.position.y, 0);
                        }
                    }
                }
            }
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/beam"), Menuu.soundLevel / 10);
            e.SetActive(true);
            if (GetComponent<NetworkView>().isMine)
            {
                if (MenuScript.selectedMultiplayer)
                {
                    txtName[0].gameObject.SetActive(true);
                }
                if (Menuu.curAugment == 11)
                {
                    GameScript.hp += 5;
                    gameScript.UpdateHP();
                }
                if (SpawnerScript.curBiome == 8)
                {
                    PreviewLabs.PlayerPrefs.SetInt(Menuu.curChar + "机械城", 1);
                }
                GameScript.arenaSummoned = false;
                GameScript.arenaing = false;
                canInteract2 = false;
                beamed = false;
                trickFlipping = false;
                phasing = false;
                startingMission = false;
                GetComponent<Collider>().enabled = true;
                r.detectCollisions = true;
                beaming = false;
                r.useGravity = true;
            }
        }
    }
    /// <summary>
    /// Status hit: ignored while the prism shield is up or with uniform 15. Otherwise GameScript
    /// applies it and every copy shows the frost indicator. BUR and POI below follow the same rule.
    /// </summary>
    void FRO(int a)
    {
        if (prismShield.activeSelf == false)
        {
            if (Menuu.curUniform != 15)
            {
                gameScript.Frosted(a);
                GetComponent<NetworkView>().RPC("fro", RPCMode.All, 1);
            }
        }
    }
    /// <summary>
    /// 0 hides the indicator; any other value plays the sound and shows it. bur and poi below work
    /// the same way.
    /// </summary>
    [RPC]
    void fro(int a)
    {
        if (a == 0)
        {
            frostObj.SetActive(false);
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/frost"), Menuu.soundLevel / 10);
            frostObj.SetActive(true);
        }
    }
    void BUR(int a)
    {
        if (prismShield.activeSelf == false)
        {
            if (Menuu.curUniform != 15)
            {
                gameScript.Burned(a);
                GetComponent<NetworkView>().RPC("bur", RPCMode.All, 1);
            }
        }

    }
    [RPC]
    void bur(int a)
    {
        if (a == 0)
        {
            burnObj.SetActive(false);
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/burn"), Menuu.soundLevel / 10);
            burnObj.SetActive(true);
        }
    }
    void POI(int a)
    {
        if (prismShield.activeSelf == false)
        {
            if (Menuu.curUniform != 15)
            {
                gameScript.Poisoned(a);
                GetComponent<NetworkView>().RPC("poi", RPCMode.All, 1);
            }
        }
    }
    [RPC]
    void poi(int a)
    {
        if (a == 0)
        {
            poisonObj.SetActive(false);
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/poison"), Menuu.soundLevel / 10);
            poisonObj.SetActive(true);
        }
    }
    /// <summary>
    /// Hides the bubble on every copy after TD pops it.
    /// </summary>
    [RPC]
    void Bub()
    {
        bubbleShield.SetActive(false);
    }
    /// <summary>
    /// Owner-side damage, applied in this order: uniform 13 or augment 5 subtract 5 (not below 1);
    /// uniform 23 has a one-in-four chance to reduce the hit to 1; weapons 323 or 362 in combat
    /// block a random amount up to 15; Trickster cancels one hit in four; a bubble pops and absorbs
    /// up to 25; uniform 22 sets 9999. Example: 30 with augment 5 gives 25, a block of 6 gives 19,
    /// and a bubble with bubbleStat 10 gives 9.
    /// </summary>
    void TD(int dmg)
    {
        if (GetComponent<NetworkView>().isMine)
        {
            if (!takingDamage)
            {
                if (!GameScript.dead)
                {
                    takingDamage = true;
                    if (Menuu.curUniform == 13)
                    {
                        dmg -= 5;
                        if (dmg <= 0)
                        {
                            dmg = 1;
                        }
                    }
                    else if (Menuu.curUniform == 23)
                    {
                        if (Random.Range(0, 4) == 0)
                        {
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/overw"), Menuu.soundLevel / 10);
                            dmg = 1;
                        }
                    }
                    //mods
                    if (Menuu.curAugment == 5)
                    {
                        dmg -= 5;
                        if (dmg <= 0)
                        {
                            dmg = 1;
                        }
                    }
                    if (GameScript.equippedIDs[0] == 323 && GameScript.combatMode == true)
                    {
                        // Random.Range on ints excludes the top value, so with stat 4 at 40 the
                        // block is 1 to 9.
                        int blocked = Random.Range(1, gameScript.GetFinalStat(4) / 4);
                        if (blocked > 15)
                        {
                            blocked = 15;
                        }
                        dmg = dmg - blocked;
                        if (dmg < 1)
                        {
                            dmg = 1;
                        }
                    }
                    else if (GameScript.equippedIDs[0] == 362 && GameScript.combatMode == true)
                    {
                        int blocked = Random.Range(1, gameScript.GetFinalStat(2) / 4);
                        if (blocked > 15)
                        {
                            blocked = 15;
                        }
                        dmg = dmg - blocked;
                        if (dmg < 1)
                        {
                            dmg = 1;
                        }
                    }
                    if (trickstering && Random.Range(0, 4) == 0)
                    {
                        dmg = 0;
                    }
                    if (bubbleShield.activeSelf)
                    {
                        Instantiate(Resources.Load("ex4"), transform.position, Quaternion.identity);
                        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/shatter"), Menuu.soundLevel / 10);
                        GetComponent<NetworkView>().RPC("Bub", RPCMode.All);
                        print("reducing damage by " + bubbleStat);
                        if (bubbleStat > 25)
                        {
                            bubbleStat = 25;
                        }
                        dmg -= bubbleStat;
                        if (dmg < 1)
                        {
                            dmg = 1;
                        }
                    }
                    if (Menuu.curUniform == 22)
                    {
                        dmg = 9999;
                    }
                    // TDTEXT on every copy starts Flash, which also clears takingDamage on the
                    // owner about 0.9 seconds later.
                    GetComponent<NetworkView>().RPC("TDTEXT", RPCMode.All, dmg);
                    gameScript.TD(dmg);
                }
            }
        }
    }
    /// <summary>
    /// Knockback away from the x position tx: 25 units sideways with 3 extra upward.
    /// </summary>
    IEnumerator K(float tx)
    {
        if (GameScript.dead == false)
        {
            if (knock == false)
            {
                knock = true;
                knocking = true;
                r.velocity = new Vector3(0, 0, 0);
                if (tx > t.position.x)
                {
                    r.velocity = new Vector3(-25, r.velocity.y + 3, 0);
                }
                else
                {
                    r.velocity = new Vector3(25, r.velocity.y + 3, 0);
                }
                yield return new WaitForSeconds(0.1f);
                knocking = false;
                yield return new WaitForSeconds(0.5f);
                knock = false;
                yield return null;
            }
        }
    }
    /// <summary>
    /// Flashes the body and spawns the floating damage number on each receiving copy.
    /// </summary>
    [RPC]
    void TDTEXT(int a)
    {
        StartCoroutine(Flash());
        GameObject clone = (GameObject)Instantiate(Resources.Load("txt2"), transform.position, Quaternion.Euler(0, 0, 0));
        clone.SendMessage("Init", a);
    }
    /// <summary>
    /// Floating heal number; MANATEXT and ENERGYTEXT below do the same with their own prefabs.
    /// </summary>
    [RPC]
    void HEALTEXT(int a)
    {
        GameObject clone = (GameObject)Instantiate(Resources.Load("txt3"), transform.position, Quaternion.Euler(0, 0, 0));
        clone.SendMessage("Init", a);
    }
    [RPC]
    void MANATEXT(int a)
    {
        GameObject clone = (GameObject)Instantiate(Resources.Load("txt4"), transform.position, Quaternion.Euler(0, 0, 0));
        clone.SendMessage("Init", a);
    }
    [RPC]
    void ENERGYTEXT(int a)
    {
        GameObject clone = (GameObject)Instantiate(Resources.Load("txt5"), transform.position, Quaternion.Euler(0, 0, 0));
        clone.SendMessage("Init", a);
    }
    /// <summary>
    /// Alternates b's z between -900 and 0 three times in 0.1-second steps, then clears
    /// takingDamage after another 0.4 seconds, 0.9 seconds in total.
    /// </summary>
    IEnumerator Flash()
    {
        b.transform.position = new Vector3(b.transform.position.x, b.transform.position.y, -900);
        yield return new WaitForSeconds(0.1f);
        b.transform.position = new Vector3(b.transform.position.x, b.transform.position.y, -0);
        yield return new WaitForSeconds(0.1f);
        b.transform.position = new Vector3(b.transform.position.x, b.transform.position.y, -900);
        yield return new WaitForSeconds(0.1f);
        b.transform.position = new Vector3(b.transform.position.x, b.transform.position.y, -0);
        yield return new WaitForSeconds(0.1f);
        b.transform.position = new Vector3(b.transform.position.x, b.transform.position.y, -900);
        yield return new WaitForSeconds(0.1f);
        b.transform.position = new Vector3(b.transform.position.x, b.transform.position.y, -0);
        yield return new WaitForSeconds(0.4f);
        takingDamage = false;
    }
    /// <summary>
    /// Hides the body on every copy; on the owner it also sets beamed, which freezes velocity in
    /// Update.
    /// </summary>
    [RPC]
    void Invis()
    {
        e.SetActive(false);
        if (GetComponent<NetworkView>().isMine)
        {
            beamed = true;
        }
    }
    /// <summary>
    /// Remote copies are destroyed when this machine loses the server; the owner's own object
    /// stays.
    /// </summary>
    void OnDisconnectedFromServer()
    {
        if (!GetComponent<NetworkView>().isMine)
        {
            Destroy(gameObject);
        }
    }
}
