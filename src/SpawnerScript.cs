/*
 * Builds and tears down the level each client sees, and moves players between the ship, towns and
 * battle districts. On the server, GenerateSeed or GenerateTown picks a random layout and packs it
 * into an int array. That array goes out as a buffered RPC, so every peer, including later
 * joiners, runs World or Town with the same numbers and instantiates matching chunks locally.
 * DestroyWorld clears the buffer, portals and chunks. DestroyWorldFinal then, on the server,
 * advances districtLevel and calls the next generator or sends BackToShip. Public static counters
 * and curBiome are reset or set at these transitions.
 */
using UnityEngine;
using System.Collections;

public class SpawnerScript : MonoBehaviour {

	/// <summary>
	/// FinalDes, Celestial and Destroyer each act only while their flag is false, and DestroyWorld
	/// sets all three back to false, so each runs at most once per level.
	/// </summary>
	bool finaldesed = false;
	/// <summary>
	/// DestroyWorld zeroes wallace, gromwell, perceval and ringabolt on every level teardown.
	/// </summary>
	public static int winston = 0;
	public static int bolgon = 0;
	public static int seizer = 0;
	public static int wallace = 0;
	public static int gromwell = 0;
	public static int perceval = 0;
	public static int ringabolt = 0;

	bool celestialed = false;
	bool destroyered = false;
	public GameObject musicbox;
	GameObject BABY;
	public static int spawnedMonsters;
	/// <summary>
	/// WaitLevelTick raises this to at most 3, and Awake sets it back to 0.
	/// </summary>
	public static int waitLevel;
	/// <summary>
	/// Set to 0 when returning to the ship.
	/// </summary>
	public static int hazards = 0;


	/// <summary>
	/// The layout is 2 columns by 9 rows, and GenerateSeed packs it into 1 + 2*9 = 19 ints, so
	/// changing either size changes the packed length that World reads.
	/// </summary>
	int gridWidth = 2;
	int gridHeight = 9;
	int townWidth = 2;
	int townHeight = 3;
	int levelLength = 2;
	int maxLevelHeight = 9;


	/// <summary>
	/// Picks the background, light, parallax and music assets; World and Town overwrite it from
	/// s[0], and DestroyWorldFinal sets it before generating.
	/// </summary>
	public static int curBiome = 2;
	
	int[] seed = new int[100];
	public GameObject shipInfo;
	public GameObject ship;
	GameObject[] localStuff = new GameObject[50];

	GameObject[] networkStuff = new GameObject[50];
	/// <summary>
	/// Four background renderers; entry n receives material "bg/b{biome}bg{n}", or the trans
	/// material on the ship.
	/// </summary>
	public GameObject[] bg = new GameObject[4];
	public Material trans;
	/// <summary>
	/// Locally instantiated level pieces; World and Town fill them from index 0 and
	/// DestroyWorldFinal destroys every entry.
	/// </summary>
	GameObject[] chunks = new GameObject[50];
	GameObject[] midChunks = new GameObject[20];
	GameScript gameScript;

	public GameObject mainLight;
	public GameObject backLights;




	void Awake() {

		waitLevel = 0;
		// Cached for Retry, TeleportPlayer, fading and objective calls; the main camera must carry
		// a GameScript.
		gameScript = (GameScript)Camera.main.GetComponent("GameScript");
	}

	[RPC]
	public void BackToShip() {
		// StartCoroutine runs BackToShipFinal up to its first yield before returning, so the ship,
		// backgrounds and teleport are set up before cadetValue and challengeLevel are cleared
		// below.
		print("recieved Back to Ship RPC");
		GameScript.inInstance = false;
		StartCoroutine(BackToShipFinal());
		GameScript.cadetValue = 0;
		GameScript.challengeLevel = 0;
	}


	[RPC]
	void Retry() {
		gameScript.Retry ();
	}


