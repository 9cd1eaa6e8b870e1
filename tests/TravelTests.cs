using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class TravelTests : GameTest
{
	readonly ITestOutputHelper o;
	public TravelTests(ITestOutputHelper o) { this.o = o; }

	static GameObject Npc(string path)
	{
		GameObject go = Host.Prefab(path);
		go.layer = 12;
		go.AddComponent<BoxCollider>().isTrigger = true;
		return go;
	}
	// the player walks to the object and presses Up
	static void Use(GameObject at)
	{
		MenuScript.player.transform.position = at.transform.position;
		Host.Wait(0.1f);
		Tap("Up");
	}

	// the district's chunks, the exit with its portal spots, and the portal with its appearance
	static void District()
	{
		foreach (string c in new[] { "z/entrance", "z/chunk", "z/midChunk0", "z/midChunk1" }) Host.Prefab(c);
		PlatformScript plat = Host.Child(Host.Prefab("z/chunk"), "platform").AddComponent<PlatformScript>();
		Host.Fill(plat.transform.parent.gameObject);
		GameObject exit = Host.Prefab("z/exit");
		EntranceScript entrance = exit.AddComponent<EntranceScript>();
		for (int i = 0; i < 4; i++) entrance.spawnSpot[i] = Host.Child(exit, "spot" + i);
		for (int i = 0; i < 4; i++) entrance.spawnSpot[i].transform.localPosition = new Vector3(i * 10, 0, 0);
		Host.Fill(exit);
		GameObject portal = Npc("portal");
		portal.AddComponent<PortalScript>();
		Host.Child(portal, "ua").AddComponent<PortalAppearance>().portal = portal;
		Host.Fill(portal);
	}

	[Fact]
	public void Probe3()
	{
		SavedCharacter(0, 0, 0, 2000, 3, 1, 2200, 2);
		Game.TileManager = Game.chunkWorldObj;
		ChunkWorld tiles = Game.chunkWorldObj.GetComponent<ChunkWorld>();
		ChunkWorld walls = Game.WallManager.GetComponent<ChunkWorld>();
		o.WriteLine("build " + GameScript.buildMode + " q " + Game.txtQ[0].text);
		Tap("UseItem1");
		Host.Wait(0.5f);
		o.WriteLine("build " + GameScript.buildMode + " block " + GameScript.curBlockID + " bar " + Game.buildBar.activeSelf);
		Game.hoverBuild.transform.position = new Vector3(30, 30, 0);
		Host.MouseButton(0); Host.Step();
		o.WriteLine("tile " + tiles.grid[23, 23] + " q " + Game.txtQ[0].text);
		Tap("UseItem2");
		Host.Wait(0.5f);
		Game.hoverBuild.transform.position = new Vector3(34, 30, 0);
		Host.MouseButton(0); Host.Step();
		o.WriteLine("wall " + walls.grid[24, 23] + " q " + Game.txtQ[1].text);
		Game.hoverBuild.transform.position = new Vector3(30, 30, 0);
		Host.MouseButton(1); Host.Step();
		o.WriteLine("tile " + tiles.grid[23, 23]);
		Game.hoverBuild.transform.position = new Vector3(38, 30, 0);
		Host.MouseButton(0); Host.Step();
		Tap("Cancel");
		Click("bQuit");
		Host.Wait(2);
		o.WriteLine("level " + Application.loadedLevel + " pref " + Pref("gridx25y23") + " " + Pref("wallx24y23"));
		Click("bPlay");
		Click("bs0");
		Host.Wait(2);
		tiles = Game.chunkWorldObj.GetComponent<ChunkWorld>();
		walls = Game.WallManager.GetComponent<ChunkWorld>();
		o.WriteLine("level " + Application.loadedLevel + " tile " + tiles.grid[23, 23] + " " + tiles.grid[25, 23] + " wall " + walls.grid[24, 23]);
		foreach (string e in Host.errors.Distinct()) o.WriteLine("ERR " + e);
		foreach (string l in Host.log) o.WriteLine("LOG " + l);
	}

	[Fact]
	public void Probe2()
	{
		District();
		NewCharacter();
		Host.Wait(2);
		GameObject portal = Scenes.Button("portal", "Untagged", 12);
		Use(portal);
		o.WriteLine("beamed " + PlayerScript.beamed + " ready " + MenuScript.playersReady + " inst " + GameScript.inInstance + " dl " + GameScript.districtLevel + " biome " + SpawnerScript.curBiome);
		Host.Wait(3);
		o.WriteLine("beamed " + PlayerScript.beamed + " ready " + MenuScript.playersReady + " inst " + GameScript.inInstance + " dl " + GameScript.districtLevel + " biome " + SpawnerScript.curBiome + " pos " + MenuScript.player.transform.position);
		int n = Host.log.Count;
		Use(Host.Find("port1"));
		o.WriteLine("beamed " + PlayerScript.beamed + " next " + GameScript.nextBiome + " tele " + GameScript.teleporter[1]);
		Host.Wait(3);
		o.WriteLine("beamed " + PlayerScript.beamed + " ready " + MenuScript.playersReady + " inst " + GameScript.inInstance + " dl " + GameScript.districtLevel + " biome " + SpawnerScript.curBiome + " town " + GameScript.isTown + " pos " + MenuScript.player.transform.position);
		foreach (GameObject p in GameScript.endPortal) if (p) o.WriteLine("PORT " + p.name + " " + p.transform.position);
		Use(Host.Find("port3"));
		Host.Wait(3);
		o.WriteLine("beamed " + PlayerScript.beamed + " ready " + MenuScript.playersReady + " inst " + GameScript.inInstance + " dl " + GameScript.districtLevel + " biome " + SpawnerScript.curBiome + " town " + GameScript.isTown + " pos " + MenuScript.player.transform.position);
		foreach (string l in Host.log.Skip(n)) o.WriteLine("LOG " + l);
	}

	[Fact]
	public void Probe()
	{
		Npc("npc/npc2105");
		NewCharacter();
		Game.menuPlanets.SetActive(false);
		Host.Wait(2);
		GameObject scout = Host.Find("npc2105(Clone)");
		o.WriteLine("scout " + scout.transform.position);
		Use(scout);
		o.WriteLine("menuPlanets " + Game.menuPlanets.activeSelf + " " + Text(Game.txtPlanetName) + " " + Text(Game.txtPortalUses) + " " + Text(Game.txtChallengeLevel) + " " + Text(Game.txtChallengeCost));
		Click("2", "planet", 16);
		o.WriteLine("planet " + Text(Game.txtPlanetName));
		Click("bPlanetTele");
		o.WriteLine("menuPlanets " + Game.menuPlanets.activeSelf + " next " + GameScript.nextBiome + " true " + GameScript.curPlanetTrue);
		foreach (string e in Host.errors.Distinct()) o.WriteLine("ERR " + e);
		foreach (string l in Host.log.Take(80)) o.WriteLine("LOG " + l);
	}
}
