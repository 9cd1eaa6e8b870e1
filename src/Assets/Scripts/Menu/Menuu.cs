/*
 * Runs a menu scene built from 3D objects. Each frame, Update casts a ray from the mouse and acts
 * on what it hits: grid cells are picked by their integer name, hovered stat objects show a
 * tooltip, and clicked buttons are handled by a switch on their object name. The static cur*
 * fields hold the character being shown. CreateCharacter fills them with defaults, the customise
 * handlers change them, and then LoadGame (new slot) or LoadCharacter (existing slot) moves them
 * to or from slot-prefixed PlayerPrefs keys before LoadingLevel fades out and loads build index 1.
 * Coroutines such as MainMenu, CharSelect, Data and Options choose which menu object is active and
 * replay staggered beam and button animations. Switch tables turn numeric ids into names,
 * descriptions, unlock hints and stat arrays.
 */
using UnityEngine;
using System.Collections;
using PreviewLabs;
using System.Collections.Generic;
using PlayerPrefs = PreviewLabs.PlayerPrefs;
/// <summary>
/// The component needs an AudioSource on the same GameObject, because every click, hover and back
/// sound goes through GetComponent&lt;AudioSource&gt;(). It also needs a camera tagged MainCamera,
/// because Update builds its rays from Camera.main.
/// </summary>
public class Menuu : MonoBehaviour
{
    public GameObject playerAugment;
    public static bool usingController;
    public GameObject fadeObj;
    public GameObject warning0;
    public GameObject warning1;
    //STATS
    public static int[] raceStat = new int[6];
    public static int[] characterStat = new int[11];
    //STUFF
    public static int[] unlockedRace = new int[48];
    /// <summary>
    /// The three unlock arrays are indexed by item id and hold 0 for locked. For races the value is
    /// also the number of variants that can be picked: SelectVariant cycles curVariant from 0 up to
    /// unlockedRace[curRace] - 1. Init loads only ids 0 to 35 from storage.
    /// </summary>
    public static int[] unlockedUniform = new int[48];
    public static int[] unlockedAugment = new int[48];
    
    /// <summary>
    /// Counts clicks on the delete-all-data button. On the third click every stored key is wiped.
    /// Data resets it to 0 each time that menu opens.
    /// </summary>
    int deleteCounter;
    /// <summary>
    /// Counts clicks on the reset-ship button. The third click starts WipeShip and sets the counter
    /// back to 0. Data also resets it when the menu reopens.
    /// </summary>
    int shipCounter;
    /// <summary>
    /// Latch for LoadingLevel, so the fade and scene load run once however many load requests
    /// arrive. Nothing in this class clears it.
    /// </summary>
    bool loadingLevel;

    /// <summary>
    /// True after bCreate and false after an existing slot is chosen in SelectCharacter. Because
    /// the field is static, the value outlives this component when the scene changes.
    /// </summary>
    public static bool newchar;

    /// <summary>
    /// Second icon per character slot. CharSelect gives it the stored head item material, or the
    /// augment material when the head item id is 0.
    /// </summary>
    public GameObject[] charIcon2 = new GameObject[6];
    /// <summary>
    /// Third icon per character slot. CharSelect gives it the "aug/proff" material for that slot's
    /// stored profession.
    /// </summary>
    public GameObject[] charIcon3 = new GameObject[6];
    public GameObject playerHead;
    public GameObject playerBody;
    /// <summary>
    /// Marker placed over the chosen grid cell at z = -3 by ChooseStuff, SelectAugment and
    /// SelectUniform.
    /// </summary>
    public GameObject stuffChosen;
    /// <summary>
    /// Marker that follows the hovered grid cell at z = -3. Update pushes it to z = -100 when the
    /// ray hits something that is not a grid cell.
    /// </summary>
    public GameObject stuffHover;
    /// <summary>
    /// Most TextMesh arrays here come in mirrored pairs. The code writes element [0] (or [i]) and
    /// then copies the same text into [1] (or [i + 6]). Both copies must be updated together or
    /// they will show different text.
    /// </summary>
    public TextMesh[] txtClassD = new TextMesh[2];
    int stuffSelected;
    /// <summary>
    /// Set to true on every Init. This class never reads it.
    /// </summary>
    public static bool menuFirst;
    public GameObject[] charIcon = new GameObject[6];
    /// <summary>
    /// Blinks on and off every 0.1 s in EnteringName while the player is typing a name.
    /// </summary>
    public GameObject enterNameObj;
    /// <summary>
    /// While true, Update reads typed keys into txtName each frame. A click on any object other
    /// than enterName, or on empty space, sets it back to false.
    /// </summary>
    private bool enteringName = false;
    /// <summary>
    /// Tooltip object for stats. HoverStat places and shows it, and Update hides it when the ray
    /// leaves a stat object.
    /// </summary>
    public GameObject hoverItem;
    /// <summary>
    /// Class id from 0 to 14. RefreshClass derives it from the unordered pair of traits, and
    /// LoadCharacter reads it back from the "级别" key.
    /// </summary>
    public static int curClass;
    public GameObject traitObj0;
    public GameObject traitObj1;
    public GameObject professionFlag;
    public GameObject allegianceFlag;
    /// <summary>
    /// The music and sound levels move in whole steps from 0 to 10 and are stored with SetInt, but
    /// are held as floats. That makes soundLevel / 10 a float volume, for example 7 → 0.7, in every
    /// PlayOneShot call.
    /// </summary>
    public static float musicLevel;
    public static float soundLevel;
    public static string curName = string.Empty;
    /// <summary>
    /// Save slot 0 to 5. It is used as the prefix of every per-character key, so slot 2 reads and
    /// writes keys such as "2isChar" and "2种族".
    /// </summary>
    public static int curChar;
    public GameObject menuDeleteChar;
    public static int curLevel;
    /// <summary>
    /// Race id. It selects the stat row in GetRaceStats, the name in GetRaceName, and the head
    /// material path "r/r{race}v{variant}".
    /// </summary>
    public static int curRace;
    /// <summary>
    /// Zero-based head variant. Labels show it plus one, so variant 0 reads as 1.
    /// </summary>
    public static int curVariant;
    public static int curUniform;
    public static int curAugment;
    public static int curAllegiance;
    /// <summary>
    /// Profession 0 or 1. The bProf click handlers keep it in that range by wrapping.
    /// </summary>
    public static int curProfession;
    /// <summary>
    /// The two trait ids are each 0 to 5. CreateCharacter and the Next/Prev trait methods keep them
    /// different from each other, which RefreshClass needs in order to find a class.
    /// </summary>
    public static int curTrait0;
    public static int curTrait1;
    /// <summary>
    /// Slot waiting for delete confirmation. DeleteCharacter sets it, delYes erases it, and delNo
    /// resets it to 0.
    /// </summary>
    int deletingChar;
    //MENUS
    public GameObject menuCreateCharacter;
    public GameObject menuStuff;
    public GameObject menuStuffSelect;
    public GameObject menuCharSelect;
    public GameObject menuMain;
    public GameObject menuData;
    public GameObject menuOptions;
    public TextMesh[] txtResetShip = new TextMesh[2];
    public TextMesh[] txtDeleteData = new TextMesh[2];
    public TextMesh[] txtRace = new TextMesh[2];
    public TextMesh[] txtVariant = new TextMesh[2];
    /// <summary>
    /// Both arm renderers get the same "a/a{uniform}" material in RefreshPlayer.
    /// </summary>
    public GameObject[] playerArm = new GameObject[2];

    //STUFF
    Ray ray;
    /// <summary>
    /// Shared by the hover raycast and the click raycasts in Update. Each click re-raycasts, so the
    /// hit used by the switch is always fresh for that click.
    /// </summary>
    RaycastHit hit;
    /// <summary>
    /// Grid cells of the item picker. Each cell's GameObject name is its item index, parsed with
    /// int.Parse. The Select* coroutines enable a cell's renderer over locked items and disable it
    /// over unlocked ones.
    /// </summary>
    public GameObject[] box = new GameObject[48];
    public TextMesh[] txtName = new TextMesh[2];
    public TextMesh[] txtHoverStat = new TextMesh[2];
    public TextMesh[] txtClass = new TextMesh[2];
    public TextMesh[] txtOrigin = new TextMesh[2];
    /// <summary>
    /// Stat labels written as pairs: [i] holds stat i (0 to 5) and [i + 6] is its mirror.
    /// </summary>
    public TextMesh[] txtPlayerStats = new TextMesh[12];

    public TextMesh[] txtProfession = new TextMesh[2];
    public TextMesh[] txtAllegiance = new TextMesh[2];
    public TextMesh[] txtfullscreen = new TextMesh[2];
    public TextMesh[] txtMusic = new TextMesh[2];
    public TextMesh[] txtSound = new TextMesh[2];
    public GameObject[] buttonDelete = new GameObject[6];
    /// <summary>
    /// Slot labels in CharSelect: [i] is slot i and [i + 6] is its mirrored copy.
    /// </summary>
    public TextMesh[] txtCharName = new TextMesh[12];
    public TextMesh[] stuffName = new TextMesh[2];
    public TextMesh[] stuffDesc = new TextMesh[2];
    public TextMesh[] stuffUnlock = new TextMesh[2];
    /// <summary>
    /// Race bonus labels written as pairs [i] and [i + 6] for i = 0 to 5. Empty text means no
    /// bonus.
    /// </summary>
    public TextMesh[] txtRaceStats = new TextMesh[6];
    /// <summary>
    /// Beam indices by menu: 0–2 main, 3 data, 4 options, 5–8 character select, 9–12 character
    /// creation. Each menu coroutine collapses its beams to zero y-scale and then plays their
    /// animations.
    /// </summary>
    public GameObject[] beam = new GameObject[3];
    /// <summary>
    /// Button group indices by menu: 0–3 main, 4 data, 5 options, 6–12 character select, 13–18
    /// creation. Each group is parked at x = -40 before its animation plays.
    /// </summary>
    public GameObject[] buttonHolder = new GameObject[4];
    /// <summary>
    /// Which grid is open: 0 race, 1 augment, any other value uniform. ChooseStuff,
    /// RefreshStuffSelect and Update's hover reset all branch on it, and it starts at 0.
    /// </summary>
    int stuffSelecting;
    /// <summary>
    /// These three indices are passed to RefreshStuffSelect when the matching grid opens, which
    /// decides the first entry the info panel shows.
    /// </summary>
    int raceSelected;
    int upgradeSelected;
    int uniformSelected;
    /// <summary>
    /// Local copy of the "全屏" key. Fullscreen re-reads it from storage before toggling.
    /// </summary>
    int fullscreen;
    int curRes;
    /// <summary>
    /// One-shot latch. When the ray leaves the grid cells, the panel goes back to the current
    /// selection once, and not again until a grid cell is hovered and clears the latch.
    /// </summary>
    bool colliderTriggered;
    /// <summary>
    /// Name of the grid cell hovered last. The hover sound and the panel refresh run only when this
    /// changes, not on every frame spent over the same cell.
    /// </summary>
    string targetN = string.Empty;

    

    /// <summary>
    /// Entry point. Clears the town flag and hands the rest of setup to the Init coroutine.
    /// </summary>
    void Start()
    {
        GameScript.isTown = false;
      
     StartCoroutine(Init());

    }

   /// <summary>
   /// Starts the main menu animation first. MainMenu runs up to its first wait before Init goes on,
   /// so the menu objects are already switched before prefs load. Init then loads unlock flags,
   /// forces item 0 of each kind unlocked, clears gear stats, sets first-run audio defaults and
   /// shows the audio levels.
   /// </summary>
   IEnumerator Init()
    { 
        StartCoroutine(MainMenu());
        // Only ids 0 to 35 are read, although the arrays hold 48. The grids likewise loop over 36
        // cells. Ids 36 to 47 keep whatever the static arrays already held, which is 0 on first
        // use.
        for (int i = 0; i < 36; i++)
         {
             unlockedRace[i] = PlayerPrefs.GetInt("uR"+i);
        unlockedUniform[i] = PlayerPrefs.GetInt("uU"+i);
        unlockedAugment[i] = PlayerPrefs.GetInt("uA"+i);
         }

        // Item 0 of each kind is unlocked whether or not storage has it. A value of 1 for race 0
        // also means that race has exactly one variant.
        if(unlockedRace[0]==0)
            unlockedRace[0]=1;
        if(unlockedUniform[0]==0)
            unlockedUniform[0]=1;
        if(unlockedAugment[0]==0)
            unlockedAugment[0]=1;

    for (int i = 0; i < 6; i++)
    {
        // Checked on each pass because GEARSTAT is owned by GameScript and may not exist yet in
        // this scene.
        if(GameScript.GEARSTAT!=null)
            GameScript.GEARSTAT[i] = 0;
    }

    menuFirst = true;
    
                    // A missing key reads as 0, so on first run (and after DeleteDataCounter
                    // resets "musicInit") the music level is set to 1 and the sound level to 2.
                    if(PlayerPrefs.GetInt("musicInit") == 0)
                    {
                       PlayerPrefs.SetInt("musicInit",1);
                       PlayerPrefs.SetInt("musicLevel",1);
                       PlayerPrefs.SetInt("soundLevel",2);
                    }
                
        // Levels are stored as ints and widened to the float fields here.
        musicLevel = PlayerPrefs.GetInt("musicLevel");
        soundLevel = PlayerPrefs.GetInt("soundLevel");
       
        RefreshAudio();

        GameScript.inInstance = false;
        GameScript.isTown = false;

    yield return null;
    }
    


/// <summary>
/// Opening a slot: an existing character (isChar &gt; 0) is loaded and the game scene starts at
/// once, while an empty slot opens the creation screen. startingGear is 1 on this path and 0 on the
/// bCreate path.
/// </summary>
void SelectCharacter(int a)
{
    newchar = false;
    GameScript.startingGear = 1;
    curChar = a;
    
    if(PlayerPrefs.GetInt(curChar + "isChar") > 0)
    {
        LoadCharacter();    
    }
    else
    {
        StartCoroutine(CreateCharacter());
    }
    
}

/// <summary>
/// Shows the current profession's name on both labels and swaps the profession flag to the
/// "flag/prof{id}" material.
/// </summary>
void RefreshProfession()
{
    print("adsf" + curProfession);
    txtProfession[0].text = string.Empty + GetProfessionName(curProfession);
    txtProfession[1].text = txtProfession[0].text;
    professionFlag.GetComponent<Renderer>().material = Resources.Load("flag/prof" + curProfession) as Material;
}
/// <summary>
/// Shows the current allegiance's name and swaps the allegiance flag to the "flag/flag{id}"
/// material.
/// </summary>
void RefreshAllegiance()
{
    txtAllegiance[0].text = string.Empty + GetAllegianceName(curAllegiance);
    txtAllegiance[1].text = txtAllegiance[0].text;
    allegianceFlag.GetComponent<Renderer>().material = Resources.Load("flag/flag" + curAllegiance) as Material;
}

/// <summary>
/// Rebuilds the character preview from the cur* fields by loading each part's material by path. For
/// example, race 3 variant 1 uniform 5 loads "r/r3v1" for the head and "b/b5" and "a/a5" for body
/// and arms. The race and variant labels are also refreshed.
/// </summary>
void RefreshPlayer()
{
    playerHead.GetComponent<Renderer>().material = Resources.Load("r/r" + curRace + "v" + curVariant) as Material;
    playerBody.GetComponent<Renderer>().material = Resources.Load("b/b" + curUniform) as Material;

    playerAugment.GetComponent<Renderer>().material = Resources.Load("aug/aug" + curAugment) as Material;

    playerArm[0].GetComponent<Renderer>().material = Resources.Load("a/a" + curUniform) as Material;
    playerArm[1].GetComponent<Renderer>().material = Resources.Load("a/a" + curUniform) as Material;

    txtVariant[0].text = "变形：" + (curVariant+1);
    txtVariant[1].text = txtVariant[0].text;
    txtRace[0].text = "种族：" + GetRaceName(curRace);
    txtRace[1].text = txtRace[0].text;
}

/// <summary>
/// The origin label reuses the allegiance name table, so origin always matches curAllegiance.
/// </summary>
void RefreshOrigin()
{
    txtOrigin[0].text = "起源：" + GetAllegianceName(curAllegiance);
    txtOrigin[1].text = txtOrigin[0].text;
}
/// <summary>
/// Writes any pending PlayerPrefs changes when the application quits, including the fullscreen
/// flag, which Fullscreen sets without flushing.
/// </summary>
void OnApplicationQuit()
{
    print("菜单刷新");
    PlayerPrefs.Flush();
}
/// <summary>
/// Random.Range with int arguments excludes the upper bound, so a is 0 to 49. Every value has a
/// case, so the result is never empty.
/// </summary>
string GetRandomName()
{
    int a = Random.Range(0,50);
    string name = string.Empty;
    switch(a)
    {
        case 0:name = "楔子";
        break;
        case 1:name = "比格斯";
        break;
        case 2:name = "噗通";
        break;
        case 3:name = "拉里";
        break;
        case 4:name = "鲍勃";
        break;
        case 5:name = "蝾螈";
        break;
        case 6:name = "灌木丛";
        break;    
        case 7:name = "新手";
        break;
        case 8:name = "多弗";
        break;
        case 9:name = "档次";
        break;
        case 10:name = "加布";
        break;
        case 11:name = "青蛙";
        break;
        case 12:name = "哈里";
        break;
        case 13:name = "苹果";
        break;
        case 14:name = "甘道夫";
        break;
        case 15:name = "赛菲罗斯";
        break;
        case 16:name = "伯爵";
        break;
        case 17:name = "韦斯莱";
        break;
        case 18:name = "飞镖";
        break;
        case 19:name = "拉维兹";
        break;
        case 20:name = "空白";
        break;
        case 21:name = "提达";
        break;
        case 22:name = "西恩";
        break;
        case 23:name = "艾伯特";
        break;
        case 24:name = "玫瑰";
        break;
        case 25:name = "云朵";
        break;
        case 26:name = "飓风";
        break;
        case 27:name = "莉可";
        break;
        case 28:name = "索拉";
        break;
        case 29:name = "唐纳德";
        break;
        case 30:name = "伊维";
        break;
        case 31:name = "连接";
        break;
        case 32:name = "泽尔达";
        break;
        case 33:name = "蓝";
        break;
        case 34:name = "灰烬";
        break;
        case 35:name = "巴基";
        break;
        case 36:name = "海格里德";
        break;
        case 37:name = "都德";
        break;
        case 38:name = "迷雾";
        break;
        case 39:name = "布洛克";
        break;
        case 40:name = "本";
        break;
        case 41:name = "斯蒂夫";
        break;
        case 42:name = "亚历克斯";
        break;
        case 43:name = "西德";
        break;
        case 44:name = "蒂法";
        break;
        case 45:name = "洛依德";
        break;
        case 46:name = "保罗";
        break;
        case 47:name = "西摩";
        break;
        case 48:name = "皮特";
        break;
        case 49:name = "巴雷特";
        break;
    }
    return name;
}