	IEnumerator BackToShipFinal() {
		hazards = 0;
		GameScript.districtLevel = 0;
		ship.SetActive(true);
		// While on the ship, the backgrounds get the trans material instead of a biome one.
		bg[0].GetComponent<Renderer>().material = trans;
		bg[1].GetComponent<Renderer>().material = trans;
		bg[2].GetComponent<Renderer>().material = trans;
		bg[3].GetComponent<Renderer>().material = trans;
		mainLight.gameObject.SetActive(false);
		backLights.SetActive(false);
		gameScript.TeleportPlayer (99);
		shipInfo.SetActive(false);
		// Quest 2 moves from state 1 to 2 only here, and the new state is stored in prefs so it
		// persists.
		if (GameScript.questline[2] == 1) {
			GameScript.questline[2]=2;
			PreviewLabs.PlayerPrefs.SetInt ("quest2", 2);
		}
		// Only the server sends Retry, and only when GameScript.retrying is set; RPCMode.All
		// delivers it to every peer.
		if (Network.isServer) {
			if (GameScript.retrying) {
				GetComponent<NetworkView>().RPC("Retry", RPCMode.All);
			}
		}
		
		// The 0.8 second pause falls between the teleport and the player reset and fade in.
		yield return new WaitForSeconds(0.8F);
		MenuScript.player.SendMessage("Reset");
		
		gameScript.DisableObjectives();
		
		musicbox.SendMessage("PlayTune", 1);
		gameScript.fadeObj.SendMessage("fadeIn2");
		

		
	}
	public void GenerateTown() {
		
		// Town seeds are [biome, midChunkKind], where Random.Range(0,2) gives 0 or 1, choosing
		// midChunk0 or midChunk1 in Town; curBiome must already hold the target biome.
		seed = new int[2];
		seed[0] = curBiome;
		seed[1]= Random.Range (0,2);
		
		// AllBuffered runs the RPC on every peer and replays it to players who join later, until
		// DestroyWorld removes buffered RPCs for this view.
		GetComponent<NetworkView>().RPC("CreateTown", RPCMode.AllBuffered, seed);
		
	}
	
	
	public void GenerateSeed() {

		print("GenerateSeed()");
		//Generates a random, simple level based on predetermined constraints
		int[,] grid = new int[gridWidth,gridHeight];
		// Column 0 always fills row mid (4) and one neighbour, row 5 or 3 depending on rando;
		// column 1 then gets three filled rows chosen by path and shape.
		int curW = 0;
		int mid = 4;
		int up;
		bool isUp = false;
		// Each filled cell holds 1 to 9 because Random.Range's int upper bound is exclusive; 0
		// means empty, and World later gives values above 3 a midChunk0.
		grid[curW, mid] = Random.Range(1,10);

		int rando = Random.Range (0,2);
		if (rando == 0) {
			isUp = true;
			grid[curW,mid+1] = Random.Range(1,10);
		}
		else {
			isUp = false;
			grid[curW,mid-1] = Random.Range (1,10);
		}
		curW++;

		// path 0 centres column 1 on mid; otherwise it follows isUp. In every case the rows stay
		// within mid-3 to mid+3, i.e. 1 to 7, inside the 9-row grid. Example: path 1, isUp true,
		// shape 0 fills rows 5, 6 and 7.
		int path = Random.Range(0,2);
		int shape = Random.Range(0,3);
		if (path == 0) { //PATH0, WAVY
			if (shape == 0) { //straight upish
				grid[curW,mid] = Random.Range(1,10);
				grid[curW,mid+1] = Random.Range (1,10);
				grid[curW,mid+2] = Random.Range (1,10);
			}
			else if (shape == 1) { //wavy bottom
				grid[curW,mid] = Random.Range (1,10);
				grid[curW,mid-1] = Random.Range (1,10);
				grid[curW,mid+1] = Random.Range (1,10);
			}
			else { //straight Downish
				grid[curW,mid] = Random.Range (1,10);
				grid[curW,mid-1] = Random.Range (1,10);
				grid[curW,mid-2] = Random.Range (1,10);
			}
		}
		else if (isUp) { //WAVY UP
			if (shape == 0) { //straight upish
				grid[curW,mid+1] = Random.Range(1,10);
				grid[curW,mid+2] = Random.Range (1,10);
				grid[curW,mid+3] = Random.Range (1,10);
			}
			else if (shape == 1) { //wavy bottom
				grid[curW,mid] = Random.Range (1,10);
				grid[curW,mid+1] = Random.Range (1,10);
				grid[curW,mid+2] = Random.Range (1,10);
			}
			else { //straight Downish
				grid[curW,mid+1] = Random.Range (1,10);
				grid[curW,mid] = Random.Range (1,10);
				grid[curW,mid-1] = Random.Range (1,10);
			}
		}
		else { //WAVY DOWN
			if (shape == 0) { //straight upish
				grid[curW,mid] = Random.Range(1,10);
				grid[curW,mid+1] = Random.Range (1,10);
				grid[curW,mid+2] = Random.Range (1,10);
			}
			else if (shape == 1) { //wavy bottom
				grid[curW,mid] = Random.Range (1,10);
				grid[curW,mid-1] = Random.Range (1,10);
				grid[curW,mid-2] = Random.Range (1,10);
			}
			else { //straight Downish
				grid[curW,mid-1] = Random.Range (1,10);
				grid[curW,mid-2] = Random.Range (1,10);
				grid[curW,mid-3] = Random.Range (1,10);
			}
		}


		
		int level = Random.Range (0,9);
		while (grid[curW,level] == 0) {
			level++;
			if (level > 8) {
				level = 0;
			}
		}
		curW++;
		
		
		
		
		
		



		int seedIndex=0;
		int k;
		int j;
		// 19 is one biome slot plus 2 columns of 9 rows.
		seed = new int[19];
		// A nextBiome of 98 keeps the current biome for this level.
		seed[seedIndex] = GameScript.nextBiome == 98 ? curBiome : GameScript.nextBiome;

		
		seedIndex++;
		// Packed column by column: cell (k,j) goes to seed[1 + k*9 + j], so grid[1,5] lands in
		// seed[15]; World reads it back in the same order.
		for (k = 0; k < gridWidth; k++) {
			for (j = 0; j < gridHeight; j++) {
				seed[seedIndex] = grid[k,j];
				seedIndex++;
			}
			
		}
		
		GetComponent<NetworkView>().RPC("CreateWorld", RPCMode.AllBuffered,seed);



	}

