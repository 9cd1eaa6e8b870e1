/*
 * Builds and syncs a 64x64 tile layout as one mesh, plus a separate layer of spawned objects, for
 * either a wall layer or a ship layer chosen by isWall. On the server, OnServerInitialized either
 * seeds a default layout or loads a saved one from PlayerPrefs. It then calls MultiplayerSupport,
 * which flattens the grids and sends them as buffered RPCs so that clients rebuild the same mesh
 * and objects. The tile edit methods turn a world position into a grid cell, change grid or
 * gridSpecial, rebuild, and broadcast again. CreateVisualMesh relies on map and meshFilter, which
 * Start sets up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshCollider))]
[RequireComponent(typeof(MeshRenderer))]
public class ChunkWorld : MonoBehaviour {
	/// <summary>
	/// Walls get no MeshCollider assignment, either here in Start or later in CreateVisualMesh.
	/// </summary>
	public bool isWall;
	private GameScript gameScript;
	public Texture2D Texture;
	/// <summary>
	/// Voxel occupancy sized from World's chunk dimensions. Start marks only layer y=0 as solid, so
	/// the mesh is one layer whose shape grid decides.
	/// </summary>
	public byte[,,] map;

	/// <summary>
	/// Tile ids per cell, indexed [x, z]; 0 means empty. CreateVisualMesh reads it with
	/// World.chunkWidth bounds, which match the default of 64.
	/// </summary>
	public int[,] grid = new int[64,64];
		/// <summary>
		/// Ids of the objects placed on cells. Values below 2400 load "npc/npc&lt;id&gt;" and
		/// values of 2400 and above load "prop/&lt;id&gt;".
		/// </summary>
		public int[,] gridSpecial = new int[64,64];
		/// <summary>
		/// Instances spawned for gridSpecial, kept so CreateSpecials can skip existing ones and
		/// destroy cleared ones.
		/// </summary>
		GameObject[,] gridSpecialObj = new GameObject[64,64];
	public Mesh visualMesh;
	protected MeshRenderer meshRenderer;
	protected MeshCollider meshCollider;
	protected MeshFilter meshFilter;
	
	void Start () {
		gameScript = Camera.main.GetComponent<GameScript>();
		meshRenderer = GetComponent<MeshRenderer>();
		if (!isWall) {
			meshCollider = GetComponent<MeshCollider>();
		}
		meshFilter = GetComponent<MeshFilter>();
		
		meshFilter.GetComponent<Renderer>().material.SetTexture("_MainTex", Texture);
		
		// The transparent shader and a 0.25 texture scale make a UV span of 1 cover one cell of a
		// 4x4 texture atlas.
		GetComponent<Renderer>().material.shader = Shader.Find(@"Legacy Shaders/Transparent/Diffuse");
		GetComponent<Renderer>().material.mainTextureScale = new Vector2(0.25f, 0.25f);
		
		map = new byte[World.currentWorld.chunkWidth, World.currentWorld.chunkHeight, World.currentWorld.chunkWidth];
		for(int xx = 0; xx < World.currentWorld.chunkWidth; xx++) { 
			for(int zz = 0; zz < World.currentWorld.chunkWidth; zz++) {
				map[xx, 0, zz] = 1;
			}
		}
	}

	private void OnServerInitialized(){
		if(Network.isServer){
			if(isWall){
				// The ship branch uses a different PlayerPrefs flag, so the wall and ship layers
				// are seeded once each. After that, the saved grids are loaded instead.
				if(PlayerPrefs.GetInt("船只") == 0){
					// Both coroutines do all of their work before their first yield, so the grid
					// is filled before MultiplayerSupport below sends it.
					StartCoroutine(CreateBaseShip()); // Create the base ship
					PlayerPrefs.SetInt("船只", 1);
				}
				else{
					StartCoroutine(LoadShip());
				}
			}
			else{
				if(PlayerPrefs.GetInt("墙") == 0){
					StartCoroutine(CreateBaseShip()); // Create the base ship
					PlayerPrefs.SetInt("墙", 1);
				}
				else{
					StartCoroutine(LoadShip());
				}
			}
			MultiplayerSupport();
		}
	}
	
	private void MultiplayerSupport(){
		// Clears earlier buffered RPCs for this view, so a joining client only receives the newest
		// snapshot.
		Network.RemoveRPCs(gameObject.GetComponent<NetworkView>().viewID);
		int[] flatGrid = new int[64*64]; // Holds the 2d array
		int[] flatGridSpecial = new int[64*64]; // Holds the special 2d array
		int index = 0;
		if(isWall){
			for(int xx = 0; xx < 64; xx ++){
				for(int zz = 0; zz < 64; zz ++){
					// Row-major flattening with index = xx*64 + zz. For example, cell (2, 5) lands
					// at index 133. The Refresh RPCs unpack in the same order.
					flatGrid[index] = grid[xx, zz];
					index ++;
				}
			}
			gameObject.GetComponent<NetworkView>().RPC("RefreshWall", RPCMode.OthersBuffered, flatGrid);
		}
		else{
			for(int xx = 0; xx < 64; xx ++){
				for(int zz = 0; zz < 64; zz ++){
					flatGrid[index] = grid[xx, zz];
					flatGridSpecial[index] = gridSpecial[xx, zz];
					index ++;
				}
			}
			gameObject.GetComponent<NetworkView>().RPC("RefreshShip", RPCMode.OthersBuffered, flatGrid, flatGridSpecial);
		}
	}
	
	private void OnPlayerConnected(NetworkPlayer networkPlayer){
		
	}
	
	[RPC]
	void RefreshWall(int[] flatGrid){
		// Snapshots shorter than 4096 entries are ignored, and the grid stays unchanged.
		if(flatGrid == null || flatGrid.Length < 64*64){
			return;
		}
		int index = 0;
		for(int xx = 0; xx < 64; xx ++){
			for(int zz = 0; zz < 64; zz ++){
				grid[xx, zz] = flatGrid[index];
				index ++;
			}
		}
		print("RefreshWall()");
		CreateVisualMesh();
	}
	[RPC]
	void RefreshShip(int[] flatGrid, int[] flatGridSpecial){
		if(flatGrid == null || flatGridSpecial == null || flatGrid.Length < 64*64 || flatGridSpecial.Length < 64*64){
			return;
		}
		int index = 0;
		for(int xx = 0; xx < 64; xx ++){
			for(int zz = 0; zz < 64; zz ++){
				grid[xx, zz] = flatGrid[index];
				gridSpecial[xx, zz] = flatGridSpecial[index];
				index ++;
			}
		}
		print("RefreshShip()");
		CreateVisualMesh();
		CreateSpecials();
	}
	/// <summary>
	/// Saves only on the server.
	/// </summary>
	void S(){
		if(Network.isServer)
			SaveShip();
	}
	
	void OnApplicationQuit(){
	}
		
	public void SaveShip(){
		if(Network.isServer){
			if(isWall){
				for(int xx = 0; xx < 64; xx ++){
					for(int zz = 0; zz < 64; zz ++){
						// One key per cell, so a wall save writes 4096 keys and a ship save writes
						// 8192.
						PlayerPrefs.SetInt("wallx" + xx + "y" + zz, grid[xx, zz]);
					}
				}
			}
			else{
				for(int xx = 0; xx < 64; xx ++){
					for(int zz = 0; zz < 64; zz ++){
						PlayerPrefs.SetInt("gridx" + xx + "y" + zz, grid[xx, zz]);
						PlayerPrefs.SetInt("gridSx" + xx + "y" + zz, gridSpecial[xx, zz]);
					}
				}
			}

			print("SaveShip() isWall: " + isWall);
		}
	}
	
	IEnumerator LoadShip(){
		print("LoadShip() isWall: " + isWall);
		if(isWall){
			for(int xx = 0; xx < 64; xx ++){
				for(int zz = 0; zz < 64; zz ++){
					// Reads the same per-cell keys that SaveShip writes.
					grid[xx, zz] = (PlayerPrefs.GetInt("wallx" + xx + "y" + zz));
				}
			}
			CreateVisualMesh();
		}
		else{
			for(int xx = 0; xx < 64; xx ++){
				for(int zz = 0; zz < 64; zz ++){
					grid[xx, zz] = (PlayerPrefs.GetInt("gridx" + xx + "y" + zz));
					gridSpecial[xx, zz] = PlayerPrefs.GetInt("gridSx" + xx + "y" + zz);
				}
			}
			CreateVisualMesh();
			CreateSpecials();
		}

		yield return null;
	}
	
	IEnumerator CreateBaseShip(){
		print("CreateBaseShip() isWall: " + isWall);
			if(isWall){
				for(int xx = 9; xx < 23; xx ++){ // Floor
					for(int zz = 14; zz < 18; zz ++){
						// Wall layout uses id 2200, which BuildFace maps to the second atlas cell
						// of the bottom row.
						grid[xx, zz] = 2200;
					}
				}
				for(int xx = 9; xx < 13; xx ++){ // Requirements
					grid[xx, 11] = 2200;
				}
				grid[11, 12] = 2200;
				grid[11, 13] = 2200;
				grid[12, 12] = 2200;
				grid[12, 13] = 2200;
				CreateVisualMesh();	
			}
			else{
				for(int xx = 13; xx < 23; xx ++){ // Top
					// Ship outline uses id 2000, which maps to the first atlas cell.
					grid[xx, 13] = 2000;
				}
				for(int xx = 8; xx < 23; xx ++){ // Bottom
					grid[xx, 18] = 2000;
				}
				for(int xx = 8; xx < 11; xx ++){ // Left
					grid[xx, 13] = 2000;
					grid[xx, 12] = 2000;
				}
	
				grid[8, 11] = 2000;
				grid[13, 11] = 2000;
				grid[13, 12] = 2000;
				for(int xx = 8; xx < 14; xx ++){
					grid[xx, 10] = 2000; // Bridge bars
				}
				for(int xx = 14; xx < 18; xx ++){
					grid[8, xx] = 2000; // Engine bars
				}
				for(int xx = 13; xx < 19; xx ++){
					grid[23, xx] = 2000; // Cargo bars
				}
				for(int xx = 9; xx < 16; xx ++){
					grid[xx, 15] = 2000; // Corridor bars
				}
	
				// Specials
				gridSpecial[9, 16] = 2100; // Pilot
				gridSpecial[11, 16] = 2101; // Pilot
				gridSpecial[13, 16] = 2102; // Pilot
				gridSpecial[15, 16] = 2103; // Pilot
				gridSpecial[15, 14] = 2104; // Captain
				gridSpecial[17, 14] = 2105; // Scout
				gridSpecial[21, 14] = 2106; // Storage logo
				gridSpecial[9, 11] = 2107; // Ai computer
				gridSpecial[9, 14] = 2108; // Fuel canisters
				gridSpecial[7, 16] = 2400; // Pilot Chair
				gridSpecial[7, 14] = 2400; // Captain Chair
				gridSpecial[7, 12] = 2400; // Scout Chair
	
				gridSpecial[12, 17] = 2401; // Chest
				gridSpecial[17, 17] = 2402; // Storage
				gridSpecial[21, 17] = 2401; // Chest
				gridSpecial[16, 14] = 2403; // Talent Machine
				CreateVisualMesh();	
				CreateSpecials();
			}
		yield return null;
	}
	void CreateSpecials(){
		// Reconciles objects with gridSpecial. A nonzero cell without an object gets one, and a
		// zero cell with an object has it destroyed. An existing object is left as is even if its
		// id changed.
		for(int xx = 0; xx < 64; xx ++){
			for(int zz = 0; zz < 64; zz ++){
				if(gridSpecial[xx, zz] > 0){
					if(gridSpecialObj[xx, zz] == null){ // If the game object doesn't exist
						if(gridSpecial[xx, zz] < 2400){
							// Cell-to-world mapping is the inverse of (p+62)/4. For example, cell
							// (9, 16) is placed at (-26, 2).
							gridSpecialObj[xx, zz] = Instantiate(Resources.Load("npc/npc" + gridSpecial[xx, zz]), new Vector3(xx*4-62, zz*4-62, 0.9f), Quaternion.identity) as GameObject;
						}
						else{
							gridSpecialObj[xx, zz] = Instantiate(Resources.Load("prop/" + gridSpecial[xx, zz]), new Vector3(xx*4-62, zz*4-62, 0.9f), Quaternion.identity) as GameObject;
						}
						// Ids 2105, 2106 and 2107 are left unparented. All the others follow this
						// transform.
						if(gridSpecial[xx, zz] != 2106 && gridSpecial[xx, zz] != 2107 && gridSpecial[xx, zz] != 2105){ // Logo sticks to wall
							gridSpecialObj[xx, zz].transform.parent = transform;
						}
					}
				}
				else if(gridSpecialObj[xx, zz]){ // If the game object exists
					Destroy(gridSpecialObj[xx, zz]);
				}
			}
		}
	}
	
	private bool InGrid(int xx, int zz){
		return xx >= 0 && zz >= 0 && xx < 64 && zz < 64;
	}
	
	/// <summary>
	/// msg holds world x, world z and the special id. It places the object at the given position,
	/// not snapped to the cell, and rebroadcasts.
	/// </summary>
	void PlaceTileSpecial(int[] msg){
		if(msg == null || msg.Length < 3){
			return;
		}
		int px = msg[0];
		int pz = msg[1];
		// Integer division truncates toward zero. For example, px = -25 gives 37/4 = 9, and px =
		// 190 gives 63. Any px from -65 to -62 also gives 0, while px = 194 gives 64 and is
		// rejected.
		int xx = (px+62)/4;
		int zz = (pz+62)/4;
		if(!InGrid(xx, zz)){
			return;
		}
		int b = msg[2];
		gridSpecial[xx, zz] = b;
		if(b >= 2400){
			gridSpecialObj[xx, zz] = Instantiate(Resources.Load("prop/" + gridSpecial[xx, zz]), new Vector3(px, pz, 0.9f), Quaternion.identity) as GameObject;
		}
		else{
			gridSpecialObj[xx, zz] = Instantiate(Resources.Load("npc/npc" + gridSpecial[xx, zz]), new Vector3(px, pz, 0.9f), Quaternion.identity) as GameObject;
		}
		if(b != 2106 && b != 2107 && b != 2105){ // Logo sticks to wall
			gridSpecialObj[xx, zz].transform.parent = transform;
		}
		MultiplayerSupport();
	}
	
	/// <summary>
	/// msg holds world x, world z and the tile id. It writes the cell, rebuilds the mesh and
	/// rebroadcasts.
	/// </summary>
	void PlaceTile(int[] msg){ // Places the tile and sends data to server
		if(msg == null || msg.Length < 3){
			return;
		}
		int px = msg[0];
		int pz = msg[1];
		int xx = (px+62)/4;
		int zz = (pz+62)/4;
		if(!InGrid(xx, zz)){
			return;
		}
		int b = msg[2];
		grid[xx, zz] = b;

		CreateVisualMesh();
		MultiplayerSupport();
	}
	
	/// <summary>
	/// msg holds world x and world z. A filled cell drops its id as an item at that position and is
	/// cleared. The snapshot is rebroadcast even when the cell was already empty.
	/// </summary>
	void DestroyTile(int[] msg){
		if(msg == null || msg.Length < 2){
			return;
		}
		int px = msg[0];
		int pz = msg[1];
		int xx = (px+62)/4;
		int zz = (pz+62)/4;
		if(!InGrid(xx, zz)){
			return;
		}
		if(grid[xx, zz] > 0){
			gameScript.SpawnDroppedItem(grid[xx, zz], new Vector3(px, pz, 0));
			grid[xx, zz] = 0;
			CreateVisualMesh();
		}
		
		MultiplayerSupport();
	}
	
	/// <summary>
	/// Same as DestroyTile, but for gridSpecial and its spawned object. The mesh is not rebuilt,
	/// because specials are separate objects.
	/// </summary>
	void DestroyTileSpecial(int[] msg){
		if(msg == null || msg.Length < 2){
			return;
		}
		int px = msg[0];
		int pz = msg[1];
		int xx = (px+62)/4;
		int zz = (pz+62)/4;
		if(!InGrid(xx, zz)){
			return;
		}
		if(gridSpecial[xx, zz] > 0){
			gameScript.SpawnDroppedItem(gridSpecial[xx, zz], new Vector3(px, pz, 0));
			Destroy(gridSpecialObj[xx, zz]);
			gridSpecial[xx, zz] = 0;
		}
		
		MultiplayerSupport();
	}
	
	void Update(){
		if(Input.GetKeyDown(KeyCode.P)){
			CreateVisualMesh();
		}
	}
	
	
	
	 
	/// <summary>
	/// Replaces the previous mesh so the old one is freed. It then walks every voxel and emits five
	/// quads for each solid voxel whose column has a tile id above 0.
	/// </summary>
	public virtual void CreateVisualMesh(){
		if(visualMesh)
			Destroy(visualMesh);
		visualMesh = new Mesh();
		
		List<Vector3> verts = new List<Vector3>();
		List<Vector2> uvs = new List<Vector2>();
		List<int> tris = new List<int>();
		
		for(int xx = 0; xx < World.currentWorld.chunkWidth; xx++){
			for(int yy = 0; yy < World.currentWorld.chunkHeight; yy++){
				for(int zz = 0; zz < World.currentWorld.chunkWidth; zz++){
					if(map[xx, yy, zz] != 0){ // If it's not empty
						if(grid[xx,zz] > 0){
								byte bk = map[xx, yy, zz];
								// Face indices 0 and 1 are the x-facing sides, 3 is the top, and 4
								// and 5 are the z-facing sides. Index 2 is not passed. The
								// reversed flag flips winding so opposite sides face outward.
								BuildFace(bk, new Vector3(xx, yy, zz), Vector3.up, Vector3.forward, false, verts, uvs, tris, grid[xx,zz], 0);
								BuildFace(bk, new Vector3(xx+1, yy, zz), Vector3.up, Vector3.forward, true, verts, uvs, tris, grid[xx,zz], 1);
								BuildFace(bk, new Vector3(xx, yy+1, zz), Vector3.forward, Vector3.right, true, verts, uvs, tris, grid[xx,zz], 3);
								BuildFace(bk, new Vector3(xx, yy, zz), Vector3.up, Vector3.right, true, verts, uvs, tris, grid[xx,zz], 4);
								BuildFace(bk, new Vector3(xx, yy, zz+1), Vector3.up, Vector3.right, false, verts, uvs, tris, grid[xx,zz], 5);
						}
					}
				}
			}
		}
		
		// Unity requires vertices to be set before triangles, because triangle indices are checked
		// against the current vertex count.
		visualMesh.vertices = verts.ToArray();
		visualMesh.uv =uvs.ToArray();
		visualMesh.triangles = tris.ToArray();
		visualMesh.RecalculateBounds();
		visualMesh.RecalculateNormals();
		meshFilter.mesh = visualMesh;
		if(!isWall){
			meshCollider.sharedMesh = visualMesh;
		}
	}
	
	
	/// <summary>
	/// Appends one quad, made of four vertices and two triangles, starting at the current vertex
	/// count. Shared lists let CreateVisualMesh build the whole mesh in one pass.
	/// </summary>
	public virtual void BuildFace(byte brick, Vector3 corner, Vector3 up, Vector3 right, bool reversed, List<Vector3> verts, List<Vector2> uvs, List<int> tris, int id, int face){
		int index = verts.Count;
		
		// Verts
		if(id < 2300){
			
			verts.Add(corner);
			verts.Add(corner + up);
			verts.Add(corner + up + right);
			verts.Add(corner + right);
		}
		else if(id >= 2300){
			
			// Ids of 2300 or more are drawn as half-depth blocks. The near z face moves to z+0.5,
			// the sides and top start at z+0.5, and the far face at z+1 is unchanged.
			if(face == 4){
				verts.Add(corner + new Vector3(0, 0, 0.5f));
				verts.Add(corner + new Vector3(0, 0, 0.5f) + up);
				verts.Add(corner + new Vector3(0, 0, 0.5f) + up + right);
				verts.Add(corner + new Vector3(0, 0, 0.5f) + right);
			}
			else if(face == 0 || face == 1){
				
				verts.Add(corner + new Vector3(0, 0, 0.5f));
				verts.Add(corner + up + new Vector3(0, 0, 0.5f));
				verts.Add(corner + up + right);
				verts.Add(corner + right);
			}
			else if(face != 5){
				verts.Add(corner + new Vector3(0, 0, 0.5f));
				verts.Add(corner + up);
				verts.Add(corner + up + right);
				verts.Add(corner + right + new Vector3(0, 0, 0.5f));
			}
			else{
				verts.Add(corner);
				verts.Add(corner + up);
				verts.Add(corner + up + right);
				verts.Add(corner + right);
			}
		}
		
		// Uvs
		if(id == 2000){ // Orange wall//wood
			uvs.Add(new Vector2(0, 0));
			uvs.Add(new Vector2(0, 1));
			uvs.Add(new Vector2(1, 1));
			uvs.Add(new Vector2(1, 0));
		}
		else if(id == 2001){
			uvs.Add(new Vector2(1, 1));
			uvs.Add(new Vector2(1, 2));
			uvs.Add(new Vector2(2, 2));
			uvs.Add(new Vector2(2, 1));
		}
		else if(id == 2002){
			uvs.Add(new Vector2(2, 0));
			uvs.Add(new Vector2(2, 1));
			uvs.Add(new Vector2(3, 1));
			uvs.Add(new Vector2(3, 0));
		}
		else if(id == 2300){
			uvs.Add(new Vector2(0, 1));
			uvs.Add(new Vector2(0, 2));
			uvs.Add(new Vector2(1, 2));
			uvs.Add(new Vector2(1, 1));
		}
		else if(id == 2200){ // Metal Wall
			uvs.Add(new Vector2(1, 0));
			uvs.Add(new Vector2(1, 1));
			uvs.Add(new Vector2(2, 1));
			uvs.Add(new Vector2(2, 0));
		}
		
		// The two triangles are (0,1,2) and (2,3,0), or (1,0,2) and (3,2,0) when not reversed. The
		// opposite order flips the face's front side.
		if(reversed){
			tris.Add(index);
			tris.Add(index + 1);
			tris.Add(index + 2);
			tris.Add(index + 2);
			tris.Add(index + 3);
			tris.Add(index);
		}
		else{		
			tris.Add(index + 1);
			tris.Add(index);
			tris.Add(index + 2);
			tris.Add(index + 3);
			tris.Add(index + 2);
			tris.Add(index);
		}
	}
	
	
	/// <summary>
	/// Only byte 1 is opaque. Byte 0, every other value, and positions outside the chunk count as
	/// transparent.
	/// </summary>
	public virtual bool IsTransparent(int x, int y, int z){
		byte b = GetByte(x, y, z);
		
		switch(b){
		case 0:
			return true;
		case 1:
			return false;
		}
		return true;
	}
	
	public virtual byte GetByte (int x, int y, int z){
		
		// Any position outside the chunk reads as 0, so callers can probe neighbours without
		// bounds checks.
		if(x < 0 || y < 0 || z < 0 || y>= World.currentWorld.chunkHeight || x >= World.currentWorld.chunkWidth || z >= World.currentWorld.chunkWidth){
			
			return 0;
		}
		
		return map[x, y, z];
	}
}
