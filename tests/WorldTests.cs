using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
	static void Station(string npc)
	{
		Scenes.Button(npc, "Untagged", 12, MenuScript.player.transform.position);
		Host.Wait(0.2f);
		Tap("Up");
	}
	static void Dump()
	{
		foreach (string l in Host.log) System.Console.WriteLine("LOG " + l);
		foreach (string l in Host.errors) System.Console.WriteLine("ERR " + l);
	}

	[Fact]
	public void Explore1()
	{
		NewCharacter();
		Station("npc2107(Clone)");
		System.Console.WriteLine("menuGather " + Game.menuGather.activeSelf + " sd " + string.Join(",", GameScript.shipDroid));
		Click("1", "sd", 16);
		System.Console.WriteLine("sd " + string.Join(",", GameScript.shipDroid) + " obj1 " + Game.shipDroidObj[1].activeSelf);
		GameObject npc = null;
		Host.Build(() => { npc = new GameObject("npc2107(Clone)"); npc.AddComponent<GatherNPCScript>(); Host.Fill(npc); });
		Host.Wait(15);
		System.Console.WriteLine("gather0 icon " + Shown(Game.gatherStorageIcon[0]) + " q " + Game.txtQgatherStorage[0].text);
		Dump();
	}

	[Fact]
	public void Explore2()
	{
		Host.echo = m => { if (m.Contains("Set has")) System.Console.WriteLine(System.Environment.StackTrace); };
		SavedCharacter(0, 0, 42, 1000, 1);
		GameObject d = MenuScript.player.transform.FindChild("droid0") == null ? null : null;
		foreach (GameObject g in Host.Objects()) if (g.name == "droid0") d = g;
		System.Console.WriteLine("droid0 active " + d.activeSelf + " parent " + d.transform.parent + " head " + Shown(d.transform.FindChild("head").gameObject) + " pos " + d.transform.position);
		GameObject ore = null;
		Host.Build(() => { ore = new GameObject("ore"); ore.layer = 10; ore.AddComponent<BoxCollider>().isTrigger = true; ore.AddComponent<ObjectScript>().id = 0; Host.Fill(ore); ore.transform.position = MenuScript.player.transform.position + new Vector3(3, 2, 0); });
		System.Console.WriteLine("ore name " + ore.name + " at " + ore.transform.position);
		GameObject cursor = Scenes.Button("cursor", "Untagged", 30, ore.transform.position);
		cursor.GetComponent<BoxCollider>().isTrigger = true;
		Host.Step();
		System.Console.WriteLine("hovering " + GameScript.hoveringobj);
		Host.Mouse(ore.transform.position.x, ore.transform.position.y);
		Tap("Droid");
		Host.Wait(3);
		System.Console.WriteLine("droid pos " + d.transform.position + " act " + Game.activated[0]);
		foreach (GameObject g in Host.instantiated.Skip(15)) System.Console.WriteLine("INST " + g.name + " " + (g.GetComponent<ItemScript>() ? Shown(g.GetComponent<ItemScript>().b) : ""));
		System.Console.WriteLine("ore " + ore.transform.position + " stat5 " + Menuu.characterStat[5]);
		Host.Wait(45);
		System.Console.WriteLine("inv0 " + Shown(Game.invIcon[0]) + " q " + Game.txtQ[0].text);
		Dump();
	}

	[Fact]
	public void Explore3()
	{
		NewCharacter();

		GameObject o = null;
		Vector3 p = MenuScript.player.transform.position;
		Host.Build(() => { o = new GameObject("objective1(Clone)"); o.layer = 12; o.AddComponent<BoxCollider>(); o.AddComponent<ObjectiveScript>(); o.transform.position = p; });
		Host.Wait(0.2f);
		Tap("Up");
		System.Console.WriteLine("bar " + Game.barImmobile.activeSelf);
		Host.Wait(3);
		System.Console.WriteLine("bar " + Game.barImmobile.activeSelf + " done " + GameScript.objectivesComplete + " txt " + Game.txtObjectives[0].text + " menu " + Game.menuObjectivesComplete.activeSelf + " cadet " + GameScript.cadetValue);
		Host.Wait(5);
		System.Console.WriteLine("inv0 " + Shown(Game.invIcon[0]) + " " + Game.txtQ[0].text+ " inv1 " + Shown(Game.invIcon[1]) + " " + Game.txtQ[1].text);
		foreach (GameObject g in Host.instantiated.Skip(15)) System.Console.WriteLine("INST " + g.name);
		Dump();
	}

	[Fact]
	public void Explore4()
	{
		PreviewLabs.PlayerPrefs.SetInt("036exp", 95);
		PreviewLabs.PlayerPrefs.SetInt("042exp", 95);
		SavedCharacter(0, 0, 36, 730, 1, 42, 1000, 1);
		System.Console.WriteLine("biome " + SpawnerScript.curBiome + " gs " + string.Join(",", GameScript.GEARSTAT));
		GameScript.cadetValue = 20;
		GearChalice ch = null;
		Vector3 p = MenuScript.player.transform.position;
		Host.Build(() => { GameObject o = new GameObject("gearChalice"); o.AddComponent<BoxCollider>().isTrigger = true; ch = o.AddComponent<GearChalice>(); ch.txtDood = (GameObject)Resources.Load("txt"); Host.Fill(o); o.transform.position = p + new Vector3(0, 20, 0); });
		Host.Wait(0.1f);
		System.Console.WriteLine("txt " + ch.txtValue[0].text + " icon " + Shown(ch.icon));
		ch.transform.position = p;
		int n = Host.sounds.Count;
		Host.Wait(0.5f);
		System.Console.WriteLine("gs " + string.Join(",", GameScript.GEARSTAT) + " snd " + string.Join(",", Host.sounds.Skip(n)) + " icon " + ch.icon.activeSelf);
		foreach (GameObject g in Host.instantiated.Skip(15)) System.Console.WriteLine("INST " + g.name);
		Dump();
	}

	static string LastError() { return Host.instantiated.Last(g => g.name == "txtError(Clone)").GetComponent<TxtScript>().text[0].text; }
	[Fact]
	public void Explore5()
	{
		SavedCharacter(0, 0, 0, 52, 500, 1, 51, 100);
		Vector3 p = MenuScript.player.transform.position;
		ItemStandScript st = null;
		Host.Build(() => { GameObject o = new GameObject("itemStand(Clone)"); o.layer = 12; o.AddComponent<BoxCollider>(); st = o.AddComponent<ItemStandScript>(); Host.Fill(o); o.transform.position = p; });
		System.Console.WriteLine("stand " + st.txtName[0].text + " cost " + st.txtCost[0].text + " icon " + Shown(st.icon));
		Host.Wait(0.2f);
		Tap("Up");
		Host.Wait(1);
		System.Console.WriteLine("inv0 " + Shown(Game.invIcon[0]) + " " + Game.txtQ[0].text + " icon " + st.icon.activeSelf);
		foreach (GameObject g in Host.networkInstantiated) System.Console.WriteLine("NINST " + g.name + " " + (g.GetComponent<ItemScript>() ? Shown(g.GetComponent<ItemScript>().b) : ""));
		LorsavelStand ls = null;
		Host.Build(() => { GameObject o = new GameObject("lorsavelStand"); o.layer = 12; o.AddComponent<BoxCollider>(); ls = o.AddComponent<LorsavelStand>(); ls.itemID = 60; ls.cost = 30; Host.Fill(o); o.transform.position = p + new Vector3(0, 30, 0); });
		System.Console.WriteLine("ls " + ls.txtName[0].text + " cost " + ls.txtCost[0].text);
		MenuScript.player.transform.position = p + new Vector3(0, 30, 0);
		Host.Wait(0.2f);
		Tap("Up");
		Host.Wait(1);
		System.Console.WriteLine("inv1 " + Shown(Game.invIcon[1]) + " " + Game.txtQ[1].text);
		foreach (GameObject g in Host.networkInstantiated) System.Console.WriteLine("NINST " + g.name + " " + (g.GetComponent<ItemScript>() ? Shown(g.GetComponent<ItemScript>().b) : ""));
		Dump();
	}

	static T Near<T>(string name, float dx = 0) where T : MonoBehaviour
	{
		T s = null;
		Vector3 p = MenuScript.player.transform.position;
		Host.Build(() => { GameObject o = new GameObject(name); o.AddComponent<BoxCollider>().isTrigger = true; s = o.AddComponent<T>(); Host.Fill(o); o.transform.position = p + new Vector3(dx, 0, 0); });
		return s;
	}
	[Fact]
	public void Explore6()
	{
		NewCharacter();
		int n0 = Host.instantiated.Count;
		RelicScript r = Near<RelicScript>("relic");
		Host.Wait(0.5f);
		System.Console.WriteLine("relic txt " + Game.txtRelics[0].text + " biome " + SpawnerScript.curBiome + " shine " + r.shine.activeSelf + " spawned " + GameScript.spawnedRelic);
		Host.Wait(6);
		System.Console.WriteLine("relic gone " + (r == null));
		Host.Seed(1);
		AncientBuilding a = Near<AncientBuilding>("ancient");
		Host.Wait(1.5f);
		PlagueStand ps = Near<PlagueStand>("plague");
		Host.Wait(0.5f);
		System.Console.WriteLine("plague " + PlagueBeast.plagueCounter);
		VineScript v = null;
		Host.Build(() => { GameObject o = new GameObject("vine"); v = o.AddComponent<VineScript>(); Host.Fill(o); v.vineBase.AddComponent<BoxCollider>().isTrigger = true; v.vineBase.AddComponent<VineBaseScript>().p = o; v.vineBase.transform.position = MenuScript.player.transform.position; });
		Host.Wait(1);
		foreach (GameObject g in Host.instantiated.Skip(n0)) System.Console.WriteLine("INST " + g.name + " " + (g.GetComponent<ItemScript>() ? Shown(g.GetComponent<ItemScript>().b) : ""));
		foreach (GameObject g in Host.networkInstantiated) System.Console.WriteLine("NINST " + g.name);
		System.Console.WriteLine(string.Join(",", Host.sounds));
		Dump();
	}
}