	/// <summary>
	/// Counts time spent on one district. Every 30 seconds, if districtLevel still equals the value
	/// captured at start, waitLevel rises by one up to 3. Starting from 0 it reaches 3 after 90
	/// seconds. The next tick clears waitLevelling, restarts the coroutine once if waitLevelNew was
	/// set, and ends. Any districtLevel change ends it without touching waitLevel.
	/// </summary>
	IEnumerator WaitLevelTick() {
		int current = GameScript.districtLevel;
		while (true) {
			yield return new WaitForSeconds(30);
			if (current == GameScript.districtLevel) { //still on the same level
				if (waitLevel < 3) {
					waitLevel++;
					print ("wait level increased " + waitLevel);
				}
				else {
					waitLevelling = false; //resets
					if (waitLevelNew) {
						StartCoroutine(WaitLevelTick());
						waitLevelNew = false;
					}
					break;
				} //timer stops

			}
			else { //new level
				break;
			} //stop coroutine
		}
	}
	bool waitLevelling = false;
	bool waitLevelNew = false;


	
	//RPC CALLS
	[RPC]
	void CreateWorld(int[] s){
		// Runs on every peer because GenerateSeed sends it buffered to all; the level itself is
		// built in World.
		print ("CreateWorld()");
		StartCoroutine(World(s));
	}

//### TOWN ###







	[RPC]
	void CreateTown(int[] s){
		// Like CreateWorld, but Town builds the single-chunk town layout.
		print ("CreateTown()");
		StartCoroutine(Town(s));
	}
	
