using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class CombatTests : GameTest
{
	readonly ITestOutputHelper o;
	public CombatTests(ITestOutputHelper o) { this.o = o; }
	static object P(string n) { return typeof(GameScript).GetField(n, BindingFlags.Instance|BindingFlags.NonPublic|BindingFlags.Public|BindingFlags.Static).GetValue(Game); }

	static PlayerScript Player { get { return MenuScript.player.GetComponent<PlayerScript>(); } }

	// a fire slime beside the player, as a district spawns it
	static EnemyScript Slime(float dx)
	{
		GameObject e = Host.Prefab("e/fireSlime");
		e.layer = 9;
		e.AddComponent<BoxCollider>();
		e.AddComponent<NetworkR2>();
		EnemyScript s = e.AddComponent<FireSlime>();
		Host.Fill(e);
		s.target = null;
		e.GetComponent<Rigidbody>().isKinematic = true;
		GameObject g = (GameObject)Network.Instantiate(e, MenuScript.player.transform.position + new Vector3(dx, 0, 0), Quaternion.identity, 0);
		return g.GetComponent<FireSlime>();
	}

	static T Shot<T>(string path, float speed) where T : MonoBehaviour
	{
		T s = Scenes.Prefab<T>(path);
		if (s is Projectile pr) { pr.speed = speed; pr.deathTimer = 1; }
		return s;
	}

	[Fact]
	public void Probe()
	{
		NewCharacter();
		GameObject pl = MenuScript.player;
		o.WriteLine("hp " + GameScript.hp + "/" + GameScript.maxhp + " txt " + Text(Game.txtHP));
		pl.SendMessage("TD", 2); Host.Wait(0.1f);
		o.WriteLine("hp " + GameScript.hp + " txt " + Text(Game.txtHP));
		pl.SendMessage("TD", 2); Host.Wait(0.1f);
		o.WriteLine("hp (inv) " + GameScript.hp);
		Host.Wait(1);
		pl.SendMessage("BUR", 4); Host.Wait(0.1f);
		o.WriteLine("burn " + GameScript.burn + " txt " + Text(Game.txtBurn) + " obj " + Player.burnObj.activeSelf);
		Host.Wait(1.2f);
		o.WriteLine("burn " + GameScript.burn + " hp " + GameScript.hp + " txt " + Text(Game.txtBurn) + " obj " + Player.burnObj.activeSelf + " dead " + GameScript.dead);
		Host.Wait(3);
		o.WriteLine("burn " + GameScript.burn + " hp " + GameScript.hp + " obj " + Player.burnObj.activeSelf + " dead " + GameScript.dead + " menu " + Game.menuDeath.activeSelf);
		pl.SendMessage("FRO", 30); Host.Wait(0.1f);
		o.WriteLine("frost " + GameScript.frost + " txt " + Text(Game.txtFrost) + " obj " + Player.frostObj.activeSelf);
		Host.Button("Right", true); Host.Step(3);
		o.WriteLine("v " + pl.GetComponent<Rigidbody>().velocity);
		Host.Button("Right", false); Host.Step();
		foreach (var r in Host.rpcs) o.WriteLine("RPC " + r);
		foreach (var l in Host.log.Take(80)) o.WriteLine("LOG " + l);
	}
}