    /// <summary>
    /// Builds a fresh character: all choices reset to 0, a random name, two distinct random traits
    /// and the race 0 stats on screen. It then hides character select, shows the creation menu and
    /// staggers the button animations. The cur* values set here are what LoadGame later saves if
    /// the player presses bCreate.
    /// </summary>
    IEnumerator CreateCharacter()
    {
        curRace = 0;
        curVariant = 0;
        curUniform = 0;
        curAugment = 0;
        curAllegiance = 0;
        curProfession = 0;
        curTrait0 = Random.Range(0,10);
        curTrait1 = Random.Range(0,10);

        curName = GetRandomName();
        txtName[0].text = curName + string.Empty;
        txtName[1].text = txtName[0].text;
        curLevel = 1;
        // The second trait is bumped if it equals the first, then wrapped. For example, 5 and 5
        // gives 6, which wraps to 0, so the pair ends up distinct in every case.
        curTrait0 = Random.Range(0,6);
        curTrait1 = Random.Range(0,6);
        if(curTrait1==curTrait0)
            curTrait1++;
        if(curTrait1>5)
            curTrait1=0;
        // RefreshPrimaryTraits also recomputes curClass and the class texts from the new trait
        // pair.
        RefreshPrimaryTraits();

        txtVariant[0].text = "变形：" + (curVariant+1);
        txtVariant[1].text = txtVariant[0].text;

        // A new array of six zeros. LoadGame saves it as the slot's "pStat0" to "pStat5" keys.
        GameScript.playerBaseStat = new int[6];

        // GetRaceStats returns a new array on each call. raceStat and plyStat are therefore
        // separate arrays, and changing one does not change the other.
        raceStat = GetRaceStats(curRace);

        int[] plyStat = GetRaceStats(curRace);

        // For race 0, {1,0,1,0,0,1} plus 2 each gives the labels 3,2,3,2,2,3.
        for(int i = 0; i < 6; i++)
        {
            txtPlayerStats[i].text = string.Empty + plyStat[i];
            txtPlayerStats[i + 6].text = txtPlayerStats[i].text;
        }

        
        RefreshAllegiance();
        RefreshOrigin();
        
        
        
        
        // The creation beams start at zero y-scale and the button groups at x = -40. The
        // animations played below then move them into place.
        beam[9].transform.localScale = new Vector3(30,0,1);
        beam[10].transform.localScale = new Vector3(30,0,1);
        beam[11].transform.localScale = new Vector3(30,0,1);
        beam[12].transform.localScale = new Vector3(30,0,1);
    
    
        buttonHolder[13].transform.position = new Vector3(-40,0,0);
        buttonHolder[14].transform.position = new Vector3(-40,0,0);
        buttonHolder[15].transform.position = new Vector3(-40,0,0);
        buttonHolder[16].transform.position = new Vector3(-40,0,0);
        buttonHolder[17].transform.position = new Vector3(-40,0,0);
        buttonHolder[18].transform.position = new Vector3(-40,0,0);

        RefreshPlayer();

        menuCharSelect.SetActive(false);
        menuCreateCharacter.SetActive(true);
        beam[9].GetComponent<Animation>().Play();
        beam[10].GetComponent<Animation>().Play();
        beam[11].GetComponent<Animation>().Play();
        beam[12].GetComponent<Animation>().Play();
    
        // Stagger: beams first, then button pairs after 0.1 s, with 0.05 s between later groups.
        yield return new WaitForSeconds(0.1f);
        buttonHolder[13].GetComponent<Animation>().Play();
        buttonHolder[14].GetComponent<Animation>().Play();
        
        yield return new WaitForSeconds(0.05f);
        buttonHolder[15].GetComponent<Animation>().Play();
        buttonHolder[16].GetComponent<Animation>().Play();
        
        yield return new WaitForSeconds(0.05f);
        buttonHolder[17].GetComponent<Animation>().Play();
        yield return new WaitForSeconds(0.05f);
        buttonHolder[18].GetComponent<Animation>().Play();
    }
/// <summary>
/// Loads an existing slot. It saves the audio levels, reads every per-character key under the
/// curChar prefix into the static cur* fields, recomputes raceStat, flushes and starts the scene
/// load. The key names must match the ones LoadGame writes and EraseCharacter clears. Statics
/// survive the level load, so these values stay set once scene 1 is running.
/// </summary>
void LoadCharacter()
    {
     
        int music = (int)musicLevel;
        int sound = (int)soundLevel;
        PlayerPrefs.SetInt("musicLevel",music);
        PlayerPrefs.SetInt("soundLevel",sound);
        
        curName = PlayerPrefs.GetString(curChar + "名称");
        curRace = PlayerPrefs.GetInt(curChar + "种族");
        curVariant = PlayerPrefs.GetInt(curChar + "变形");
        curUniform = PlayerPrefs.GetInt(curChar + "制服");
        curAugment = PlayerPrefs.GetInt(curChar + "扩充");
        curAllegiance = PlayerPrefs.GetInt(curChar + "效忠");
        curProfession = PlayerPrefs.GetInt(curChar + "prof");
        curTrait0 = PlayerPrefs.GetInt(curChar + "trait0");
        curTrait1 = PlayerPrefs.GetInt(curChar + "trait1");
        curLevel = PlayerPrefs.GetInt(curChar + "等级");
        curClass = PlayerPrefs.GetInt(curChar + "级别");

        raceStat = GetRaceStats(curRace);
        print("菜单刷新");
        PlayerPrefs.Flush();
        StartCoroutine(LoadingLevel());
    }

/// <summary>
/// Shows the main menu: resets its three beams and four button groups, deactivates the other menus
/// except the item grid, then plays the beams and the four groups at 0.1, 0.15, 0.2 and 0.25 s.
/// </summary>
IEnumerator MainMenu()
    {
        beam[0].transform.localScale = new Vector3(30,0,1);
        beam[1].transform.localScale = new Vector3(30,0,1);
        beam[2].transform.localScale = new Vector3(30,0,1);
        
        buttonHolder[0].transform.position = new Vector3(-40,0,0);
        buttonHolder[1].transform.position = new Vector3(-40,0,0);
        buttonHolder[2].transform.position = new Vector3(-40,0,0);
        buttonHolder[3].transform.position = new Vector3(-40,0,0);


        // menuStuffSelect is not touched here. Back2 is what closes the item grid.
        menuCharSelect.SetActive(false);
        menuData.SetActive(false);
        menuOptions.SetActive(false);
        menuMain.SetActive(true);
        menuCreateCharacter.SetActive(false);
        beam[0].GetComponent<Animation>().Play();
        beam[1].GetComponent<Animation>().Play();
        beam[2].GetComponent<Animation>().Play();
        
        yield return new WaitForSeconds(0.1f);
        buttonHolder[0].GetComponent<Animation>().Play();
        
        yield return new WaitForSeconds(0.05f);
        buttonHolder[1].GetComponent<Animation>().Play();
        
        yield return new WaitForSeconds(0.05f);
        buttonHolder[2].GetComponent<Animation>().Play();
        
        yield return new WaitForSeconds(0.05f);
        buttonHolder[3].GetComponent<Animation>().Play();


        yield return null;
    }
 /// <summary>
 /// Fills the six slot rows from storage and shows the character select menu. The setup runs inside
 /// try blocks whose catch swallows any exception, so a missing reference does not stop the
 /// animations that follow. The yield statements sit outside those blocks because C# does not allow
 /// yield return inside a try that has a catch clause.
 /// </summary>
 IEnumerator CharSelect()
    {
        try
        {
         beam[5].transform.localScale = new Vector3(30,0,1);
         beam[6].transform.localScale = new Vector3(30,0,1);
         beam[7].transform.localScale = new Vector3(30,0,1);
         beam[8].transform.localScale = new Vector3(30,0,1);
        
         buttonHolder[6].transform.position = new Vector3(-40,0,0);
         buttonHolder[7].transform.position = new Vector3(-40,0,0);
         buttonHolder[8].transform.position = new Vector3(-40,0,0);
         buttonHolder[9].transform.position = new Vector3(-40,0,0);
         buttonHolder[10].transform.position = new Vector3(-40,0,0);
         buttonHolder[11].transform.position = new Vector3(-40,0,0);
         buttonHolder[12].transform.position = new Vector3(-40,0,0);
         menuDeleteChar.SetActive(false);
         }
         catch{}
    try
    {

        // Each slot 0 to 5 is shown filled or empty according to its "isChar" key.
        for(int i = 0;i<6;i++)
            {
                int isChar = PlayerPrefs.GetInt(i + "isChar");
                if(isChar>0)
                {
                    // The label is the stored name, then "等级" and the level from GetPlayerLevel.
                    // For example, 50 exp shows level 3.
                    txtCharName[i].text = PlayerPrefs.GetString(i + "名称") + "等级" + GetPlayerLevel(PlayerPrefs.GetInt(i + "exp"));
                    txtCharName[i].color = Color.yellow;
                    buttonDelete[i].SetActive(true);
                    charIcon[i].SetActive(true);

                    // The empty string makes the key a text join, not a sum, so slot 1 reads
                    // "138id" rather than "39id". A head id of 0 falls back to the augment
                    // material.
                    int head = PlayerPrefs.GetInt(i + "" + 38 + "id");
                    charIcon[i].GetComponent<Renderer>().material = Resources.Load("r/r" + PlayerPrefs.GetInt(i + "种族") + "v" + PlayerPrefs.GetInt(i + "变形")) as Material;
                    if(head==0)
                    charIcon2[i].GetComponent<Renderer>().material = Resources.Load("aug/aug" + PlayerPrefs.GetInt(i + "扩充")) as Material;
                    else
                    charIcon2[i].GetComponent<Renderer>().material = Resources.Load("h/h" + head) as Material;
                    charIcon3[i].GetComponent<Renderer>().material = Resources.Load("aug/proff" + PlayerPrefs.GetInt(i + "prof")) as Material;
                    
                    txtCharName[i + 6].text = txtCharName[i].text;
                }
                else
                {
                    // An empty slot shows "空" in white and hides its delete button and head icon.
                    txtCharName[i].text = "空";
                    txtCharName[i].color = Color.white;
                    txtCharName[i + 6].text = txtCharName[i].text;
                    buttonDelete[i].SetActive(false);
                    charIcon[i].SetActive(false);
                }
            }
            menuMain.SetActive(false);
    
        menuCharSelect.SetActive(true);
    
         beam[5].GetComponent<Animation>().Play();
         beam[6].GetComponent<Animation>().Play();
         beam[7].GetComponent<Animation>().Play();
         beam[8].GetComponent<Animation>().Play();}
     catch{}

    yield return new WaitForSeconds(0.1f);
         buttonHolder[6].GetComponent<Animation>().Play();
         buttonHolder[7].GetComponent<Animation>().Play();
    
    yield return new WaitForSeconds(0.1f);
         buttonHolder[8].GetComponent<Animation>().Play();
         buttonHolder[9].GetComponent<Animation>().Play();
    
    yield return new WaitForSeconds(0.1f);
         buttonHolder[10].GetComponent<Animation>().Play();
         buttonHolder[11].GetComponent<Animation>().Play();
    
    yield return new WaitForSeconds(0.1f);
         buttonHolder[12].GetComponent<Animation>().Play();

    yield return null;
    }
/// <summary>
/// Each level-up raises the next threshold by 20 plus a running bonus of 3 × level. The thresholds
/// are 10 (level 2), 36 (level 3), 71 (level 4) and 118 (level 5). For example, exp 40 passes 10
/// and 36 but not 71, so the result is 3. Exp below 10, including negatives, gives level 1.
/// </summary>
int GetPlayerLevel(int playerExp)
    {
       int level = 1;
        int baseXP = 10;
        int previousBaseXP = 0;
        int bonusXP = 0;
        while (playerExp >= baseXP){
            level ++;
            previousBaseXP = baseXP;
            bonusXP += level*3;
            baseXP = previousBaseXP + 20 + bonusXP;
        }

        return level;
    }

/// <summary>
/// Opens the data menu. Both click counters and their labels reset, so a half-finished three-click
/// sequence does not carry over between visits. The warning objects are hidden until the first
/// click.
/// </summary>
IEnumerator Data()
    {

        shipCounter = 0;
        deleteCounter = 0;
        txtDeleteData[0].text = "删除所有数据";
        txtDeleteData[1].text = "删除所有数据";

        txtResetShip[0].text = "重置飞船";
        txtResetShip[1].text = "重置飞船";

        warning0.SetActive(false);
        warning1.SetActive(false);;
        beam[3].transform.localScale = new Vector3(30,0,1);
        buttonHolder[4].transform.position = new Vector3(-40,0,0);
        menuMain.SetActive(false);
        menuData.SetActive(true);
        beam[3].GetComponent<Animation>().Play();
        yield return new WaitForSeconds(0.1f);
         buttonHolder[4].GetComponent<Animation>().Play();

    yield return null;
    }

/// <summary>
/// Moves the tooltip to a fixed local position and shows the stat name for the given id, 1 to 6.
/// The trait buttons call it with trait + 1, so trait 0 shows stat 1.
/// </summary>
void HoverStat(int slot)
{
    
    hoverItem.transform.localPosition = new Vector3(5,-4,-4.55f);
    txtHoverStat[0].text = string.Empty + GetStatInfo(slot);
    txtHoverStat[1].text = txtHoverStat[0].text;
    hoverItem.SetActive(true);
}

/// <summary>
/// Ids 1 to 6 map to stat names. Any other id, including 0, gives an empty string.
/// </summary>
string GetStatInfo(int id)
        {
            string statMessage = string.Empty;
            switch(id)
            {
                case 1: statMessage = "体力";break;
                case 2: statMessage = "力量";break;
                case 3: statMessage = "敏捷";break;
                case 4: statMessage = "技巧";break;
                case 5: statMessage = "魔法";break;
                case 6: statMessage = "信仰";break;
                    
            }
            return statMessage;
    
        }
     
     
    /// <summary>
    /// Opens the options menu with its single beam and button group.
    /// </summary>
    IEnumerator Options()
    {
        beam[4].transform.localScale = new Vector3(30,0,1);
        buttonHolder[5].transform.position = new Vector3(-40,0,0);
        menuMain.SetActive(false);
        menuOptions.SetActive(true);
        beam[4].GetComponent<Animation>().Play();
        yield return new WaitForSeconds(0.1f);
         buttonHolder[5].GetComponent<Animation>().Play();

    yield return null;
    }