	/// <summary>
	/// Builds a battle level from the packed seed on this peer. It hides the player and fades out
	/// for 0.5 seconds before swapping assets. It then lays the entrance, grid chunks and exit
	/// along x, teleports, waits 0.8 seconds and fades back in. Objectives, the end portal, bosses
	/// and babyStand are server-only, while clients forward quest events to the server by RPC.
	/// </summary>
	IEnumerator World(int[] s) {
		// The first district after the ship becomes level 1; later calls keep the value
		// DestroyWorldFinal set.
		if (GameScript.districtLevel == 0) {
			GameScript.districtLevel = 1;
		}
		MenuScript.player.GetComponent<NetworkView>().RPC("Invis", RPCMode.All);
		gameScript.fadeObj.SendMessage("fadeOut2");
		yield return new WaitForSeconds(0.5F);
		MenuScript.player.SendMessage("Reset");
		GameScript.inInstance = true;
		ship.SetActive(false);

		//BIOME
		curBiome = s[0];
		//changed game method to also change background
		bg[0].GetComponent<Renderer>().material = (Material) Resources.Load("bg/b" + curBiome + "bg0");
		// As with bg[0] above, each bg[n] loads "bg/b{biome}bg{n}"; biome 3, for example, gives
		// "bg/b3bg1" here.
		bg[1].GetComponent<Renderer>().material = (Material) Resources.Load("bg/b" + curBiome + "bg1");
		bg[2].GetComponent<Renderer>().material = (Material) Resources.Load("bg/b" + curBiome + "bg2");
		bg[3].GetComponent<Renderer>().material = (Material) Resources.Load("bg/b" + curBiome + "bg3");

		float[] pc = GetParallaxColors (curBiome);
		float[] lc = GetLight (curBiome);

		mainLight.gameObject.SetActive(true);
		// GetLight returns components already scaled to 0..1.
		mainLight.GetComponent<Light>().color = new Color (lc[0], lc[1], lc[2], lc[3]);
		backLights.SetActive (true);
		backLights.GetComponent<Renderer>().material = (Material) Resources.Load("par/parallax" + curBiome);

	




		//MAP
		int[,] grid = new int[gridWidth,gridHeight];
		int j;
		int seedIndex = 1;
		int x = 300;
		// y = -64 * (9/2) = -256 with integer division, so row j sits at -256 + 64j and the middle
		// row 4 lands at y 0, level with the entrance.
		int y = (-1)*64*(gridHeight/2);
		int chunkCount = 0;
		int midCounter = 0;

		//everything posted with local has no syncing over network. It is created immediately locally on each player's computer.
		
		for (int i = 0; i < gridWidth; i++) {
			// Must unpack in the column-major order GenerateSeed used, starting after the biome at
			// s[0].
			for (j = 0; j < gridHeight; j++) {
				grid[i,j] = s[seedIndex];
				seedIndex++;
				
			}
		}




//GENERATES CHUNKS AND ENTRANCE LIKEN TO CHUNK PROPERTIES





			//ENTRANCE THING
			chunks[chunkCount] = Instantiate(Resources.Load("z/entrance"),new Vector3(224.5F,0,5),Quaternion.Euler(0,0,0)) as GameObject;
			// The entrance occupies chunks[0], so grid chunks start at index 1.
			chunkCount++;
		for (int i = 0; i < gridWidth; i++) {
			for (j = 0; j < gridHeight; j++) {
				if (grid[i,j] > 0) {
					// Column i is placed at x = 300 + 128i, so column 1 sits at 428.
					chunks[chunkCount] = Instantiate(Resources.Load("z/chunk"), new Vector3(300 + (i*128), y + (j *64),5),Quaternion.Euler(0,180,180)) as GameObject;
					//1 right 2 down 3 left
					int[] sides = new int[4];
					// sides marks which neighbouring cells are filled: index 0 for row j+1, 1 for
					// column i+1, 2 for row j-1 and 3 for column i-1. The chunk receives the array
					// through InitializeSides.
					if (j > 0) {
						if (grid[i,j+1] > 0) {
							//GENERATE a one
							sides[0] = 1;
						}
					}
					if (i < gridWidth-1) {
						if (grid[i+1, j] > 0) {
							//generate a 2
							sides[1] = 1;
						}
					}
					if (j < gridHeight-1) {
						if (grid[i,j-1] >0 ) {
							//generate a three
							sides[2] = 1;
						}
					}
					if (i > 0) {
						if (grid[i-1, j] > 0 ){
							//generate a 4
							sides[3] = 1;
						}
					}
					chunks[chunkCount].SendMessage("InitializeSides",sides);
					chunkCount++;
					
					// Cells holding 4 to 9 get midChunk0 and 1 to 3 get midChunk1; Init is given
					// the chunk just created, at chunkCount-1.
					if (curBiome != 8 && curBiome != 11) { //if not town or tutorial
						if (grid[i,j] > 3) {
							midChunks[midCounter] = Instantiate (Resources.Load("z/midChunk0"), new Vector3(300 + (i*128), y + (j *64),5),Quaternion.Euler(0,180,180)) as GameObject;
							midChunks[midCounter].gameObject.SendMessage("Init",chunks[chunkCount-1]);
							midCounter++;
						}
						else if (grid[i,j] > 0) {
							midChunks[midCounter] = Instantiate (Resources.Load("z/midChunk1"), new Vector3(300 + (i*128), y + (j *64),5),Quaternion.Euler(0,180,180)) as GameObject;
							midChunks[midCounter].gameObject.SendMessage("Init",chunks[chunkCount-1]);
							midCounter++;
						}
					}
				}
				
			}
		}
		// In column-major order the last grid chunk is the highest filled row of column 1, and the
		// exit is placed at its height.
		chunks[chunkCount-1].SendMessage("AlmostEnd"); //modifies progress indicator
		//EXIT THING
			chunks[chunkCount] = Instantiate(Resources.Load("z/exit"),new Vector3(503.5F,chunks[chunkCount-1].transform.position.y,5),Quaternion.Euler(0,0,180)) as GameObject;
			chunkCount++;
			
		
		



	//TELEPORT TO FIRST CHUNK
		if (Network.isServer) {
			// chunkCount-1 is now the exit's index, which equals the number of entrance and grid
			// chunks. SpawnObjectives therefore picks among indices 1 up to that value minus 1. A
			// GenerateSeed layout has five filled cells, so the value is 6 and the indices run 1
			// to 5.
			SpawnObjectives(chunkCount-1);
			chunks[chunkCount-1].SendMessage("SpawnEndPortal");
		}
		gameScript.TeleportPlayer(0);
		yield return new WaitForSeconds(0.8F);
		musicbox.SendMessage("PlayTune", curBiome);
		gameScript.fadeObj.SendMessage("fadeIn2");
		// Boss counters restart for each new level.
		GameScript.wormBossCounter = 0;
		GameScript.hivemindCounter = 0;
		// Only the server spawns bosses, so each appears once in the shared session; the else-if
		// chain allows one special spawn per level.
		if (Network.isServer) {
			if (curBiome == 5) { //plague lord special
				MenuScript.player.SendMessage("SpawnPlague");
			}
			else if (curBiome == 4) { //golem boss
				MenuScript.player.SendMessage("SpawnGolem");
				// On the server, quest events call the guarded method directly; clients meeting
				// the same condition use the RPC branches below.
				if (Menuu.curAllegiance==0 && GameScript.allegianceQuest == 4) { 
					Destroyer ();
				}
			}
			else if (curBiome == 7) { //dragon boss
				MenuScript.player.SendMessage("SpawnDragon");
			}
			else if (curBiome == 3 && GameScript.challengeLevel > 2) { //bully boss
				MenuScript.player.SendMessage("SpawnBully");
			}
			else if (curBiome == 9) {
				MenuScript.player.SendMessage ("SpawnDemon");
			}
			else if (curBiome == 10) {
			}
			else if (curBiome == 2 && Menuu.curAllegiance == 0 && GameScript.allegianceQuest == 6) {
				Celestial ();
			}

			if (curBiome == 10) {
				print ("BABYSPAWN");
				 // Network.Instantiate creates the object on all peers, and the reference is kept
				 // so DestroyWorld can remove it.
				 BABY = Network.Instantiate(Resources.Load("obj/babyStand"),new Vector3(228,-7.6F,0),Quaternion.identity,0) as GameObject;
			}
			
		}
		 else if(curBiome == 4 && Menuu.curAllegiance == 0 && GameScript.allegianceQuest == 4) {
			// RPCMode.Server routes the request to the server, where the destroyered flag makes
			// repeated requests from several clients count once.
			GetComponent<NetworkView>().RPC ("Destroyer", RPCMode.Server);
		}
		else if (curBiome == 2 && Menuu.curAllegiance == 0 && GameScript.allegianceQuest == 6) {
			GetComponent<NetworkView>().RPC("Celestial", RPCMode.Server);
		}

		
		
	}

