using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class EnterTests : GameTest
{
	readonly ITestOutputHelper o;
	public EnterTests(ITestOutputHelper o) { this.o = o; }
	void Dump(string what) { o.WriteLine("== " + what); foreach (string e in Host.log) o.WriteLine("LOG " + e); Host.log.Clear(); }
	static GameObject Slot(int n, string tag = "Untagged") { return Click(n.ToString(), tag, 16); }
	static void Hover(int n, string tag = "Untagged") { GameObject s = Scenes.Button(n.ToString(), tag, 16); Host.Mouse(s.transform.position.x, s.transform.position.y); Host.Step(); }
	static void RightSlot(int n, string tag = "Untagged") { GameObject s = Scenes.Button(n.ToString(), tag, 16); Host.Mouse(s.transform.position.x, s.transform.position.y); Host.MouseButton(1); Host.Step(); Host.Wait(0.3f); }

	[Fact]
	public void ProbeDie()
	{
		NewCharacter(0, "Bob");
		MenuScript.player.SendMessage("TD", 999);
		Host.Wait(2);
		o.WriteLine("hp " + GameScript.hp);
		MenuScript.player.SendMessage("TD", 999);
		Host.Wait(1);
		o.WriteLine("dead " + GameScript.dead + " menuDeath " + Game.menuDeath.activeSelf + " unlocked " + Game.menuUnlocked.activeSelf);
		Click("bMainMenu");
		Host.Wait(1);
		o.WriteLine("level " + Application.loadedLevel + " isChar " + Pref("0isChar") + " name '" + PreviewLabs.PlayerPrefs.GetString("0名称") + "' id36 " + Pref("036id"));
		Click("bPlay");
		o.WriteLine("list " + string.Join("|", Menu.txtCharName.Take(2).Select(t => t.text)));
		Dump("die");
		foreach (string e in Host.errors.Distinct()) o.WriteLine("ERR " + e);
	}

	[Fact]
	public void ProbeDisc()
	{
		NewCharacter(0, "Bob");
		Tap("Inventory");
		Slot(0); Slot(4);
		Network.Disconnect();
		Host.Wait(1);
		o.WriteLine("level " + Application.loadedLevel + " 4id " + Pref("04id") + " 0id " + Pref("00id"));
		Dump("disc");
		foreach (string e in Host.errors.Distinct()) o.WriteLine("ERR " + e);
	}

	[Fact]
	public void XProbeStore()
	{
		SavedCharacter(0, 50, 36, 350, 1, 0, 60, 7, 2, 52, 1500);
		GameObject npc = Scenes.Button("npcStorage", "Untagged", 12, MenuScript.player.transform.position);
		Host.Wait(0.5f);
		Tap("Up");
		Dump("npc");
		o.WriteLine("storage " + Game.menuStorage.activeSelf + " cost " + Game.txtStorageCost[0].text);
		Slot(0);
		Slot(3, "storage");
		o.WriteLine("stored " + Shown(Game.storageIcon[3]) + " q " + Game.txtQStorage[3].text);
		Click("page1");
		o.WriteLine("page1 " + Shown(Game.storageIcon[3]));
		Click("bStorageU");
		o.WriteLine("upg cost " + Game.txtStorageCost[0].text + " credits " + Game.txtQ[2].text);
		Click("page1");
		o.WriteLine("page1 " + Shown(Game.storageIcon[3]));
		Click("bStorageU");
		Dump("st");
		foreach (string e in Host.errors.Distinct()) o.WriteLine("ERR " + e);
	}

	[Fact]
	public void XProbePick()
	{
		SavedCharacter(0, 50, 36, 350, 1, 0, 60, 7);
		Vector3 p = MenuScript.player.transform.position;
		Game.SpawnDroppedItem(61, p + new Vector3(6, 0, 0));
		Host.Wait(0.5f);
		GameObject it = Host.networkInstantiated.Last();
		o.WriteLine("item " + it.name + " layer " + it.layer + " at " + it.transform.position + " player " + MenuScript.player.transform.position);
		MenuScript.player.transform.position = it.transform.position;
		Host.Wait(0.5f);
		o.WriteLine("slot1 " + Shown(Game.invIcon[1]) + " item " + it.transform.position);
		GameObject orb = (GameObject)Object.Instantiate(Resources.Load("exp/exp3"), p + new Vector3(0, 6, 0), Quaternion.identity);
		orb.layer = 21;
		Host.Wait(0.5f);
		o.WriteLine("orb " + orb.transform.position + " layer " + orb.layer + " col " + orb.GetComponent<Collider>().enabled + " trig " + MenuScript.player.GetComponent<PlayerScript>().trigObj.transform.position);
		MenuScript.player.transform.position = orb.transform.position;
		Host.Step();
		o.WriteLine("orb " + orb.transform.position + " player " + MenuScript.player.transform.position+ " trig " + MenuScript.player.GetComponent<PlayerScript>().trigObj.transform.position);
		Host.Wait(0.5f);
		o.WriteLine("exp " + Game.txtEXP[0].text + " lvl " + GameScript.playerLevel);
		Dump("pick");
		foreach (string e in Host.errors.Distinct()) o.WriteLine("ERR " + e);
	}

	[Fact]
	public void XProbeUse()
	{
		PreviewLabs.PlayerPrefs.SetInt("0生命值", 1);
		SavedCharacter(0, 50, 36, 350, 1, 0, 60, 7, 1, 55, 1);
		PreviewLabs.PlayerPrefs.SetInt("0生命值", 1);
		o.WriteLine("hp " + GameScript.hp + "/" + GameScript.maxhp + " " + Game.txtHP[0].text);
		Tap("UseItem1");
		Host.Wait(1);
		o.WriteLine("hp " + GameScript.hp + "/" + GameScript.maxhp + " " + Game.txtHP[0].text + " q " + Game.txtQ[0].text);
		Tap("UseItem2");
		Host.Wait(1);
		o.WriteLine("portal " + Pref("portalUses8") + " slot1 " + Shown(Game.invIcon[1]));
		Dump("use");
		foreach (string e in Host.errors.Distinct()) o.WriteLine("ERR " + e);
	}
}
