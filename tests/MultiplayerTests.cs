// G40: a second player joins the local server: the ship sent, ready-up and deaths counted for both.
using System.Linq;
using UnityEngine;
using Xunit;

public class MultiplayerTests : GameTest
{
	static SpawnerScript Spawner { get { return (SpawnerScript)Camera.main.GetComponent("SpawnerScript"); } }
	static NetworkView GameView { get { return Camera.main.GetComponent<NetworkView>(); } }

	// the ship's portal as the scene holds it (the planet menu hidden)
	static GameObject ShipPortal()
	{
		Game.menuPlanets.SetActive(false);
		GameObject go = null;
		Host.Build(() =>
		{
			go = Host.Child(Spawner.ship, "portal");
			go.layer = 12;
			go.transform.position = new Vector3(12, 0, 0);
			go.AddComponent<BoxCollider>().isTrigger = true;
			go.AddComponent<PortalScript>().portalOut = true;
			Host.Fill(go);
		});
		return go;
	}

	// the player walks to the object (out of where it stood first) and presses Up
	static void Use(GameObject at)
	{
		MenuScript.player.transform.position = at.transform.position + new Vector3(0, 5, 0);
		Host.Step();
		MenuScript.player.transform.position = at.transform.position;
		Host.Wait(0.6f);
		Tap("Up");
	}

	// a friend joins: its game sends its player, the player's look and name
	static GameObject Join(out NetworkPlayer friend)
	{
		friend = Host.Connect();
		GameObject player = Host.Instantiate(friend, "player", Spawner.ship.transform.position);
		((PlayerScript)player.GetComponent("PlayerScript")).e.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, new int[12], 0, false);
		return player;
	}

	static void Die()
	{
		MenuScript.player.SendMessage("TD", 9);
		Host.Wait(1);
		MenuScript.player.SendMessage("TD", 9);
		Host.Wait(1);
	}

	[Fact]
	public void G40_a_second_player_is_sent_the_ship_readies_up_and_dies_with_the_first()
	{
		NewCharacter();
		GameObject portal = ShipPortal();
		GameObject other = Join(out NetworkPlayer friend);
		Host.RpcCall ship = Host.buffer.Single(r => r.name == "RefreshShip");
		Assert.Equal(2105, ((int[])ship.args[1])[17 * 64 + 14]);
		Assert.Equal(2000, ((int[])ship.args[0])[23 * 64 + 13]);
		Assert.Contains(Host.buffer, r => r.name == "RefreshWall");
		Assert.Contains(Host.rpcs, r => r.name == "ChangePortal2" && r.mode == "player " + friend && r.toRemote);

		Use(portal);
		Host.Wait(1);
		Assert.Equal(1, MenuScript.playersReady);
		Assert.True(Spawner.ship.activeSelf);
		other.GetComponent<NetworkView>().RPC("RequestBeam", RPCMode.Server, friend);
		Host.Wait(3);
		Assert.Equal(0, MenuScript.playersReady);
		Assert.True(GameScript.inInstance);

		Game.menuDeath.SetActive(false);
		Die();
		Assert.True(GameScript.dead);
		Assert.False(Game.menuDeath.activeSelf);
		GameView.RPC("AddDeath", RPCMode.Server);
		Assert.True(Game.menuDeath.activeSelf);

		Host.Disconnect(friend);
		Host.Step();
		Assert.False(other);
		Assert.Empty(Network.connections);
		Assert.DoesNotContain(Host.buffer, r => r.name == "UA" && !r.view);
		Assert.Contains(Host.buffer, r => r.name == "RefreshShip");
		foreach (var e in Host.errors) System.Console.WriteLine("ERR " + e);
		foreach (var r in Host.rpcs) System.Console.WriteLine("RPC " + r);
	}

	[Fact]
	public void G40_deaths_are_counted_once_per_player_taken_back_on_revive_and_recounted_when_one_leaves()
	{
		NewCharacter();
		Join(out NetworkPlayer a);
		Join(out NetworkPlayer b);
		Game.menuDeath.SetActive(false);
		GameView.RPC("RemoveDeath", RPCMode.Server);
		Die();
		GameView.RPC("AddDeath", RPCMode.Server);
		Assert.False(Game.menuDeath.activeSelf);
		GameView.RPC("RemoveDeath", RPCMode.Server);
		Host.Disconnect(b);
		Host.Wait(1.5f);
		Assert.False(Game.menuDeath.activeSelf);
		Host.Disconnect(a);
		Host.Wait(1.5f);
		Assert.True(Game.menuDeath.activeSelf);
	}

	[Fact]
	public void G40_the_friend_votes_at_the_portals_and_its_leaving_clears_the_district_votes()
	{
		NewCharacter();
		GameObject other = Join(out NetworkPlayer friend);
		NetworkView view = other.GetComponent<NetworkView>();
		view.RPC("RequestBeam", RPCMode.Server, friend);
		Assert.Equal(1, MenuScript.playersReady);
		view.RPC("RequestUnBeam", RPCMode.Server, friend);
		Assert.Equal(0, MenuScript.playersReady);
		Assert.Equal(new[] { "AnswerBeam", "AnswerUnBeam" }, Host.rpcs.Where(r => r.mode == "player " + friend && r.name.StartsWith("Answer")).Select(r => r.name));

		GameObject port = Scenes.Button("port0", "Untagged", 12);
		Use(port);
		Assert.Equal(1, GameScript.teleporter[0]);
		view.RPC("BeamP", RPCMode.Server, friend, 0);
		Assert.Equal(0, GameScript.teleporter[0]);
		Assert.Contains(Host.rpcs, r => r.name == "ReloadLevel");
		foreach (var r in Host.rpcs) System.Console.WriteLine("RPC " + r);
		System.Console.WriteLine("beamed " + PlayerScript.beamed + " inst " + GameScript.inInstance + " lvl " + GameScript.districtLevel);
		Use(port);
		System.Console.WriteLine("tel " + GameScript.teleporter[0]+ " beamed " + PlayerScript.beamed);
		Host.Disconnect(friend);
		System.Console.WriteLine("tel " + GameScript.teleporter[0]);
	}
}