	[RPC]
	void FinalDes() {
		// The flag stops repeats until DestroyWorld clears it.
		if (!finaldesed) {
			finaldesed = true;
			MenuScript.player.SendMessage("FinalDes");
		}
	}

	[RPC]
	void Celestial() {
		if (!celestialed) {
			celestialed = true;
			MenuScript.player.SendMessage("Celestial");
		}
	}

	[RPC]
	void Destroyer() {
		if (!destroyered) {
			destroyered = true;
			MenuScript.player.SendMessage("Destroyer");
		}
	}

	/// <summary>
	/// Converts 0-255 channel values to 0..1 by dividing by 255, so 255 becomes 1 and 0 stays 0;
	/// biomes without a case get all zeros.
	/// </summary>
	float[] GetParallaxColors(int b) {
		float[] r = new float[8];
		switch (b) {
		case 0:
			r = new float[8] {255,74,0,255,255,26,0,255};
			break;
		case 1:
			r =  new float[8] {137,255,0,255,0,255,44,255};
			break;
		case 2: 
			r =  new float[8] {72,0,255,255,0,2,255,255};
			break;
		default:
			r = new float[8];
			break;
		}
		for (int i = 0; i < 8; i++) {
			r[i] = r[i]/255;
		}
		return r;
	}

	/// <summary>
	/// Applies the same scaling to an RGBA light colour; biomes 3 and 4 have alpha 0, and any
	/// unlisted biome yields black with alpha 0.
	/// </summary>
	float[] GetLight(int b) {
		float[] r = new float[4];
		switch (b) {
		case 0:
			r = new float[4] {255,111,0,255};
			break;
		case 1:
			r =  new float[4] {107,23,23,255};
			break;
		case 2: 
			r = new float[4] {0,44,255,255};
			break;
		case 3:
			r = new float[4] {255,185,0,0};
			break;
		case 4:
			r = new float[4] {255,227,0,0};
			break;
		default:
			r = new float[4];
			break;
		}
		for (int i = 0; i < 4; i++) {
			r[i] = r[i]/255;
		}
		return r;
	}