     /// <summary>
     /// Saves the audio levels, flushes, asks fadeObj to run fadeOut3, waits 0.3 s for the fade and
     /// then quits. This differs from bQuit, which quits immediately without flushing.
     /// </summary>
     IEnumerator Quit()
    {
        int music = (int)musicLevel;
        int sound = (int)soundLevel;
        PlayerPrefs.SetInt("musicLevel",music);
        PlayerPrefs.SetInt("soundLevel",sound);
        print("菜单刷新");
        PlayerPrefs.Flush();
        fadeObj.SendMessage("fadeOut3");
        yield return new WaitForSeconds(0.3f);
        Application.Quit();
    }
    /// <summary>
    /// Goes back by re-running MainMenu, which hides the data, options, character select and
    /// creation menus.
    /// </summary>
    IEnumerator Back()
    {
        StartCoroutine(MainMenu());
    yield return null;
    }
    /// <summary>
    /// Closes the item grid and rewrites the stat labels from curRace, so a race picked in the grid
    /// shows on the main creation panel.
    /// </summary>
    IEnumerator Back2()
    {
        
        int[] plyStat = GetRaceStats(curRace);
        for(int i = 0; i < 6; i++)
        {
            txtPlayerStats[i].text = string.Empty + plyStat[i];
            txtPlayerStats[i + 6].text = txtPlayerStats[i].text;
        }
        menuStuffSelect.SetActive(false);

    yield return null;
    }