	//################# RPC OTHERS #####################


	IEnumerator Town(int[] s) {

		// Uses the same fade, asset and lighting sequence as World, but marks the player as not in
		// an instance and builds a fixed layout.
		MenuScript.player.GetComponent<NetworkView>().RPC("Invis", RPCMode.All);
		gameScript.fadeObj.SendMessage("fadeOut2");
		yield return new WaitForSeconds(0.5F);
		MenuScript.player.SendMessage("Reset");
		GameScript.inInstance = false;
		ship.SetActive(false);
		

		
		//FIRST ARRAY GIVES BIOME
		curBiome = s[0];
		// Picks the middle piece: 0 gives midChunk0, and any other value gives midChunk1.
		int midChunkKind = s[1];
		
		
		//changed game method to also change background
		bg[0].GetComponent<Renderer>().material = (Material) Resources.Load("bg/b" + curBiome + "bg0");
		bg[1].GetComponent<Renderer>().material = (Material) Resources.Load("bg/b" + curBiome + "bg1");
		bg[2].GetComponent<Renderer>().material = (Material) Resources.Load("bg/b" + curBiome + "bg2");
		bg[3].GetComponent<Renderer>().material = (Material) Resources.Load("bg/b" + curBiome + "bg3");
		
		float[] pc = GetParallaxColors (curBiome);
		float[] lc = GetLight (curBiome);
		
		mainLight.gameObject.SetActive (true);
		mainLight.GetComponent<Light>().color = new Color (lc[0], lc[1], lc[2], lc[3]);
		backLights.SetActive (true);
		backLights.GetComponent<Renderer>().material = (Material) Resources.Load("par/parallax" + curBiome);

		
		
		
		
		
		//MAP
		int[,] grid = new int[gridWidth,gridHeight];
		int j;
		int temp = 1;
		int x = 300;
		int y = (-1)*64*(gridHeight/2);
		int chunkCount = 0;
		int midCounter = 0;
		
		//everything posted with local has no syncing over network. It is created immediately locally on each player's computer.
		
		

		//CREATE CHUNKS
		//entrance chunk
		chunks[chunkCount] = Instantiate(Resources.Load("z/entrance"),new Vector3(224.5F,0,5),Quaternion.Euler(0,0,0)) as GameObject;
		chunkCount++;
		//tutorial chunk
			int i = 0;
			j =0;
			// The only grid chunk sits at (300, 0), between the entrance at x 224.5 and the exit
			// at x 375.5.
			chunks[chunkCount] = Instantiate(Resources.Load("z/chunk"), new Vector3(300 + (i*128), 0,5),Quaternion.Euler(0,180,180)) as GameObject;
			//1 right 2 down 3 left
			int[] sides = new int[4];
			// These are the indices World uses for column i+1 and column i-1; both are set because
			// the entrance and exit lie left and right of this chunk.
			sides[1] = 1;
			sides[3] = 1;
			chunks[chunkCount].SendMessage("InitializeSides",sides);
			chunkCount++;
		if (midChunkKind == 0) {
			midChunks[midCounter] = Instantiate (Resources.Load("z/midChunk0"), new Vector3(300 + (i*128), 0,5),Quaternion.Euler(0,180,180)) as GameObject;
			midChunks[midCounter].gameObject.SendMessage("Init",chunks[chunkCount-1]);
			midCounter++;
		}
		else {
			midChunks[midCounter] = Instantiate (Resources.Load("z/midChunk1"), new Vector3(300 + (i*128), 0,5),Quaternion.Euler(0,180,180)) as GameObject;
			midChunks[midCounter].gameObject.SendMessage("Init",chunks[chunkCount-1]);
			midCounter++;
		}		//exit chunk
		chunks[chunkCount] = Instantiate(Resources.Load("z/exit"),new Vector3(375.5F,chunks[chunkCount-1].transform.position.y,5),Quaternion.Euler(0,0,180)) as GameObject;
		chunkCount++;
		
		if (Network.isServer) {
			// The town portal goes on the exit chunk, the last one created.
			chunks[chunkCount-1].SendMessage("SpawnTownPortal");

			//free allegiance mods
			//shroudeater
			if (curBiome == 8 && Menuu.curAllegiance == 0 && GameScript.allegianceQuest == 9) {
				FinalDes ();
			}
		}
		else if (curBiome == 8 && Menuu.curAllegiance == 0 && GameScript.allegianceQuest == 9) {
			// Clients meeting the quest condition ask the server to run FinalDes.
			GetComponent<NetworkView>().RPC ("FinalDes", RPCMode.Server);
		}

		gameScript.TeleportPlayer(0);
		yield return new WaitForSeconds(0.8F);
		musicbox.SendMessage("PlayTune", curBiome);
		gameScript.fadeObj.SendMessage("fadeIn2");
		GameScript.wormBossCounter = 0;
		GameScript.hivemindCounter = 0;
		
	}




	
	/// <summary>
	/// Marks three distinct chunks among indices 1 to maxs-1 as objectives, skipping chunks[0], the
	/// entrance. Collisions probe forward and wrap to 1: with maxs 6, a taken 5 moves to 6, which
	/// wraps to 1. The loop needs at least three candidate chunks to end, which the five-chunk
	/// battle layout provides.
	/// </summary>
	void SpawnObjectives(int maxs) {

		int i;
		int objectiveCount = 3;
		int[] spawned = new int[maxs];
		for (i = 0; i < objectiveCount; i++) {
			int ran = Random.Range (1,maxs); //never the starting chunk, no one will notice anyways
			while (spawned[ran] == 1) {
				ran++;
				if (ran >= maxs) {
					ran = 1;
				}
			}
			spawned[ran] = 1;
			chunks[ran].SendMessage("SetObjective");
		}
	}
	
	
	
	/// <summary>
	/// Tears down the current level on every peer that gets the RPC. The server also deletes
	/// networked objects and clears buffered RPCs, so late joiners do not rebuild the old level.
	/// advance is passed on to DestroyWorldFinal, where 1 moves to the next district.
	/// </summary>
	[RPC] 
	public void DestroyWorld(int advance){
		//FOR DESTROYERS/HAT
		finaldesed = false;
		celestialed = false;
		destroyered = false;
		wallace = 0;
		gromwell = 0;
		perceval = 0;
		ringabolt = 0;

		if (BABY != null && Network.isServer) {
			Network.RemoveRPCs(BABY.gameObject.GetComponent<NetworkView>().viewID);
			Network.Destroy(BABY.gameObject);
		}
		GameScript.wormBossCounter = 0;
		GameScript.hivemindCounter = 0;
		GameScript.bullyCounter = 0;
		GameScript.scarabCounter = 0;


		print("DestroyWorld()");
		GameScript.objectivesComplete = 0;
		if(Network.isServer) {
			for (int i = 0; i < 4; i++) {
				// Unity objects test false once destroyed or unset, so empty portal slots are
				// skipped.
				if(GameScript.endPortal[i]) {
					Network.RemoveRPCs(GameScript.endPortal[i].GetComponent<NetworkView>().viewID);
					Network.RemoveRPCs(GameScript.endPortalUA[i].gameObject.GetComponent<NetworkView>().viewID);
					Network.Destroy(GameScript.endPortal[i].gameObject);
				}
			}
			// Removes the buffered CreateWorld or CreateTown call sent on this view.
			Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
			Camera.main.SendMessage ("StartWipe");
		}
		StartCoroutine(DestroyWorldFinal(advance));
	}
	