    /// <summary>
    /// GetRaceStats adds 2 to every value, so subtracting 2 recovers the race's own bonus. Only
    /// positive bonuses are shown, with a "+". For example, race 2 gives {3,4,2,2,2,2}, then
    /// {1,2,0,0,0,0}, shown as "+1", "+2" and four blanks. The value 99 marks a locked entry and
    /// clears all labels.
    /// </summary>
    void RefreshRaceStats(int a)
    {
        if(a!=99)
        {
        int[] plyStat = GetRaceStats(a);
            for(int i = 0; i < 6; i++)
            {
                plyStat[i] = plyStat[i] - 2;
            if(plyStat[i]>0)
            {
                txtRaceStats[i].text = "+" + plyStat[i];
                txtRaceStats[i+6].text = txtRaceStats[i].text;
            }
            else
            {
                txtRaceStats[i].text = string.Empty;
                txtRaceStats[i+6].text = string.Empty;
            }
            }
        }
        else
        {
            for(int i = 0; i < 6; i++)
            {
                txtRaceStats[i].text = string.Empty;
                txtRaceStats[i+6].text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Opens the race grid: sets mode 0, loads the race backdrop material, shows the bonuses for
    /// curRace, covers locked cells, activates the grid and fills the info panel for raceSelected.
    /// </summary>
    IEnumerator SelectRace()
    {
        print("选择种族");
        stuffSelecting = 0;
        menuStuff.GetComponent<Renderer>().material = Resources.Load("mat/mRace") as Material;
        RefreshRaceStats(curRace);
        
        
        // A cell's cover is shown when the race's unlock value is 0 and hidden for any other
        // value.
        for(int i = 0; i < 36; i++)
        {
            if(unlockedRace[i]==0)
                box[i].GetComponent<Renderer>().enabled = true;
            else
            box[i].GetComponent<Renderer>().enabled = false;
        }
print("ya " + menuStuffSelect.activeSelf);
        menuStuffSelect.SetActive(true);
        print("ya" + menuStuffSelect.activeSelf);
                RefreshStuffSelect(raceSelected);
    yield return null;
    }

    /// <summary>
    /// Opens the augment grid in mode 1 and puts the chosen marker on the current augment's cell.
    /// </summary>
    IEnumerator SelectAugment()
    {
        stuffSelecting = 1;
        menuStuff.GetComponent<Renderer>().material = Resources.Load("mat/mUpgrade") as Material;
                
        for(int i = 0; i < 36; i++)
        {
            // Unlike the race grid, this test is exactly 1. Any other stored value keeps the cover
            // shown.
            if(unlockedAugment[i]==1)
                box[i].GetComponent<Renderer>().enabled = false;
            else
                box[i].GetComponent<Renderer>().enabled = true;
        }    
        stuffChosen.transform.position = new Vector3(box[curAugment].transform.position.x,box[curAugment].transform.position.y,-3);
        menuStuffSelect.SetActive(true);
        RefreshStuffSelect(upgradeSelected);
    yield return null;
    }

    /// <summary>
    /// Opens the uniform grid in mode 2 and puts the chosen marker on the current uniform's cell.
    /// </summary>
    IEnumerator SelectUniform()
    {
        stuffSelecting = 2;
        menuStuff.GetComponent<Renderer>().material = Resources.Load("mat/mUniform") as Material;
                
        for(int i = 0; i < 36; i++)
        {
            if(unlockedUniform[i]==1)
                box[i].GetComponent<Renderer>().enabled = false;
            else
                box[i].GetComponent<Renderer>().enabled = true;
            
            
        }
 // The marker keeps the cell's x and y but is drawn at z = -3, in front of the grid.
 stuffChosen.transform.position = new Vector3(box[curUniform].transform.position.x,box[curUniform].transform.position.y,-3);
               
        menuStuffSelect.SetActive(true);
        RefreshStuffSelect(uniformSelected);
    yield return null;
    }

    /// <summary>
    /// Fills the info panel for item a in the open grid. Unlocked items show their own name and
    /// description. Locked items show the entries for id 99, which is "???" for races and an empty
    /// string for augments and uniforms. The unlock hint always uses the real index, so a locked
    /// item still tells the player how to unlock it.
    /// </summary>
    void RefreshStuffSelect(int a)
    {
        if(stuffSelecting == 0)
        {
            // a comes from a grid cell's name or a cur* field, and it must be within the unlock
            // array's bounds.
            if(unlockedRace[a] > 0)
            {
                
            stuffName[0].text = GetRaceName(a);
            stuffName[1].text = stuffName[0].text;
            stuffDesc[0].text = GetRaceDesc(a);
            stuffDesc[1].text = stuffDesc[0].text;
            stuffUnlock[0].text = GetRaceUnlock(a);
            stuffUnlock[1].text = stuffUnlock[0].text;
            RefreshRaceStats(a);
            }
            else
            {
            stuffName[0].text = GetRaceName(99);
            stuffName[1].text = stuffName[0].text;
            stuffDesc[0].text = GetRaceDesc(99);
            stuffDesc[1].text = stuffDesc[0].text;
            stuffUnlock[0].text = GetRaceUnlock(a);
            stuffUnlock[1].text = stuffUnlock[0].text;
            RefreshRaceStats(99);
            }
        }
        else if(stuffSelecting == 1)
        {
            // Augments carry no stat bonuses, so all twelve bonus labels are cleared.
            for(int i = 0; i < 6; i++)
            {
                txtRaceStats[i].text = string.Empty;
                txtRaceStats[i + 6].text = txtRaceStats[i].text;
            }
                if(unlockedAugment[a] > 0)
                {
                        stuffName[0].text = GetAugmentName(a);
                        stuffName[1].text = stuffName[0].text;
                        stuffDesc[0].text = GetAugmentDesc(a);
                        stuffDesc[1].text = stuffDesc[0].text;
                        stuffUnlock[0].text = GetAugmentUnlock(a);
                        stuffUnlock[1].text = stuffUnlock[0].text;
                    txtRaceStats[0].text = string.Empty;
                    txtRaceStats[1].text = txtRaceStats[0].text;
                }
                else
                {
                    stuffName[0].text = GetAugmentName(99);
                    stuffName[1].text = stuffName[0].text;
                    stuffDesc[0].text = GetAugmentDesc(99);
                    stuffDesc[1].text = stuffDesc[0].text;
                    stuffUnlock[0].text = GetAugmentUnlock(a);
                    stuffUnlock[1].text = stuffUnlock[0].text;
                    txtRaceStats[0].text = string.Empty;
                    txtRaceStats[1].text = txtRaceStats[0].text;
                }
        }
        else
            {
                // Uniforms carry no stat bonuses either. The twelve labels are cleared after the
                // texts are set.
                if(unlockedUniform[a] > 0)
                {
                    
                        stuffName[0].text = GetUniformName(a);
                        stuffName[1].text = stuffName[0].text;
                        stuffDesc[0].text = GetUniformDesc(a);
                        stuffDesc[1].text = stuffDesc[0].text;
                        stuffUnlock[0].text = GetUniformUnlock(a);
                        stuffUnlock[1].text = stuffUnlock[0].text;
                    
                }
                else
                {
                        stuffName[0].text = GetUniformName(99);
                        stuffName[1].text = stuffName[0].text;
                        stuffDesc[0].text = GetUniformDesc(99);
                        stuffDesc[1].text = stuffDesc[0].text;
                        stuffUnlock[0].text = GetUniformUnlock(a);
                        stuffUnlock[1].text = stuffUnlock[0].text;
                }
                for(int i = 0; i < 6; i++)
            {
                txtRaceStats[i].text = string.Empty;
                txtRaceStats[i + 6].text = txtRaceStats[i].text;
            }
            txtRaceStats[0].text = string.Empty;
            txtRaceStats[1].text = txtRaceStats[0].text;
            }
            
    }

    /// <summary>
    /// Commits a new character to slot curChar. It marks the slot used, writes the audio levels and
    /// every cur* field under slot-prefixed keys, saves the six base stats, recomputes raceStat,
    /// flushes and starts the scene load. The key names here must stay in step with LoadCharacter,
    /// CharSelect and EraseCharacter.
    /// </summary>
    void LoadGame()
    {
        int music = (int)musicLevel;
        
        int sound = (int)soundLevel;
        PlayerPrefs.SetInt(curChar + "isChar", 1);
        
        PlayerPrefs.SetInt("musicLevel",music);
        PlayerPrefs.SetInt("soundLevel",sound);
        
        PlayerPrefs.SetString(curChar + "名称",curName);
        PlayerPrefs.SetInt(curChar + "种族",curRace);
        PlayerPrefs.SetInt(curChar + "变形",curVariant);
        PlayerPrefs.SetInt(curChar + "制服",curUniform);
        PlayerPrefs.SetInt(curChar + "扩充",curAugment);
        PlayerPrefs.SetInt(curChar + "效忠",curAllegiance);
        PlayerPrefs.SetInt(curChar + "prof",curProfession);
        PlayerPrefs.SetInt(curChar + "trait0",curTrait0);
        PlayerPrefs.SetInt(curChar + "trait1",curTrait1);
        PlayerPrefs.SetInt(curChar + "等级",curLevel);
        PlayerPrefs.SetInt(curChar + "级别",curClass);
                
                int i = 0;
        
                // Keys run from "{slot}pStat0" to "{slot}pStat5". GameScript.playerBaseStat must
                // hold at least six values by this point, which CreateCharacter arranges.
                for(i=0; i<6; i++)
                {
                    PlayerPrefs.SetInt(curChar + "pStat" + i,GameScript.playerBaseStat[i]);
                }
        
        raceStat = GetRaceStats(curRace);
        
        print("菜单刷新");
        PlayerPrefs.Flush();
       StartCoroutine(LoadingLevel());
    }

    /// <summary>
    /// Loads scene build index 1 once: the flag blocks repeat calls, fadeObj receives fadeOut3, and
    /// the load waits 0.3 s for the fade.
    /// </summary>
    IEnumerator LoadingLevel()
    {
        if(!loadingLevel)
        {
            loadingLevel = true;
            
            fadeObj.SendMessage("fadeOut3");
            yield return new WaitForSeconds(0.3f);
            Application.LoadLevel(1);
        }
    }

    /// <summary>
    /// Loads each trait icon material from the "特质/特质{id}" resource path, then recomputes the class
    /// from the pair.
    /// </summary>
    void RefreshPrimaryTraits()
    {
        traitObj0.GetComponent<Renderer>().material = Resources.Load("特质/特质" + curTrait0) as Material;
        traitObj1.GetComponent<Renderer>().material = Resources.Load("特质/特质" + curTrait1) as Material;
        RefreshClass();
    }

    /// <summary>
    /// Maps the unordered pair of distinct traits 0 to 5 to one of the 15 classes. Pairs are
    /// numbered in order (0,1)=0, (0,2)=1 … (1,2)=5 … (4,5)=14, so traits 3 and 1 give class 6. The
    /// bool &amp; evaluates both sides but gives the same result as &amp;&amp;. Equal or
    /// out-of-range traits match no branch and leave curClass at 0.
    /// </summary>
    void RefreshClass()
    {
        txtClass[0].gameObject.GetComponent<Animation>().Play();
        curClass = 0;
        if((curTrait0==0&curTrait1==1)||(curTrait0==1&curTrait1==0))
        curClass = 0;
        else if((curTrait0==0&curTrait1==2)||(curTrait0==2&curTrait1==0))
        curClass = 1;
        else if((curTrait0==0&curTrait1==3)||(curTrait0==3&curTrait1==0))
        curClass = 2;
        else if((curTrait0==0&curTrait1==4)||(curTrait0==4&curTrait1==0))
        curClass = 3;
        else if((curTrait0==0&curTrait1==5)||(curTrait0==5&curTrait1==0))
        curClass = 4;
        else if((curTrait0==1&curTrait1==2)||(curTrait0==2&curTrait1==1))
        curClass = 5;
        else if((curTrait0==1&curTrait1==3)||(curTrait0==3&curTrait1==1))
        curClass = 6;
        else if((curTrait0==1&curTrait1==4)||(curTrait0==4&curTrait1==1))
        curClass = 7;
        else if((curTrait0==1&curTrait1==5)||(curTrait0==5&curTrait1==1))
        curClass = 8;
        else if((curTrait0==2&curTrait1==3)||(curTrait0==3&curTrait1==2))
        curClass = 9;
        else if((curTrait0==2&curTrait1==4)||(curTrait0==4&curTrait1==2))
        curClass = 10;
        else if((curTrait0==2&curTrait1==5)||(curTrait0==5&curTrait1==2))
        curClass = 11;
        else if((curTrait0==3&curTrait1==4)||(curTrait0==4&curTrait1==3))
        curClass = 12;
        else if((curTrait0==3&curTrait1==5)||(curTrait0==5&curTrait1==3))
        curClass = 13;
        else if((curTrait0==4&curTrait1==5)||(curTrait0==5&curTrait1==4))
        curClass = 14;
        // The class ids here share their numbering with GetClassName and GetClassDesc.
        txtClass[0].text = GetClassName(curClass);
        txtClass[1].text = txtClass[0].text;
        txtClassD[0].text = GetClassDesc(curClass);
        txtClassD[1].text = txtClassD[0].text;
    }

    /// <summary>
    /// Steps the first trait forward with wrap 5→0, skipping the second trait. Trace with trait0 =
    /// 4 and trait1 = 5: 4 becomes 5, which equals the other, so 6, which wraps to 0. With trait0 =
    /// 5 and trait1 = 0: 6 wraps to 0, which equals the other, so 1. The repeated checks cover a
    /// skip that lands past 5.
    /// </summary>
    void NextTrait0()
    {
        traitObj0.GetComponent<Animation>().Play();
        curTrait0 ++;
        if(curTrait0>5)
        curTrait0 = 0;
        if(curTrait0 == curTrait1)
        curTrait0++;
        if(curTrait0>5)
        curTrait0 = 0;
        if(curTrait0 == curTrait1)
        curTrait0++;
        RefreshPrimaryTraits();
    }
    /// <summary>
    /// Same stepping for the second trait, skipping the first, with the same wrap and repeated
    /// checks.
    /// </summary>
    void NextTrait1()
    {
        traitObj1.GetComponent<Animation>().Play();
        curTrait1 ++;
        if(curTrait1>5)
            curTrait1 = 0;
        if(curTrait1 == curTrait0)
        curTrait1++;
        if(curTrait1>5)
            curTrait1 = 0;
        if(curTrait0 == curTrait1)
            curTrait1++;
        RefreshPrimaryTraits();
    }
    /// <summary>
    /// Steps the first trait backward with wrap 0→5, skipping the second. For example, trait0 = 0
    /// and trait1 = 5: -1 wraps to 5, which equals the other, so 4.
    /// </summary>
    void PrevTrait0()
    {
        traitObj0.GetComponent<Animation>().Play();
        curTrait0 --;
        if(curTrait0 < 0)
        curTrait0 = 5;
        if(curTrait0 == curTrait1)
        curTrait0--;
        if(curTrait0 < 0)
        curTrait0 = 5;
        if(curTrait0 == curTrait1)
        curTrait0--;
        RefreshPrimaryTraits();
    }
     /// <summary>
     /// Backward stepping for the second trait, skipping the first, with wrap 0→5.
     /// </summary>
     void PrevTrait1()
    {
        traitObj1.GetComponent<Animation>().Play();
        curTrait1 --;
        if(curTrait1 < 0)
            curTrait1 = 5;
        if(curTrait1 == curTrait0)
        curTrait1--;
        if(curTrait1 < 0)
            curTrait1 = 5;
        if(curTrait0 == curTrait1)
        curTrait1--;
        RefreshPrimaryTraits();
    }

    /// <summary>
    /// Cycles the head variant forward through 0 to unlockedRace[curRace] - 1. With 3 unlocked
    /// variants the sequence is 0, 1, 2, 0. With 1 variant it stays at 0. Only the head material
    /// and the variant label are refreshed.
    /// </summary>
    void SelectVariant()
    {
        
        if(curVariant < unlockedRace[curRace] - 1)
            curVariant ++;
        else
            curVariant = 0;
        txtVariant[0].text = "变形：" + (curVariant+1);
        txtVariant[1].text = txtVariant[0].text;
        playerHead.GetComponent<Renderer>().material = Resources.Load("r/r" + curRace + "v" + curVariant) as Material;
    }
    /// <summary>
    /// Backward cycle. From 0 it wraps to the last unlocked variant, so it relies on
    /// unlockedRace[curRace] being at least 1, which ChooseStuff requires before it accepts a race.
    /// </summary>
    void SelectPrevVariant()
    {
        
        if(curVariant > 0)
            curVariant --;
        else
            curVariant = unlockedRace[curRace] - 1;
        txtVariant[0].text = "变形：" + (curVariant+1);
        txtVariant[1].text = txtVariant[0].text;
        playerHead.GetComponent<Renderer>().material = Resources.Load("r/r" + curRace + "v" + curVariant) as Material;
    }

    
    /// <summary>
    /// Clears the "船只" and "墙" keys. Then, for every slot whose "生存时间" is above 0, it sets item ids
    /// of 2000 or more in indices 0 to 41 to 0, and does the same for storage indices 0 to 359. It
    /// waits one frame, flushes and quits. Ids below 2000 are left unchanged.
    /// </summary>
    IEnumerator WipeShip()
    {
        PlayerPrefs.SetInt("船只",0);
        PlayerPrefs.SetInt("墙",0);
        for(int j = 0; j < 6; j++)
        {
            if(PlayerPrefs.GetInt(j + "生存时间")>0)
            {
                for(int i = 0; i < 42; i++)
                {
                    // Keys join slot and index as text, so slot 0 index 12 is "012id".
                    if(PlayerPrefs.GetInt(j + "" + i + "id")>=2000)
                PlayerPrefs.SetInt(j + "" + i + "id",0);
                }
            }
        }
        for(int i = 0;i < 360;i++)
        {
            if(PlayerPrefs.GetInt("storage" + i + "id")>=2000)
            PlayerPrefs.SetInt("storage" + i + "id",0);
        }
        yield return null;
        PlayerPrefs.Flush();
        Application.Quit();
    }

    /// <summary>
    /// Each click raises the count and shows it on the button, for example "重置飞船2...". The third
    /// click starts WipeShip.
    /// </summary>
    void ShipCounter()
    {
        shipCounter++;
        warning1.SetActive(true);
        txtResetShip[0].text = "重置飞船" + shipCounter + "...";
        txtResetShip[1].text = "重置飞船" + shipCounter + "...";
        if(shipCounter >= 3)
        {
            StartCoroutine(WipeShip());
            shipCounter=0;
        }
    }

    /// <summary>
    /// The third click deletes every stored key, sets "musicInit" back to 0 so the next Init
    /// applies the default audio levels, flushes and quits. Earlier clicks only show the warning
    /// and the count.
    /// </summary>
    void DeleteDataCounter()
    {
        deleteCounter++;
        warning0.SetActive(true);
        txtDeleteData[0].text = "删除所有数据" + deleteCounter + "...";
        txtDeleteData[1].text = "删除所有数据" + deleteCounter + "...";
        if(deleteCounter >= 3)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("musicInit",0);
            PlayerPrefs.Flush();
            PlayerPrefs.SetInt("musicInit",0);
            Application.Quit();
        }
    }

    /// <summary>
    /// Blinks the prompt every 0.1 s while enteringName is true, and leaves it hidden once typing
    /// ends.
    /// </summary>
    IEnumerator EnteringName()
    {
        while(enteringName)
        {
            enterNameObj.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            enterNameObj.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.1f);
        }
        enterNameObj.gameObject.SetActive(false);
        yield return null;
    }

    /// <summary>
    /// Applies a grid click to the open grid: race, augment or uniform. A locked pick changes
    /// nothing but still plays the click and refreshes the preview. Picking a race resets the
    /// variant to 0, since the new race may have fewer variants.
    /// </summary>
    void ChooseStuff(int a)
    {
        // soundLevel is a float, so dividing by 10 gives a volume scale from 0.0 to 1.0, for
        // example 4 → 0.4.
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/CLICK1"),soundLevel/10);
        if(stuffSelecting==0)
        {
            if(unlockedRace[a] > 0)
            {
                curRace = a;
                stuffChosen.transform.position = new Vector3(box[a].transform.position.x,box[a].transform.position.y,-3);
                curVariant = 0;
            }
        }
        else if(stuffSelecting==1)
        {
            
            if(unlockedAugment[a] > 0)
            {
            curAugment = a;
            stuffChosen.transform.position = new Vector3(box[a].transform.position.x,box[a].transform.position.y,-3);
            }


        }
        else
        {
            if(unlockedUniform[a] > 0)
            {
                curUniform = a;
                stuffChosen.transform.position = new Vector3(box[a].transform.position.x,box[a].transform.position.y,-3);
            }
        }

        RefreshPlayer();
    }
    /// <summary>
    /// The order each frame is: mouse ray, the debug randomiser, name typing, hover handling,
    /// Cancel, left click, right click. Hover runs before the clicks, so a click is handled after
    /// the panel has already updated for the cell under the mouse.
    /// </summary>
    void Update()
    {
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        // Only when GameScript.debugMode is set: Z randomises race and uniform (0 to 23), variant
        // (0 to 2) and, one time in three, the augment (0 to 23, otherwise 0). Unlock flags are
        // not checked.
        if (Input.GetKeyDown(KeyCode.Z) && GameScript.debugMode)
            {
                if(Random.Range(0,3)==0)
                curAugment = Random.Range(0,24);
                else
                curAugment = 0;
                curUniform = Random.Range(0,24);
                curRace = Random.Range(0,24);
                curVariant = Random.Range(0,3);
        
        RefreshPlayer();
            }
        
        // Typed characters come from Input.inputString. Backspace removes the last character,
        // Enter or Return ends typing, and any other character is appended while the name is under
        // 13 characters, so 13 is the most it can reach. curName is updated after every character.
        if (enteringName)
             {
                string inputStr;
                char inputKey;
                inputStr = Input.inputString;
                int i = 0;
                for (i=0; i < inputStr.Length; i++)
                {
                    inputKey = inputStr[i];
                    // "\b"[0] is the backspace character, and "\n"[0] and "\r"[0] below are line
                    // feed and carriage return.
                    if (inputKey == "\b"[0])
                    {
                        if (txtName[0].text.Length != 0) {
                            txtName[0].text = txtName[0].text.Substring(0, txtName[0].text.Length - 1);
                        }
                    }
                else if (inputKey == "\n"[0] || inputKey == "\r"[0]) {
                            enteringName = false;
                            curName = txtName[0].text;
                        } else {
                            if (txtName[0].text.Length < 13) {
                                txtName[0].text += inputKey; }
                    }
                    txtName[1].text = txtName[0].text;
                    curName = txtName[0].text;
                }
        }

        

        // Hover handling uses a ray 10 units long. Layer 22 is the item grid, layer 16 holds stat
        // objects, the two trait buttons show their stat, and anything else resets the hover
        // state.
        if(Physics.Raycast(ray,out hit,10.0f))
        {

                if(hit.transform.gameObject.layer == 22)
                {
                    colliderTriggered = false;
                    if(hit.transform.gameObject.name!=targetN)
                    {
                        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/hover"),soundLevel/10);
                        // A layer-22 object's name must be an integer index within the unlock
                        // arrays. int.Parse throws on any other name.
                        RefreshStuffSelect(int.Parse(hit.transform.gameObject.name));
                        stuffHover.transform.position = new Vector3(hit.transform.position.x,hit.transform.position.y,-3);
                        targetN=hit.transform.gameObject.name;
    
                    }
                }
                    
                
                else if(hit.transform.gameObject.layer == 16)
                {
                    if(hit.transform.gameObject.tag=="stat")
                    {
                        // Objects tagged "stat" must be named 1 to 6 to map to a stat name in
                        // GetStatInfo.
                        HoverStat(int.Parse(hit.transform.gameObject.name));
                    }
                    else
                    {
                        hoverItem.SetActive(false);
                    }
                }
        
                else if(hit.transform.gameObject.name=="bTrait0")
                {
                        HoverStat(curTrait0 + 1);
                }

                else if(hit.transform.gameObject.name=="bTrait1")
                {
                        HoverStat(curTrait1 + 1);
                }

        else
        {
                    // Hover is forgotten, the marker is pushed behind the scene at z = -100 and
                    // the tooltip hides. Then, once per exit from the grid, the panel shows the
                    // item currently selected in the open grid.
                    targetN = string.Empty;
                    stuffHover.transform.position = new Vector3(hit.transform.position.x,hit.transform.position.y,-100);
                    hoverItem.SetActive(false);

                
                if(stuffSelecting == 0 && !colliderTriggered)
                {
                    colliderTriggered = true;
                    RefreshStuffSelect(curRace);
                }
                else if(stuffSelecting == 1 && !colliderTriggered)
                {
                    colliderTriggered = true;
                    RefreshStuffSelect(curAugment);
                }
                else if(stuffSelecting == 2 && !colliderTriggered)
                {
                    colliderTriggered = true;
                    RefreshStuffSelect(curUniform);
                }

                
        }

        }
        else
        {
            // When the ray hits nothing, only the race grid returns the panel to the current
            // selection.
            hoverItem.SetActive(false);
            if(stuffSelecting == 0 && !colliderTriggered)
            {
                colliderTriggered = true;
                RefreshStuffSelect(curRace);
            }
        }

        // Cancel does nothing on the main menu. Anywhere else it closes the item grid if that is
        // open, and otherwise returns to the main menu.
        if(Input.GetButtonDown("Cancel") && !menuMain.activeSelf)
        {
                if(menuStuffSelect.activeSelf)
                {
                    StartCoroutine(Back2());
                    GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/back"),soundLevel/10);
                }
                else
                {
                    StartCoroutine(Back());
                    GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/back"),soundLevel/10);
                }
                
        }

            // Left click: a grid cell is chosen at once. Otherwise, a click on enterName starts
            // typing and clears the name field, a click on any other object stops typing, and then
            // the object name is looked up in the button switch. A click on empty space also stops
            // typing.
            if(Input.GetMouseButtonDown(0))
            {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                if(Physics.Raycast(ray,out hit,10.0f))
                {
                    
                    if(hit.transform.gameObject.layer == 22)
                    {
                        ChooseStuff(int.Parse(hit.transform.gameObject.name));
                    }
                    else
                    {
                        if(hit.transform.gameObject.name == "enterName" && !enteringName)
                        {
                            enteringName = true;
                            txtName[0].text = string.Empty;
                            txtName[1].text = txtName[0].text;
                            StartCoroutine(EnteringName());
                        }
                    else
                    {
                        enteringName = false;

                    }

                // Button names must match these strings exactly. An object not listed here does
                // nothing beyond ending name entry.
                switch(hit.transform.gameObject.name)
                    {
                        // Wipes every stored key and quits in a single click, while bDelData2
                        // needs three clicks.
                        case "bKILL":
                            PlayerPrefs.DeleteAll();
                            Application.Quit();
                        break;
                        case "bPlay":
                            StartCoroutine(CharSelect());
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
        
                        break;
        
                        case "bData":
                            StartCoroutine(Data());
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        
                        case "bOptions":
                            StartCoroutine(Options());
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        case "bDelData2":
                            DeleteDataCounter();
                        break;
                        case "bResetShip":
                            ShipCounter();
                        break;
                        // This quit path flushes settings and fades out first, while bQuit below
                        // calls Application.Quit at once.
                        case "退出":
                            StartCoroutine(Quit());
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        //CORNER BUTTONS
                        case "bBack":
                            StartCoroutine(Back());
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/back"),soundLevel/10);
                        break;
        
                        case "bBack2":
                            StartCoroutine(Back2());
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/back"),soundLevel/10);
                        break;
        
                        //CUSTOMISE CHARACTER:
                        case "bVariant":
                            SelectVariant();
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
    
                        case "bRace":
                            print("hitrace");
                            StartCoroutine(SelectRace());
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                            stuffSelected = 0;
                        break;
        
                        case "bAugment":
                            StartCoroutine(SelectAugment());
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
        
                        case "bUniform":
                            StartCoroutine(SelectUniform());
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;

                        // A new character is saved with startingGear 0. This differs from
                        // SelectCharacter, which sets 1 for loaded slots.
                        case "bCreate":
                            newchar = true;
                            GameScript.startingGear = 0;
                            LoadGame();
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;

                        // Slot buttons bs0 to bs5 pass their digit as the slot index.
                        case "bs0":
                            SelectCharacter(0);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        case "bs1":
                            SelectCharacter(1);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        case "bs2":
                            SelectCharacter(2);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        case "bs3":
                            SelectCharacter(3);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        case "bs4":
                            SelectCharacter(4);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        case "bs5":
                            SelectCharacter(5);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        // Left click adds one and then resets anything above 0 to 0, so
                        // curAllegiance stays 0. The flag animation and refresh still run.
                        case "bFlag":
                            ClickBurst();
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/phe"),soundLevel/10);
                            allegianceFlag.GetComponent<Animation>().Play();
                            curAllegiance++;
                            if(curAllegiance > 0)
                                curAllegiance = 0;
                            RefreshAllegiance();
                        break;
                        // Left click toggles the profession between 0 and 1.
                        case "bProf":
                            ClickBurst();
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/phe"),soundLevel/10);
                            professionFlag.GetComponent<Animation>().Play();
                            curProfession++;
                            if(curProfession > 1)
                                curProfession = 0;
                            RefreshProfession();
                        break;
                        case "bTrait0":
                            NextTrait0();
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        case "bTrait1":
                            NextTrait1();
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        // The del0 to del5 buttons only open the confirmation box for their slot.
                        // The keys are cleared when delYes calls EraseCharacter.
                        case "del0":
                            DeleteCharacter(0);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        case "del1":
                            DeleteCharacter(1);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        case "del2":
                            DeleteCharacter(2);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        case "del3":
                            DeleteCharacter(3);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        case "del4":
                            DeleteCharacter(4);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        case "del5":
                            DeleteCharacter(5);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        
                        case "delYes":
                            EraseCharacter(deletingChar);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        // Cancelling clears deletingChar back to 0.
                        case "delNo":
                            menuDeleteChar.SetActive(false);
                            deletingChar = 0;
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        
                        case "bQuit":
                            Application.Quit();
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        
                        // These three buttons open external pages in the browser. They appear only
                        // in the left-click switch.
                        case "bTwitter":
                            Application.OpenURL("https://social.example/devhandle");
                        break;
                        case "bFacebook":
                            Application.OpenURL("https://pages.example/gamepage/");
                        break;
                        case "bReddit":
                            Application.OpenURL("https://forum.example/r/gameboard/");
                        break;
                        // Music up or down by one step, wrapping at the ends.
                        case "bHigherM":
                            ChangeMusic(1);
                        break;
                        case "bLowerM":
                            ChangeMusic(0);
                        break;
                        case "bHigherS":
                            ChangeSound(1);
                        break;
                        case "bLowerS":
                            ChangeSound(0);
                        break;
                        // Toggles fullscreen from the stored flag.
                        case "bFullscreen":
                            Fullscreen();
                        break;
                    }
                }
            }
                else
                {
                    enteringName = false;
                }
            }
            
       // Right click repeats the left-click handling, but the variant, allegiance, profession and
       // trait buttons step backward instead of forward. The social buttons have no case here.
       if(Input.GetMouseButtonDown(1))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit, 10.0f))
            {
                if (hit.transform.gameObject.layer == 22)
                {
                    ChooseStuff(int.Parse(hit.transform.gameObject.name));
                }
                else
                {
                if(hit.transform.gameObject.name == "enterName" && !enteringName)
                {
                    enteringName = true;
                    txtName[0].text = string.Empty;
                    txtName[1].text = txtName[0].text;
                    StartCoroutine(EnteringName());
                }
                else
                {
                    enteringName = false;
                }

                switch (hit.transform.gameObject.name)
                {
                    case "bKILL":
                        PlayerPrefs.DeleteAll();
                        Application.Quit();
                        break;

                    case "bPlay":
                        StartCoroutine(CharSelect());
                        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"), soundLevel / 10);

                        break;

                    case "bData":
                        StartCoroutine(Data());
                        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"), soundLevel / 10);
                        break;

                    case "bOptions":
                        StartCoroutine(Options());
                        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"), soundLevel / 10);
                        break;
                        case "bDelData2":
                        DeleteDataCounter();
                        break;
                        case "bResetShip":
                        ShipCounter();
                        break;
                        case "退出":
                        StartCoroutine(Quit());
                        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"), soundLevel / 10);
                        break;
                    //CORNER BUTTONS
                    case "bBack":
                        StartCoroutine(Back());
                        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/back"), soundLevel / 10);
                        break;

                    case "bBack2":
                        StartCoroutine(Back2());
                        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/back"), soundLevel / 10);
                        break;

                    //CUSTOMISE CHARACTER:
                    case "bVariant":
                        // Right click steps the variant backward.
                        SelectPrevVariant();
                        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"), soundLevel / 10);
                        break;
                    case "bRace":
                        StartCoroutine(SelectRace());
                        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"), soundLevel / 10);
                        stuffSelected = 0;
                        break;

                    case "bAugment":
                        StartCoroutine(SelectAugment());
                        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"), soundLevel / 10);
                        break;

                    case "bUniform":
                        StartCoroutine(SelectUniform());
                        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"), soundLevel / 10);
                        break;

                    case "bCreate":
                            newchar = true;
                            GameScript.startingGear = 0;
                            LoadGame();
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;

                        case "bs0":
                            SelectCharacter(0);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;

                         case "bs1":
                            SelectCharacter(1);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;

                         case "bs2":
                            SelectCharacter(2);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;

                         case "bs3":
                            SelectCharacter(3);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;

                         case "bs4":
                            SelectCharacter(4);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;

                         case "bs5":
                            SelectCharacter(5);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        case "bFlag":
                            ClickBurst();
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/phe"), soundLevel / 10);
                            allegianceFlag.GetComponent<Animation>().Play();
                            // Decrementing with a clamp at 0 also keeps the allegiance at 0.
                            curAllegiance--;
                            if (curAllegiance < 0)
                                curAllegiance = 0;
                            RefreshAllegiance();
                            break;
                        case "bProf":
                            ClickBurst();
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/phe"), soundLevel / 10);
                            professionFlag.GetComponent<Animation>().Play();
                            // Right click toggles the profession the other way. From 0 it wraps to
                            // 1.
                            curProfession--;
                            if (curProfession < 0)
                                curProfession = 1;
                            RefreshProfession();
                        break;
                        case "bTrait0":
                            PrevTrait0();
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"), soundLevel / 10);
                            break;
                        case "bTrait1":
                            PrevTrait1();
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"), soundLevel / 10);
                            break;

                        case "del0":
                        DeleteCharacter(0);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;

                         case "del1":
                            DeleteCharacter(1);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;

                         case "del2":
                            DeleteCharacter(2);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;

                         case "del3":
                            DeleteCharacter(3);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;

                         case "del4":
                            DeleteCharacter(4);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;

                         case "del5":
                            DeleteCharacter(5);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        
                         case "delYes":
                            EraseCharacter(deletingChar);
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;

                         case "delNo":
                            menuDeleteChar.SetActive(false);
                            deletingChar = 0;
                            GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"),soundLevel/10);
                        break;
                        
                    case "bQuit":
                        Application.Quit();
                        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/confirm"), soundLevel / 10);
                        break;

                    case "bHigherM":
                        ChangeMusic(1);
                        break;
                    case "bLowerM":
                        ChangeMusic(0);
                        break;
                    case "bHigherS":
                        ChangeSound(1);
                        break;
                    case "bLowerS":
                        ChangeSound(0);
                        break;
                        case "bFullscreen":
                        Fullscreen();
                        break;
                }
                }
            }
            else
            {
                enteringName = false;
            }
        }
    }

    /// <summary>
    /// Toggles using the stored "全屏" flag rather than the screen's current state. From 0 it
    /// switches to fullscreen at the current desktop resolution. Otherwise it switches to windowed.
    /// The new flag is stored but not flushed here.
    /// </summary>
    void Fullscreen()
    {
        fullscreen = PlayerPrefs.GetInt("全屏");
        if(fullscreen==0)
        {
            fullscreen = 1;
            Screen.SetResolution(Screen.currentResolution.width,Screen.currentResolution.height,true);
            
            txtfullscreen[0].text = "全屏：开启";
            txtfullscreen[1].text = txtfullscreen[0].text;
        }
        else
        {
            txtfullscreen[0].text = "全屏：关闭";
            txtfullscreen[1].text = txtfullscreen[0].text;
            fullscreen = 0;
            Screen.fullScreen = false;
        }

        PlayerPrefs.SetInt("全屏",fullscreen);
    }

    /// <summary>
    /// Spawns the "clickBurst2" prefab at the mouse's world position with z set to -2.
    /// </summary>
    void ClickBurst()
    {
        Vector3 mousePosPX;
        mousePosPX = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePosPX = new Vector3(mousePosPX.x, mousePosPX.y, -2);
        Instantiate((GameObject)Resources.Load("clickBurst2"), mousePosPX, Quaternion.identity);
    }

    /// <summary>
    /// a == 0 lowers the level, and anything else raises it. Both directions wrap, so lowering 0
    /// gives 10 and raising 10 gives 0. The stored value is the truncated int.
    /// </summary>
    void ChangeMusic(int a)
    {
        if(a==0)
        {
            if(musicLevel>0)
                musicLevel--;
            else
                musicLevel=10;
        }
        else
        {
            if(musicLevel<10)
                musicLevel++;
            else
                musicLevel=0;
        }
        PlayerPrefs.SetInt("musicLevel",(int)musicLevel);
        RefreshAudio();
    }

    /// <summary>
    /// Same wrapping as ChangeMusic, for the sound level. Both levels are written back to storage.
    /// </summary>
    void ChangeSound(int a)
    {
        if(a==0)
        {
            if(soundLevel>0)
                soundLevel--;
            else
                soundLevel=10;
        }
        else
        {
            if(soundLevel<10)
                soundLevel++;
            else
                soundLevel=0;
        }
        int music = (int)musicLevel;
        int sound = (int)soundLevel;
        PlayerPrefs.SetInt("musicLevel",music);
        PlayerPrefs.SetInt("soundLevel",sound);
        RefreshAudio();
    }

    /// <summary>
    /// Shows both levels on their mirrored labels. The floats always hold whole numbers here, so
    /// they print without decimals.
    /// </summary>
    void RefreshAudio()
    {
        txtMusic[0].text = string.Empty + musicLevel;
        txtMusic[1].text = txtMusic[0].text;
        txtSound[0].text = string.Empty + soundLevel;
        txtSound[1].text = txtSound[0].text;
    }
    
    /// <summary>
    /// Empties slot a by overwriting its keys with zeros or an empty string rather than deleting
    /// them. It clears 11 "cS" keys, 38 "cc" keys and 11 fields for each item index 0 to 44, using
    /// keys such as "37id" for slot 3 index 7. It then flushes and redraws character select.
    /// Setting "isChar" to 0 is what makes the slot read as empty to CharSelect and
    /// SelectCharacter.
    /// </summary>
    void EraseCharacter(int a)
    {
        PlayerPrefs.SetInt(a + "nodmg", 0);
        PlayerPrefs.SetInt(a + "urugorak", 0);
        PlayerPrefs.SetInt(a + "机械城", 0);
        PlayerPrefs.SetInt(a + "tyrannog", 0);
        PlayerPrefs.SetInt(a + "plague", 0);
        PlayerPrefs.SetInt(a + "molochP", 0);
        PlayerPrefs.SetInt(a + "caiusP", 0);
        PlayerPrefs.SetInt(a + "aq", 0);
        PlayerPrefs.SetString(a + "名称",string.Empty);
        PlayerPrefs.SetInt(a + "exp", 0);
        PlayerPrefs.SetInt(a + "isChar", 0);
        PlayerPrefs.SetInt(a + "开始", 0);
        PlayerPrefs.SetInt(a + "生命值",0);
        PlayerPrefs.SetInt(a + "法力",0);
        PlayerPrefs.SetInt(a + "生存时间",0);
        PlayerPrefs.SetInt(a + "choice",0);
        for(int i = 0; i < 11; i++)
        {
        PlayerPrefs.SetInt(a + "cS" + i,0);
        }
        for(int i = 0; i < 38; i++)
        {
        PlayerPrefs.SetInt(a + "cc" + i,0);
        }
        for(int i = 0; i < 45; i ++)
        {
                PlayerPrefs.SetInt(a + "" + i + "id", 0);
                PlayerPrefs.SetInt(a + "" + i + "q", 0);
                PlayerPrefs.SetInt(a + "" + i + "exp", 0);
                PlayerPrefs.SetInt(a + "" + i + "层", 0);
                PlayerPrefs.SetInt(a + "" + i + "已损坏", 0);
                PlayerPrefs.SetInt(a + "" + i + "a0", 0);
                PlayerPrefs.SetInt(a + "" + i + "a1", 0);
                PlayerPrefs.SetInt(a + "" + i + "a2", 0);
                PlayerPrefs.SetInt(a + "" + i + "aL0", 0);
                PlayerPrefs.SetInt(a + "" + i + "aL1", 0);
                PlayerPrefs.SetInt(a + "" + i + "aL2", 0);
            
        }
        

        print("菜单刷新");
        PlayerPrefs.Flush();
        StartCoroutine(CharSelect());
    }

    /// <summary>
    /// Only opens the confirmation box and remembers the slot. Nothing is erased until delYes.
    /// </summary>
    void DeleteCharacter(int a)
    {
        menuDeleteChar.SetActive(true);
        deletingChar = a;
    }


    /// <summary>
    /// Ids 0 to 23 have names and 24 to 48 give an empty string. Any other id, including the locked
    /// marker 99, gives "???".
    /// </summary>
    string GetRaceName(int a)
        {
            string raceName = string.Empty;
    
            switch(a)
            {
                case 0:raceName = "流浪者";
                break;
                case 1:raceName = "皇族";
                break;
                case 2:raceName = "百夫长";
                break;
                case 3:raceName = "启发者";
                break;
                case 4:raceName = "萨拉米";
                break;
                case 5:raceName = "渔民";
                break;
                case 6:raceName = "壁虎";
                break;
                case 7:raceName = "牧民";
                break;
                case 8:raceName = "死亡剃刀";
                break;
                case 9:raceName = "蜂群";
                break;
                case 10:raceName = "古老";
                break;
                case 11:raceName = "光之子";
                break;
                case 12:raceName = "漂泊者";
                break;
                case 13:raceName = "地精";
                break;
                case 14:raceName = "沼泽人";
                break;
                case 15:raceName = "提基";
                break;
                case 16:raceName = "泰坦";
                break;
                case 17:raceName = "咬鹃";
                break;
                case 18:raceName = "鳞怪";
                break;
                case 19:raceName = "弗洛博岗";
                break;
                case 20:raceName = "奥柏";
                break;
                case 21:raceName = "干瘪族";
                break;
                case 22:raceName = "死尸";
                break;

                case 23:raceName = "傀儡";
                break;
                case 24:raceName = string.Empty;
                break;
                case 25:raceName = string.Empty;
                break;
                case 26:raceName = string.Empty;
                break;

                case 27:raceName = string.Empty;
                break;
                case 28:raceName = string.Empty;
                break;
                case 29:raceName = string.Empty;
                break;
                case 30:raceName = string.Empty;
                break;

                case 31:raceName = string.Empty;
                break;
                case 32:raceName = string.Empty;
                break;
                case 33:raceName = string.Empty;
                break;
                case 34:raceName = string.Empty;
                break;

                case 35:raceName = string.Empty;
                break;
                case 36:raceName = string.Empty;
                break;
                case 37:raceName = string.Empty;
                break;
                case 38:raceName = string.Empty;
                break;

                case 39:raceName = string.Empty;
                break;
                case 40:raceName = string.Empty;
                break;
                case 41:raceName = string.Empty;
                break;
                case 42:raceName = string.Empty;
                break;

                case 43:raceName = string.Empty;
                break;
                case 44:raceName = string.Empty;
                break;
                case 45:raceName = string.Empty;
                break;
                case 46:raceName = string.Empty;
                break;

                case 47:raceName = string.Empty;
                break;
                case 48:raceName = string.Empty;
                break;

                default: raceName = "???";break;
            }
            return raceName;
        }
        /// <summary>
        /// Ids 0 to 23 have names and 24 to 48 are empty. With no default case, 99 and any other id
        /// also give an empty string.
        /// </summary>
        string GetAugmentName(int a)
        {
            string augName = string.Empty;
    
            switch(a)
            {
                case 0:augName = "没什么";
                break;
                case 1:augName = "十字军帽子";
                break;
                case 2:augName = "盗贼头巾";
                break;
                case 3:augName = "狂战士围巾";
                break;
                case 4:augName = "法师帽子";
                break;
                case 5:augName = "皇冠";
                break;
                case 6:augName = "什穆帽子";
                break;
                case 7:augName = "轻巧球帽子";
                break;
                case 8:augName = "被博祖打败";
                break;
                case 9:augName = "眼荚帽子";
                break;
                case 10:augName = "史莱姆帽子";
                break;
                case 11:augName = "机械城便帽";
                break;
                case 12:augName = "幸运南瓜";
                break;
                case 13:augName = "眼睛小工具";
                break;
                case 14:augName = "银宝宝";
                break;
                case 15:augName = "护目镜";
                break;
                case 16:augName = "查姆查姆帽子";
                break;
                case 17:augName = "恶魔角";
                break;
                case 18:augName = "恶灵师面具";
                break;
                case 19:augName = "菇类帽子";
                break;
                case 20:augName = "光晕";
                break;
                case 21:augName = "创造者面具";
                break;
                case 22:augName = "叛乱头盔";
                break;
                case 23:augName = "防毒面具";
                break;
                case 24:augName = string.Empty;
                break;
                case 25:augName = string.Empty;
                break;
                case 26:augName = string.Empty;
                break;
                case 27:augName = string.Empty;
                break;
                case 28:augName = string.Empty;
                break;
                case 29:augName = string.Empty;
                break;
                case 30:augName = string.Empty;
                break;
                case 31:augName = string.Empty;
                break;
                case 32:augName = string.Empty;
                break;
                case 33:augName = string.Empty;
                break;
                case 34:augName = string.Empty;
                break;
                case 35:augName = string.Empty;
                break;
                case 36:augName = string.Empty;
                break;
                case 37:augName = string.Empty;
                break;
                case 38:augName = string.Empty;
                break;
                case 39:augName = string.Empty;
                break;
                case 40:augName = string.Empty;
                break;
                case 41:augName = string.Empty;
                break;
                case 42:augName = string.Empty;
                break;
                case 43:augName = string.Empty;
                break;
                case 44:augName = string.Empty;
                break;
                case 45:augName = string.Empty;
                break;
                case 46:augName = string.Empty;
                break;
                case 47:augName = string.Empty;
                break;
                case 48:augName = string.Empty;
                break;
            }
            return augName;
        }
        /// <summary>
        /// Ids 0 to 23 have names. Ids 24 to 48, 99 and any unlisted id give an empty string.
        /// </summary>
        string GetUniformName(int a)
        {
            string uniformName = string.Empty;
    
            switch(a)
            {
                case 0:uniformName = "舰队学员";
                break;
                case 1:uniformName = "英雄";
                break;
                case 2:uniformName = "学者";
                break;
                case 3:uniformName = "探险家";
                break;
                case 4:uniformName = "火法师";
                break;
                case 5:uniformName = "仙子";
                break;
                case 6:uniformName = "先知";
                break;
                case 7:uniformName = "士兵";
                break;
                case 8:uniformName = "铁匠铺";
                break;
                case 9:uniformName = "总统";
                break;
                case 10:uniformName = "小工具工人";
                break;
                case 11:uniformName = "大臣";
                break;
                case 12:uniformName = "反英雄";
                break;
                case 13:uniformName = "尘埃法师";
                break;
                case 14:uniformName = "蜂窝";
                break;
                case 15:uniformName = "驯兽师";
                break;
                case 16:uniformName = "科学家";
                break;
                case 17:uniformName = "十字军战士";
                break;
                case 18:uniformName = "回声";
                break;
                case 19:uniformName = "金属装备";
                break;
                case 20:uniformName = "凤凰";
                break;
                case 21:uniformName = "钴蓝法师";
                break;
                case 22:uniformName = "农民";
                break;
                case 23:uniformName = "主世界";
                break;
                case 24:uniformName = string.Empty;
                break;
                case 25:uniformName = string.Empty;
                break;
                case 26:uniformName = string.Empty;
                break;
                case 27:uniformName = string.Empty;
                break;
                case 28:uniformName = string.Empty;
                break;
                case 29:uniformName = string.Empty;
                break;
                case 30:uniformName = string.Empty;
                break;
                case 31:uniformName = string.Empty;
                break;
                case 32:uniformName = string.Empty;
                break;
                case 33:uniformName = string.Empty;
                break;
                case 34:uniformName = string.Empty;
                break;
                case 35:uniformName = string.Empty;
                break;
                case 36:uniformName = string.Empty;
                break;
                case 37:uniformName = string.Empty;
                break;
                case 38:uniformName = string.Empty;
                break;
                case 39:uniformName = string.Empty;
                break;
                case 40:uniformName = string.Empty;
                break;
                case 41:uniformName = string.Empty;
                break;
                case 42:uniformName = string.Empty;
                break;
                case 43:uniformName = string.Empty;
                break;
                case 44:uniformName = string.Empty;
                break;
                case 45:uniformName = string.Empty;
                break;
                case 46:uniformName = string.Empty;
                break;
                case 47:uniformName = string.Empty;
                break;
                case 48:uniformName = string.Empty;
                break;
            }
            return uniformName;
        }
        /// <summary>
        /// Always returns a new six-element array. Only id 0 has nonzero values, and every other
        /// id, listed or not, gives six zeros.
        /// </summary>
        int[] GetStartingStats(int a)
        {
            int[] startingStats = new int[6];
            switch(a)
            {
                case 0:startingStats = new int[]{5,3,3,2,3,2};
                break;

                case 1:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 2:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 3:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 4:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 5:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 6:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 7:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 8:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 9:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 10:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 11:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 12:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 13:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 14:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 15:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 16:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 17:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 18:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 19:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 20:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 21:startingStats = new int[]{0,0,0,0,0,0};
                break;
                case 22:startingStats = new int[]{0,0,0,0,0,0};
                break;
                case 23:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 24:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 25:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 26:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 27:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 28:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 29:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 30:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 31:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 32:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 33:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 34:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 35:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 36:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 37:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 38:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 39:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 40:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 41:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 42:startingStats = new int[]{0,0,0,0,0,0};
                break;
                
                case 43:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 44:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 45:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 46:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 47:startingStats = new int[]{0,0,0,0,0,0};
                break;

                case 48:startingStats = new int[]{0,0,0,0,0,0};
                break;
            }

            return startingStats;
        }
        /// <summary>
        /// Descriptions contain "\n" line breaks for the TextMesh. Ids 24 to 48 give an empty
        /// string, and 99 or any unlisted id gives "???".
        /// </summary>
        string GetRaceDesc(int a)
        {
            string raceDesc = string.Empty;
    
            switch(a)
            {
                case 0:raceDesc = "流浪者们被认为是地球统治者的\n直系后裔。野心和自私，这些人花费了无数的时间建造和\n发明新的机器人战斗科技以维持在\n银河内的强大位置。";
                break;
                case 1:raceDesc = "阿斯特罗星系内存在着格兰德要塞。管理银河的许多法规都\n是在这里制定的，通常由皇族建立。这个种族具有高度智慧，\n并寻求传播公平和正义。";
                break;
                case 2:raceDesc = "百夫长是很有技巧的战士，因其母星加拉特里亚丰富的以太而自豪。银河中许多阵营都想控制\n百夫长的母星，因百夫长的战斗技能和巨大的昆虫飞行坐骑而以失败告终。";
                break;
                case 3:raceDesc = "启发者驻留在混沌星系，用他们的奥术线程铸造\n新的生命类型。有人说盯着启发者的眼睛看，会让你瞥见\n未来。前提是你没有融化成一堆热气腾腾的粘性物。";
                break;
                case 4:raceDesc = "想要一包滑动蛞蝓？一克弗拉博?你拿到非法银河药物的唯一方式\n就是与萨拉米见面。他们狡猾，顽皮，知道\n如何开派对。";
                break;
                case 5:raceDesc = "渔民部署在任何水生行星，培养和收集\n植物里的营养。一些强效的治疗产品是由十分稀有的水下材料制成的，多亏了快乐而辛勤工作的渔民\n才变成了可能。";
                break;
                case 6:raceDesc = "壁虎通常在高级银河队伍中出现，这是由于他们超群的\n特技般的作战风格和在战场上致命的技巧。有传言说\n接触壁虎的血液会让你的伤口出现\n溃烂和有毒真菌。";
                break;
                case 7:raceDesc = "爬过沙漠行星百戴布上的垃圾山，牧民\n掌握了在恶劣的地形中探索的技术。他们拾取机器人燃料\n和稀有古金属在银河市集出售。";
                break;
                case 8:raceDesc = "半机械半百夫长，死亡剃刀是加拉特里亚军队的精英战术杀手。很少有人和死亡剃刀战斗还能\n活着讲述故事；多数都立即死于一连串的刀刃和有毒气体。";
                break;
                case 9:raceDesc = "蜂群用他们的敏捷和团队协作从上方\n群体攻击。人们深信蜂群能从几百里外\n彼此进行沟通，使他们可用于追踪货物和管理商业。\n如果这些人不能找到殖民地居住，他们就会死于孤独。";
                break;
                case 10:raceDesc = "关于这些对以太敏感的术士了解不多。所有种族知道的是\n当遇见古人，灾难既要来临了。\n古人只在感受到银河中的骚乱的时候才会从他们\n的坟墓出现。";
                break;
                case 11:raceDesc = "神圣。优雅。强大。传说中的光之子只会在英雄牺牲小我\n成就大我的时候才会出现在银河。这些神圣的生物\n摧毁挡在他们路上的任何邪恶。\n";
                break;
                case 12:raceDesc = "漂泊者因为想推翻政府而从内部行星理事会被放逐，\n他们散布在外环星球各处。头脑和身体都\n很灵活，他们仍试图推翻腐败的银河理事会并\n制定他们完美民主的愿景。";
                break;
                case 13:raceDesc = "在行星石矿的深处你会发现地精在工作。这些辛勤工作\n且偶尔麻烦的人们因为其巨大的力量和强烈的职业道德而受\n雇于剧烈的身体劳动。只要不让人生气。";
                break;
                case 14:raceDesc = "沼泽人是发疯的渔民。据说在渔民文化中，人们必须\n吃下腐烂的混沌莓以测试其精神坚韧性。没有通过测试的人\n会发疯，经历身体变异和意外的魔法能力放大。";
                break;
                case 15:raceDesc = "提基是产生于加拉特里亚炼金术的意外种族。将液体以太灌\n入大白树，树生出神奇的水果。最终水果掉落\n爆炸，使得魔法提基产生。他们快速发现并吃掉\n他们的创造者。";
                break;
                case 16:raceDesc = "泰坦是用于建造巨大行\n星建筑的纯机械生物。尽管它们只是移动的金属零件，但有人说他们成为了\n最好的朋友，并有真正的感情。理事会目前对机械婚姻的\n合法化有争议。";
                break;
                case 17:raceDesc = "咬鹃是一种类鸟种族，主要用来运输货物。他们能在空中\n高速移动，携带超过一顿的重量。\n有人说他们的原始行星被紫色大怪物占领。";
                break;
                case 18:raceDesc = "恶劣的沙漠星球百戴布是许多生物的家园，其中之一就是穿着护甲一样的鳞怪。这些爬行生物穿过沙丘，\n期望能掠夺弱小的殖民地，并偷取他们珍贵的金属。";
                break;
                case 19:raceDesc = "弗洛博岗喜欢吃。弗洛博岗喜欢睡。弗洛博岗喜欢跳舞。弗洛博岗\n喜欢悄悄爬到你身后，用它们扭动\n的长条型嘴巴从你的耳朵吮吸你的大脑。";
                break;
                case 20:raceDesc = "小奥柏和原来一样愚钝。他们喜欢坐在人多的银河高\n速公路十字路口，\n张大嘴巴，吃掉任何经过的东西。有段时间跳进奥柏的嘴里逃出来是一项\n全国性的娱乐活动，直到有太多人被吃。现在这样做是非法的。";
                break;
                case 21:raceDesc = "干瘪族学习了上千年，是形成新政府哲学的神秘种族。他们见证了许多国家的崛起和衰弱，\n并认为银河理事会是我们能实现的最好的，尽管银河有普遍的\n不平等和贫困。";
                break;
                case 22:raceDesc = "死尸是一个黑暗时代的残余。传说流动的黑暗能采取任何形式\n整个吞噬行星。黑暗最终\n装入了魔法矿石里，但最近的报告显示这些\n矿石最近在以惊人的速度释放黑暗。死尸就是诞生于此黑暗。";
                break;

                case 23:raceDesc = "傀儡第一次在大地行星洛克上被发现。它们是和平的种族，\n不愿与银河有太多接触。不幸的是，\n它们的母星在10年战争中被摧毁成了尘埃。遇见傀儡是\n相当罕见的。";
                break;
                case 24:raceDesc = string.Empty;
                break;
                case 25:raceDesc = string.Empty;
                break;
                case 26:raceDesc = string.Empty;
                break;

                case 27:raceDesc = string.Empty;
                break;
                case 28:raceDesc = string.Empty;
                break;
                case 29:raceDesc = string.Empty;
                break;
                case 30:raceDesc = string.Empty;
                break;

                case 31:raceDesc = string.Empty;
                break;
                case 32:raceDesc = string.Empty;
                break;
                case 33:raceDesc = string.Empty;
                break;
                case 34:raceDesc = string.Empty;
                break;

                case 35:raceDesc = string.Empty;
                break;
                case 36:raceDesc = string.Empty;
                break;
                case 37:raceDesc = string.Empty;
                break;
                case 38:raceDesc = string.Empty;
                break;

                case 39:raceDesc = string.Empty;
                break;
                case 40:raceDesc = string.Empty;
                break;
                case 41:raceDesc = string.Empty;
                break;
                case 42:raceDesc = string.Empty;
                break;

                case 43:raceDesc = string.Empty;
                break;
                case 44:raceDesc = string.Empty;
                break;
                case 45:raceDesc = string.Empty;
                break;
                case 46:raceDesc = string.Empty;
                break;

                case 47:raceDesc = string.Empty;
                break;
                case 48:raceDesc = string.Empty;
                break;

                default: raceDesc = "???";break;
            }
            return raceDesc;
        }

         /// <summary>
         /// Unlock hints for ids 0 to 23. Ids 24 to 48 are empty, and any other id gets the default
         /// text. RefreshStuffSelect always passes the real index, so the default shows only for
         /// ids outside 0 to 48.
         /// </summary>
         string GetRaceUnlock(int a)
        {
            string raceUnlock = string.Empty;
    
            switch(a)
            {
                case 0:raceUnlock = "死亡后有50%几率解锁。";
                break;
                case 1:raceUnlock = "达到5级后有50%几率解锁。";
                break;                     
                case 2:raceUnlock = "达到10级后有50%几率解锁。";
                break;                     
                case 3:raceUnlock = "采集10块矿后有25%几率解锁。";
                break;                     
                case 4:raceUnlock = "购买10个物品后有50%几率解锁。";
                break;                     
                case 5:raceUnlock = "完成5个任务目标后有25%几率解锁。";
                break;                     
                case 6:raceUnlock = "砍伐20棵树后有50%几率解锁。";
                break;                     
                case 7:raceUnlock = "打开10个箱子后有25%几率解锁。";
                break;                     
                case 8:raceUnlock = "击败100个敌人后有25%几率解锁。";
                break;                     
                case 9:raceUnlock = "收获10个虫巢后有50%几率解锁。";
                break;                     
                case 10:raceUnlock = "死亡后有10%几率解锁。";
                break;                     
                case 11:raceUnlock = "使用光之子晶体后100%解锁。";
                break;                     
                case 12:raceUnlock = "击败乌拉格拉克后有25%几率解锁。";
                break;                     
                case 13:raceUnlock = "击败泰伦罗格后有25%几率解锁。";
                break;                     
                case 14:raceUnlock = "击败疫病兽后有25%几率解锁。";
                break;                     
                case 15:raceUnlock = "砍伐100棵树后有25%几率解锁。";
                break;                     
                case 16:raceUnlock = "采集100块矿后有25%几率解锁。";
                break;                     
                case 17:raceUnlock = "不受伤害击败莫洛克后100%解锁。";
                break;                     
                case 18:raceUnlock = "击败200个敌人后有25%几率解锁。";
                break;                     
                case 19:raceUnlock = "收获100个虫巢后有25%几率解锁。";
                break;                     
                case 20:raceUnlock = "死亡后有10%几率解锁。";
                break;                     
                case 21:raceUnlock = "不受伤害击败凯厄斯后100%解锁。";
                break;
                case 22:raceUnlock = "不受伤害到达100级后100%解锁。";
                break;                     
                case 23:raceUnlock = "达到100级后有25%几率解锁。";
                break;         
                
                case 24:raceUnlock = string.Empty;
                break;
                case 25:raceUnlock = string.Empty;
                break;
                case 26:raceUnlock = string.Empty;
                break;

                case 27:raceUnlock = string.Empty;
                break;
                case 28:raceUnlock = string.Empty;
                break;
                case 29:raceUnlock = string.Empty;
                break;
                case 30:raceUnlock = string.Empty;
                break;

                case 31:raceUnlock = string.Empty;
                break;
                case 32:raceUnlock = string.Empty;
                break;
                case 33:raceUnlock = string.Empty;
                break;
                case 34:raceUnlock = string.Empty;
                break;

                case 35:raceUnlock = string.Empty;
                break;
                case 36:raceUnlock = string.Empty;
                break;
                case 37:raceUnlock = string.Empty;
                break;
                case 38:raceUnlock = string.Empty;
                break;

                case 39:raceUnlock = string.Empty;
                break;
                case 40:raceUnlock = string.Empty;
                break;
                case 41:raceUnlock = string.Empty;
                break;
                case 42:raceUnlock = string.Empty;
                break;

                case 43:raceUnlock = string.Empty;
                break;
                case 44:raceUnlock = string.Empty;
                break;
                case 45:raceUnlock = string.Empty;
                break;
                case 46:raceUnlock = string.Empty;
                break;

                case 47:raceUnlock = string.Empty;
                break;
                case 48:raceUnlock = string.Empty;
                break;

                default: raceUnlock = "（我正在努力！）";break;
            }
            return raceUnlock;

        }
        /// <summary>
        /// Id 0 has an empty description. Ids 24 to 48 and any unlisted id, including 99, also give
        /// an empty string.
        /// </summary>
        string GetAugmentDesc(int a)
        {
            string augDesc = string.Empty;
    
            switch(a)
            {
                case 0:augDesc = string.Empty;
                break;
                case 1:augDesc = "古老的十字军世系流传下来的神圣帽子。最大生命值现在是125。";
                break;
                case 2:augDesc = "游荡在加拉特里亚街上的盗贼是灵活的航海家，具有独一无二\n的敏捷度。跳跃和猛冲不要消耗耐力。";
                break;
                case 3:augDesc = "这个围巾是很久之前死于与黑暗怪物战斗\n的传说战士用过的。升级获得1力量。";
                break;
                case 4:augDesc = "法师帽子注入了以太，是崭露头角的钴蓝法师在\n朝圣期间的标准着装。最大法力值现在是125。";
                break;
                case 5:augDesc = "适合国王的王冠。其保护性的魔法从威严的顶端散发出来。\n受到的伤害减少5，最小值不低于1。";
                break;
                case 6:augDesc = "以太节期间穿戴的装饰性帽子。你无法再进行猛冲。";
                break;
                case 7:augDesc = "以太节期间穿戴的装饰性帽子。你的最大法力值现在是0。";
                break;
                case 8:augDesc = "你感觉博祖的恶心音调流经你的血管。他们有节奏的力量\n给予猛冲速度和跳跃高度加成。";
                break;
                case 9:augDesc = "以太节期间穿戴的装饰性帽子。你的移动速度现在是0。";
                break;
                case 10:augDesc = "以太节期间穿戴的装饰性帽子。你看上去很棒。";
                break;
                case 11:augDesc = "机械城就是时尚，这就是孩子们所穿的。\n从行星收到和发出的光现在能恢复5生命值。";
                break;
                case 12:augDesc = "幸运南瓜散布在银河广场的夜市中。\n据说能给穿戴者带来好运。从箱子获得双倍的战利品。";
                break;
                case 13:augDesc = "眼睛小工具专为特殊银河攻击部队而设计，能够为\n精确射击提供优秀的数据。升级有50%几率获得1敏捷。";
                break;
                case 14:augDesc = "银宝宝现在都狂暴了。有人说把它们贴在你的额头上\n有利于你的健康。升级随机获得3点属性，\n生命值减少到1。";
                break;
                case 15:augDesc = "这些眼镜是数卜师戴过的。升级获得额外移动速度和\n1点技巧。";
                break;
                case 16:augDesc = "以太节期间穿戴的装饰性帽子。你无法进入战斗\n芯片终端。";
                break;
                case 17:augDesc = "黑暗大师对研究恶魔变得如此痴迷，\n以至于他们自己慢慢变成了恶魔！最大生命值现在是50。每一级获得3力量。";
                break;
                case 18:augDesc = "恶灵师戴过的面具，创建魔法艺术的古奥术师。所有\n战斗芯片消耗2法力。";
                break;
                case 19:augDesc = "以太节期间穿戴的装饰性帽子。很刺鼻的气味。";
                break;
                case 20:augDesc = "一种生物的象征已经上升到了存在的更高层面。你会飞！";
                break;
                case 21:augDesc = "通过时间和空间的结构制造的面具。";
                break;
                case 22:augDesc = "真正的星光帝国叛军所穿戴的头饰。";
                break;
                case 23:augDesc = "灰色谜团的标准防毒面具，防止穿戴者吸入有毒气体。";
                break;
                case 24:augDesc = string.Empty;
                break;
                case 25:augDesc = string.Empty;
                break;
                case 26:augDesc = string.Empty;
                break;
                case 27:augDesc = string.Empty;
                break;
                case 28:augDesc = string.Empty;
                break;
                case 29:augDesc = string.Empty;
                break;
                case 30:augDesc = string.Empty;
                break;
                case 31:augDesc = string.Empty;
                break;
                case 32:augDesc = string.Empty;
                break;
                case 33:augDesc = string.Empty;
                break;
                case 34:augDesc = string.Empty;
                break;
                case 35:augDesc = string.Empty;
                break;
                case 36:augDesc = string.Empty;
                break;
                case 37:augDesc = string.Empty;
                break;
                case 38:augDesc = string.Empty;
                break;
                case 39:augDesc = string.Empty;
                break;
                case 40:augDesc = string.Empty;
                break;
                case 41:augDesc = string.Empty;
                break;
                case 42:augDesc = string.Empty;
                break;
                case 43:augDesc = string.Empty;
                break;
                case 44:augDesc = string.Empty;
                break;
                case 45:augDesc = string.Empty;
                break;
                case 46:augDesc = string.Empty;
                break;
                case 47:augDesc = string.Empty;
                break;
                case 48:augDesc = string.Empty;
                break;
            }
            return augDesc;
        }
        
        /// <summary>
        /// Id 0, ids 24 to 48 and unlisted ids give an empty string. Item 0 is always unlocked by
        /// Init, so it needs no hint.
        /// </summary>
        string GetAugmentUnlock(int a)
        {
            string augUnlock = string.Empty;
    
            switch(a)
            {
                case 0:augUnlock = string.Empty;
                break;
                case 1:augUnlock = "死亡有10%几率解锁。";
                break;
                case 2:augUnlock = "达到50级后有25%几率解锁。";
                break;
                case 3:augUnlock = "达到75级后有25%几率解锁。";
                break;
                case 4:augUnlock = "达到75级后有25%几率解锁。";
                break;
                case 5:augUnlock = "达到100级后有25%几率解锁。";
                break;
                case 6:augUnlock = "击败5000个敌人后100%解锁。";
                break;
                case 7:augUnlock = "采集1000块矿后100%解锁。";
                break;
                case 8:augUnlock = "死亡有5%几率解锁。";
                break;
                case 9:augUnlock = "收获1000个虫巢后100%解锁。";
                break;
                case 10:augUnlock = "砍伐1000棵树后100%解锁。";
                break;
                case 11:augUnlock = "访问机械城后有25%几率解锁。";
                break;
                case 12:augUnlock = "打开500个箱子后100%解锁。";
                break;
                case 13:augUnlock = "达到50级后有25%几率解锁。";
                break;
                case 14:augUnlock = "达到100级后有25%几率解锁。";
                break;
                case 15:augUnlock = "达到75级后有25%几率解锁。";
                break;
                case 16:augUnlock = "购买最大存储插槽后100%解锁。";
                break;
                case 17:augUnlock = "在铁人模式中达到50级后100%解锁。";
                break;
                case 18:augUnlock = "在铁人模式中达到100级后100%解锁。";
                break;
                case 19:augUnlock = "用尽飞船机器人后100%解锁。";
                break;
                case 20:augUnlock = "击败银河舰队剧情后100%解锁。";
                break;
                case 21:augUnlock = "击败浮士德教堂剧情后100%解锁。";
                break;
                case 22:augUnlock = "击败星光叛军剧情后100%解锁。";
                break;
                case 23:augUnlock = "击败灰色谜团剧情后100%解锁。";
                break;
                case 24:augUnlock = string.Empty;
                break;
                case 25:augUnlock = string.Empty;
                break;
                case 26:augUnlock = string.Empty;
                break;
                case 27:augUnlock = string.Empty;
                break;
                case 28:augUnlock = string.Empty;
                break;
                case 29:augUnlock = string.Empty;
                break;
                case 30:augUnlock = string.Empty;
                break;
                case 31:augUnlock = string.Empty;
                break;
                case 32:augUnlock = string.Empty;
                break;
                case 33:augUnlock = string.Empty;
                break;
                case 34:augUnlock = string.Empty;
                break;
                case 35:augUnlock = string.Empty;
                break;
                case 36:augUnlock = string.Empty;
                break;
                case 37:augUnlock = string.Empty;
                break;
                case 38:augUnlock = string.Empty;
                break;
                case 39:augUnlock = string.Empty;
                break;
                case 40:augUnlock = string.Empty;
                break;
                case 41:augUnlock = string.Empty;
                break;
                case 42:augUnlock = string.Empty;
                break;
                case 43:augUnlock = string.Empty;
                break;
                case 44:augUnlock = string.Empty;
                break;
                case 45:augUnlock = string.Empty;
                break;
                case 46:augUnlock = string.Empty;
                break;
                case 47:augUnlock = string.Empty;
                break;
                case 48:augUnlock = string.Empty;
                break;
            }
            return augUnlock;
        }
        /// <summary>
        /// Descriptions for uniform ids 0 to 23. Higher or unlisted ids give an empty string.
        /// </summary>
        string GetUniformDesc(int a)
        {
            string uniformDesc = string.Empty;
    
            switch(a)
            {
                case 0:uniformDesc = "学员的标准服装。";
                break;
                case 1:uniformDesc = "英雄制服是授予做了好事的公民的。穿戴者\n获得5点额外暴击率。";
                break;
                case 2:uniformDesc = "学者无情地实践他们的魔法，旨在完善艺术。学者\n每秒恢复2点法力，取代原来的1点。";
                break;
                case 3:uniformDesc = "探险家把探索看得比任何东西都珍贵。猛冲有20%的几率获得\n法力&耐力。";
                break;
                case 4:uniformDesc = "占卜师有时无法控制对毁灭的渴望。在战斗模式中，\n你会每2秒无消耗施放火焰。";
                break;
                case 5:uniformDesc = "仙女制服授予那些在战斗中帮助其他人的人。升级获得1点额外\n信仰。";
                break;
                case 6:uniformDesc = "先知把进攻和防守看得同样重要。升级随机获得1点\n信仰或魔法。";
                break;
                case 7:uniformDesc = "战士制服上装饰着各种荣誉的徽章。升级获得1点额外\n敏捷。";
                break;
                case 8:uniformDesc = "铁匠是专家工匠。制造更高级装备每20级\n获得额外的1%。";
                break;
                case 9:uniformDesc = "总统的制服只有真正的领导者才能穿。触摸文物将授予\n6次传送门使用，取代原来的3次。";
                break;
                case 10:uniformDesc = "小工具工人是技巧相关事物的专家。升级获得1点额\n外技巧。";
                break;
                case 11:uniformDesc = "大臣掌握了他们未知的信心。升级随机获得1点体\n力或信仰。";
                break;
                case 12:uniformDesc = "反英雄知道何时行动，为了信仰而战。\n升级获得2点随机属性。";
                break;
                case 13:uniformDesc = "尘埃法师使用自然魔法的力量保护自己免受伤害。所有受到的伤害减少5，\n但不能低于1。";
                break;
                case 14:uniformDesc = "蜂巢制服闻起来像蜂蜜，并且十分轻。穿戴者的下落速\n度大大降低。";
                break;
                case 15:uniformDesc = "驯兽师了解银河中生物的一切。\n获得中毒，霜冻，和烧伤免疫。";
                break;
                case 16:uniformDesc = "科学家试图揭开宇宙的奥秘。升级随机获得1点技巧\n或魔法。";
                break;
                case 17:uniformDesc = "十字军制服在传播正义的终身\n旅途中是警戒的象征。升级随机获得1点力量或信仰。";
                break;
                case 18:uniformDesc = "回声制服授予在战场中有出\n色技术的人。升级随机获得1点敏捷或技巧。";
                break;
                case 19:uniformDesc = "战争机器是战术和间谍活动大师。升级随机获得1点力量\n或技巧。";
                break;
                case 20:uniformDesc = "凤凰制服是高级生命体的象征。生命降到1时有20%的几率立即\n恢复所有生命值。";
                break;
                case 21:uniformDesc = "钴蓝法师继续钴蓝城堡的朝圣之旅，以学习\n强大的魔法。升级获得1魔法。";
                break;
                case 22:uniformDesc = "农民是无用的，不擅长任何东西。所有受到的伤害都是\n9999点。";
                break;
                case 23:uniformDesc = "领主在银河中有巨大的力量。受到的伤害有25%的\n几率降低到1。";
                break;
                case 24:uniformDesc = string.Empty;
                break;
                case 25:uniformDesc = string.Empty;
                break;
                case 26:uniformDesc = string.Empty;
                break;
                case 27:uniformDesc = string.Empty;
                break;
                case 28:uniformDesc = string.Empty;
                break;
                case 29:uniformDesc = string.Empty;
                break;
                case 30:uniformDesc = string.Empty;
                break;
                case 31:uniformDesc = string.Empty;
                break;
                case 32:uniformDesc = string.Empty;
                break;
                case 33:uniformDesc = string.Empty;
                break;
                case 34:uniformDesc = string.Empty;
                break;
                case 35:uniformDesc = string.Empty;
                break;
                case 36:uniformDesc = string.Empty;
                break;
                case 37:uniformDesc = string.Empty;
                break;
                case 38:uniformDesc = string.Empty;
                break;
                case 39:uniformDesc = string.Empty;
                break;
                case 40:uniformDesc = string.Empty;
                break;
                case 41:uniformDesc = string.Empty;
                break;
                case 42:uniformDesc = string.Empty;
                break;
                case 43:uniformDesc = string.Empty;
                break;
                case 44:uniformDesc = string.Empty;
                break;
                case 45:uniformDesc = string.Empty;
                break;
                case 46:uniformDesc = string.Empty;
                break;
                case 47:uniformDesc = string.Empty;
                break;
                case 48:uniformDesc = string.Empty;
                break;
            }
            return uniformDesc;
        }
        /// <summary>
        /// Uniform 0 has no hint because Init always unlocks it. Ids 24 to 48 and unlisted ids also
        /// give an empty string.
        /// </summary>
        string GetUniformUnlock(int a)
        {
            string uniformUnlock = string.Empty;
    
            switch(a)
            {
                case 0:uniformUnlock = string.Empty;
                break;
                case 1:uniformUnlock = "死亡后有25%几率解锁。";
                break;
                case 2:uniformUnlock = "达到20级后有25%几率解锁。";
                break;
                case 3:uniformUnlock = "达到50级后有25%几率解锁。";
                break;
                case 4:uniformUnlock = "达到50级后有25%几率解锁。";
                break;
                case 5:uniformUnlock = "达到50级后有25%几率解锁。";
                break;
                case 6:uniformUnlock = "达到75级后有25%几率解锁。";
                break;
                case 7:uniformUnlock = "达到75级后有25%几率解锁。";
                break;
                case 8:uniformUnlock = "达到75级后有25%几率解锁。";
                break;
                case 9:uniformUnlock = "达到75级后有25%几率解锁。";
                break;
                case 10:uniformUnlock = "达到100级后有25%几率解锁。";
                break;
                case 11:uniformUnlock = "达到100级后有25%几率解锁。";
                break;
                case 12:uniformUnlock = "在铁人模式中达到10级后100%解锁。";
                break;
                case 13:uniformUnlock = "在铁人模式中达到75级后100%解锁。";
                break;
                case 14:uniformUnlock = "在铁人模式中达到30级后100%解锁。";
                break;
                case 15:uniformUnlock = "在铁人模式中达到40级后100%解锁。";
                break;
                case 16:uniformUnlock = "在铁人模式中达到50级后100%解锁。";
                break;
                case 17:uniformUnlock = "在铁人模式中达到60级后100%解锁。";
                break;
                case 18:uniformUnlock = "受到至少10000伤害后100%解锁。";
                break;
                case 19:uniformUnlock = "达到75级后有25%几率解锁。";
                break;
                case 20:uniformUnlock = "在铁人模式中达到70级后100%解锁。";
                break;
                case 21:uniformUnlock = "达到50级后有25%几率解锁。";
                break;
                case 22:uniformUnlock = "在禁忌竞技场击败任何3级BOSS后100%解锁。";
                break;
                case 23:uniformUnlock = "在铁人模式中击败创造者后100%解锁。";
                break;
                case 24:uniformUnlock = string.Empty;
                break;
                case 25:uniformUnlock = string.Empty;
                break;
                case 26:uniformUnlock = string.Empty;
                break;
                case 27:uniformUnlock = string.Empty;
                break;
                case 28:uniformUnlock = string.Empty;
                break;
                case 29:uniformUnlock = string.Empty;
                break;
                case 30:uniformUnlock = string.Empty;
                break;
                case 31:uniformUnlock = string.Empty;
                break;
                case 32:uniformUnlock = string.Empty;
                break;
                case 33:uniformUnlock = string.Empty;
                break;
                case 34:uniformUnlock = string.Empty;
                break;
                case 35:uniformUnlock = string.Empty;
                break;
                case 36:uniformUnlock = string.Empty;
                break;
                case 37:uniformUnlock = string.Empty;
                break;
                case 38:uniformUnlock = string.Empty;
                break;
                case 39:uniformUnlock = string.Empty;
                break;
                case 40:uniformUnlock = string.Empty;
                break;
                case 41:uniformUnlock = string.Empty;
                break;
                case 42:uniformUnlock = string.Empty;
                break;
                case 43:uniformUnlock = string.Empty;
                break;
                case 44:uniformUnlock = string.Empty;
                break;
                case 45:uniformUnlock = string.Empty;
                break;
                case 46:uniformUnlock = string.Empty;
                break;
                case 47:uniformUnlock = string.Empty;
                break;
                case 48:uniformUnlock = string.Empty;
                break;
            }
            return uniformUnlock;
        }

        /// <summary>
        /// Ids 0 to 11 have names. Ids 12 to 48 and any other id give an empty string.
        /// </summary>
        string GetCombatChipName(int a)
        {
            string chipName = string.Empty;

            switch(a)
            {
                case 0: chipName = "注血急救包";
                break;
                case 1: chipName = "融化的脾气";
                break;
                case 2: chipName = "准确射箭";
                break;
                case 3: chipName = "赌徒的快乐";
                break;
                case 4: chipName = "奥术光环";
                break;
                case 5: chipName = "古代启示";
                break;
                case 6: chipName = "能量超载";
                break;
                case 7: chipName = "狂暴";
                break;
                case 8: chipName = "快速射击";
                break;
                case 9: chipName = "菠萝地雷";
                break;
                case 10: chipName = "以太爆炸";
                break;
                case 11: chipName = "激光小工具";
                break;
                case 12: chipName = string.Empty;
                break;
                case 13: chipName = string.Empty;
                break;
                case 14: chipName = string.Empty;
                break;
                case 15: chipName = string.Empty;
                break;
                case 16: chipName = string.Empty;
                break;
                case 17: chipName = string.Empty;
                break;
                case 18: chipName = string.Empty;
                break;
                case 19: chipName = string.Empty;
                break;
                case 20: chipName = string.Empty;
                break;
                case 21: chipName = string.Empty;
                break;
                case 22: chipName = string.Empty;
                break;
                case 23: chipName = string.Empty;
                break;
                case 24: chipName = string.Empty;
                break;
                case 25: chipName = string.Empty;
                break;
                case 26: chipName = string.Empty;
                break;
                case 27: chipName = string.Empty;
                break;
                case 28: chipName = string.Empty;
                break;
                case 29: chipName = string.Empty;
                break;
                case 30: chipName = string.Empty;
                break;
                case 31: chipName = string.Empty;
                break;
                case 32: chipName = string.Empty;
                break;
                case 33: chipName = string.Empty;
                break;
                case 34: chipName = string.Empty;
                break;
                case 35: chipName = string.Empty;
                break;
                case 36: chipName = string.Empty;
                break;
                case 37: chipName = string.Empty;
                break;
                case 38: chipName = string.Empty;
                break;
                case 39: chipName = string.Empty;
                break;
                case 40: chipName = string.Empty;
                break;
                case 41: chipName = string.Empty;
                break;
                case 42: chipName = string.Empty;
                break;
                case 43: chipName = string.Empty;
                break;
                case 44: chipName = string.Empty;
                break;
                case 45: chipName = string.Empty;
                break;
                case 46: chipName = string.Empty;
                break;
                case 47: chipName = string.Empty;
                break;
                case 48: chipName = string.Empty;
                break;
            }
            return chipName;
        }

        /// <summary>
        /// Ids 0 to 14 match the numbering of RefreshClass's trait pairs. Other ids give an empty
        /// string.
        /// </summary>
        string GetClassName(int a)
        {
            string className = string.Empty;
            switch(a)
            {
                case 0:
                className = "执行者";
                break;
                case 1:
                className = "枪手";
                break;
                case 2:
                className = "机械师";
                break;
                case 3:
                className = "黑暗法师";
                break;
                case 4:
                className = "以太法师";
                break;
                case 5:
                className = "剑圣";
                break;
                case 6:
                className = "龙骑兵";
                break;
                case 7:
                className = "魔法剑士";
                break;
                case 8:
                className = "以太骑士";
                break;
                case 9:
                className = "赏金猎人";
                break;
                case 10:
                className = "枪炮法师";
                break;
                case 11:
                className = "大帅";
                break;
                case 12:
                className = "数卜师";
                break;
                case 13:
                className = "炼金术士";
                break;
                case 14:
                className = "奥术师";
                break;
                
            }
            return className;
        }

        /// <summary>
        /// Descriptions for class ids 0 to 14, in the same order as GetClassName. Other ids give an
        /// empty string.
        /// </summary>
        string GetClassDesc(int a)
        {
            string classDesc = string.Empty;
            switch(a)
            {
                case 0:
                classDesc = "执行者平衡他们在战斗中的进攻和防御。\n和皇家战士一样，他们希望给银河带来和平。";
                break;
                case 1:
                classDesc = "枪手利用他们在战斗中的枪\n炮技能从远处击败敌人。";
                break;
                case 2:
                classDesc = "相比于使用传统的以太武器，机械师\n用小工具和战斗芯片解锁他们真正的潜力。";
                break;
                case 3:
                classDesc = "黑暗法师用强大的魔法战斗芯片摧毁敌人，\n并且使用神秘的臂铠武器。";
                break;
                case 4:
                classDesc = "这些虔诚的学员利用支持\n魔法协助盟友。";
                break;
                case 5:
                classDesc = "剑圣在以太剑战斗中是不可匹敌的，\n会毁灭任何挑战他们的人。";
                break;
                case 6:
                classDesc = "龙骑兵专精于技术装备，使用巨大的\n以太长矛，是精英战斗部队。";
                break;
                case 7:
                classDesc = "魔法剑士融合了近战的凶猛和\n强大的魔法，擅长战斗的所有方面。";
                break;
                case 8:
                classDesc = "以太骑士是忠诚的战士，砍到敌人的同时\n使用支持魔法。";
                break;
                case 9:
                classDesc = "赏金猎人是远程武器和技术装备的大师，\n用他们的效率和破坏性完成任务。";
                break;
                case 10:
                classDesc = "枪炮法师拥有远程武器的终极武器库，\n能使用伤害法术和强大的枪械。";
                break;
                case 11:
                classDesc = "大帅战场是的自然领袖。\n他们从远处攻击，也能使用支持战斗芯片。";
                break;
                case 12:
                classDesc = "数卜师使用破坏性魔法和技术，\n从远处看着对手化为虚无。";
                break;
                case 13:
                classDesc = "炼金术士结合各种药水和魔法调合品\n在战场上提供最终援助。";
                break;
                case 14:
                classDesc = "奥术师是黑暗与光明魔法的大师，\n使得他们在任意战斗队伍中能扮演多种角色。";
               break;
                
            }
            return classDesc;
        }

        /// <summary>
        /// Returns a new array of six values: the race's own bonus row plus 2 in every position.
        /// Unlisted ids use race 0's row. Callers may change the result freely, as RefreshRaceStats
        /// does. For example, race 8 {0,3,0,0,0,0} becomes {2,5,2,2,2,2}.
        /// </summary>
        int[] GetRaceStats(int i)
        {
            int[] stats = new int[6];
        switch(i)
        {
            case 0:stats = new int[]{1,0,1,0,0,1};
            break;
            case 1:stats = new int[]{1,0,0,1,1,0};
            break;
            case 2:stats = new int[]{1,2,0,0,0,0};
            break;
            case 3:stats = new int[]{1,0,0,0,1,1};
            break;
            case 4:stats = new int[]{1,0,1,1,0,0};
            break;
            case 5:stats = new int[]{0,1,1,1,1,0};
            break;
            case 6:stats = new int[]{0,0,2,1,0,0};
            break;
            case 7:stats = new int[]{2,1,1,1,0,0};
            break;
            case 8:stats = new int[]{0,3,0,0,0,0};
            break;
            case 9:stats = new int[]{1,0,1,2,0,1};
            break;
            case 10:stats = new int[]{2,0,0,1,2,0};
            break;
            case 11:stats = new int[]{2,0,0,1,1,2};
            break;
            case 12:stats = new int[]{1,2,2,0,0,0};
            break;
            case 13:stats = new int[]{0,3,0,0,0,0};
            break;
            case 14:stats = new int[]{1,0,0,0,1,2};
            break;
            case 15:stats = new int[]{1,0,0,0,2,1};
            break;
            case 16:stats = new int[]{3,2,0,0,0,0};
            break;
            case 17:stats = new int[]{0,0,3,0,0,0};
            break;
            case 18:stats = new int[]{2,2,0,2,0,0};
            break;
            case 19:stats = new int[]{2,0,2,0,2,0};
            break;
            case 20:stats = new int[]{3,1,1,1,1,1};
            break;
            case 21:stats = new int[]{0,0,0,0,2,2};
            break;
            case 22:stats = new int[]{0,0,2,2,2,0};
            break;
            case 23:stats = new int[]{0,0,0,3,0,0};
            break;

            default:stats = new int[]{1,0,1,0,0,1};
            break;
            
              
        }
        // Adds the base of 2 that RefreshRaceStats later subtracts to show only the bonus.
        for(int j = 0;j < 6;j++)
        {
            stats[j]+=2;
        }
        return stats;
        }

        /// <summary>
        /// Ids 0 to 5 have names, and other ids give an empty string. The bFlag handlers keep
        /// curAllegiance at 0.
        /// </summary>
        string GetAllegianceName(int i)
        {
                    string allegiance = string.Empty;
            switch(i)
            {
                case 0:
                allegiance = "银河舰队";
                break;
                case 1:
                allegiance = "浮士德教堂";
                break;
                case 2:
                allegiance = "星光叛军";
                break;
                case 3:
                allegiance = "灰色谜团";
                break;
                case 4:
                allegiance = "废弃带雇佣兵";
                break;
                case 5:
                allegiance = "机器人科技企业";
                break;
            }
            return allegiance;
        }

        /// <summary>
        /// Profession 0 and 1 are the only named values, which matches the wrap range of the bProf
        /// handlers.
        /// </summary>
        string GetProfessionName(int i)
        {
            string profession = string.Empty;
            switch (i)
            {
                case 0:
                    profession = "标准";
                    break;
                case 1:
                    profession = "铁人：无存储/多人";
                    break;
            }
            return profession;
        }
}