	IEnumerator DestroyWorldFinal(int advance) {
		GameScript.curBonusPortal = 0;
		GameScript.objectivesComplete = 0;
		
		//cleanses level
		yield return new WaitForSeconds(0.5F);
		// Bonus portal cleanup runs after the 0.5 second delay.
		if(Network.isServer) {
			for (int j = 0; j < 3; j ++) {
				if(GameScript.bonusPortals[j]) {
					Network.RemoveRPCs(GameScript.bonusPortals[j].gameObject.GetComponent<NetworkView>().viewID);
					Network.RemoveRPCs(GameScript.bonusPortalsUA[j].gameObject.GetComponent<NetworkView>().viewID);
					Network.Destroy(GameScript.bonusPortals[j].gameObject);
				}
			}
		}
		
		int k;
		
		
		//Destroys local stuff
		//these should be deleted when:
		//load new world, return to ship
		
		for (k = 0; k < 50; k++) {
			// The loop bounds match the array sizes, 50 and 20; empty or already destroyed slots
			// test false.
			if (chunks[k]) {
				Destroy (chunks[k].gameObject);
			}
		}
		for (k = 0; k < 20; k++) {
			if (midChunks[k]) {
				Destroy (midChunks[k].gameObject);
			}
		}

		
		// A short pause comes before the server generates the next level.
		yield return new WaitForSeconds(0.2F);
		//then generates next wave 
		
		if(Network.isServer&&advance==1) {
			//increases instacne level
			//same function as boss kill, but quicker change

			if (GameScript.nextBiome != 99) {
				// A nextBiome of 99 sends everyone back to the ship instead.
				print("Going to Next Instance");
				GameScript.districtLevel++;
				// Even district numbers are towns and odd ones battles: 1 becomes 2 and loads a
				// town, while 2 becomes 3 and loads a battle.
				if (GameScript.districtLevel %2 == 0) {
					GameScript.isTown = true;
					curBiome = GameScript.nextBiome;
					GenerateTown();
					
				}
				else { //GOING TO BATTLE DISTRICT
					//restores town biome as current, so that, if dies, returns to biome
					if (GameScript.isTown) {
						// On leaving a town, curBiome returns to the town biome before nextBiome
						// may override it.
						curBiome = GameScript.townBiome;
					}
					GameScript.isTown = false;
					
					//chaos to the infinity chest and whalekeeper
					if (GameScript.nextBiome == 98) {
						
					}
					else {
						// Skipped when nextBiome is 98, which leaves curBiome as set above;
						// GenerateSeed also writes curBiome for 98.
						curBiome = GameScript.nextBiome;
					}
					// FIRST INSTANCE / TUTORIAL DEALIO
					if (curBiome == 8 || curBiome == 11) {
						// Biomes 8 and 11 get the town layout even on odd districts.
						GenerateTown();
					}
					else {
						GenerateSeed();
					}
					
				}
				
			}
			else {
				print("back to ship");
				// BackToShip runs on every peer through RPCMode.All.
				GameScript.isTown = false;
				GetComponent<NetworkView>().RPC("BackToShip", RPCMode.All);
			}
			

			
		}
		
		
	}



}
