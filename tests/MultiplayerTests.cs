// G40: a second player joins the local server: the ship sent, ready-up and deaths counted for both.
using System.Linq;
using UnityEngine;
using Xunit;

public class MultiplayerTests : GameTest
{
	/// <summary>
	/// Both properties look up the main camera's components each time they are read.
	/// </summary>
	static SpawnerScript Spawner { get { return (SpawnerScript)Camera.main.GetComponent("SpawnerScript"); } }
	static NetworkView GameView { get { return Camera.main.GetComponent<NetworkView>(); } }

	// a friend joins: its game sends its player and the player's look, as MenuScript does
	static GameObject Join(out NetworkPlayer friend)
	{
		friend = Host.Connect();
		// The friend's player is made at the ship, and its look is sent buffered with twelve zero
		// ids. That look is the last buffered call after Join.
		GameObject player = Host.Instantiate(friend, "player", Spawner.ship.transform.position);
		((PlayerScript)player.GetComponent("PlayerScript")).e.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, new int[12], 0, false);
		return player;
	}

	// two deadly hits (the first one spares)
	static void Die()
	{
		MenuScript.player.SendMessage("TD", 9);
		Host.Wait(1);
		MenuScript.player.SendMessage("TD", 9);
		Host.Wait(1);
	}

	[Fact]
	public void G40_a_second_player_is_sent_the_ship_readies_up_and_dies_with_the_first_then_leaves()
	{
		NewCharacter();
		GameObject portal = Host.Find("portal");
		GameObject other = Join(out NetworkPlayer friend);
		Host.RpcCall look = Host.buffer.Last();
		ChunkWorld tiles = Game.chunkWorldObj.GetComponent<ChunkWorld>();
		// The ship must be buffered exactly once on chunkWorldObj, with arrays matching the
		// flattened grid and gridSpecial. The wall grid goes in its own buffered call.
		Host.RpcCall ship = Host.buffer.Single(r => r.name == "RefreshShip" && r.view.gameObject == Game.chunkWorldObj);
		Assert.Equal(2105, tiles.gridSpecial[17, 14]);
		Assert.Equal(tiles.grid.Cast<int>(), (int[])ship.args[0]);
		Assert.Equal(tiles.gridSpecial.Cast<int>(), (int[])ship.args[1]);
		Assert.Equal(Game.WallManager.GetComponent<ChunkWorld>().grid.Cast<int>(), (int[])Host.buffer.Single(r => r.name == "RefreshWall").args[0]);
		// The portal change is sent only to the new player.
		Assert.Contains(Host.rpcs, r => r.name == "ChangePortal2" && r.mode == "player " + friend);

		Use(portal);
		Host.Wait(1);
		// The host at the portal counts one player ready, yet the ship stays until the friend also
		// asks to beam.
		Assert.Equal(1, MenuScript.playersReady);
		Assert.True(Spawner.ship.activeSelf);
		other.GetComponent<NetworkView>().RPC("RequestBeam", RPCMode.Server, friend);
		Host.Wait(3);
		Assert.True(GameScript.inInstance);
		Assert.False(Spawner.ship.activeSelf);

		// The host is dead, but the death menu waits until the friend's death is added.
		Die();
		Assert.True(GameScript.dead);
		Assert.False(Game.menuDeath.activeSelf);
		GameView.RPC("AddDeath", RPCMode.Server);
		Assert.True(Game.menuDeath.activeSelf);

		// Leaving removes the friend's object and its buffered look. The buffered ship stays in
		// the buffer.
		Host.Disconnect(friend);
		Host.Step();
		Assert.False(other);
		Assert.Empty(Network.connections);
		Assert.DoesNotContain(look, Host.buffer);
		Assert.Contains(ship, Host.buffer);
	}

	[Fact]
	public void G40_deaths_are_counted_once_per_player_taken_back_on_revive_and_recounted_when_one_leaves()
	{
		NewCharacter();
		Join(out NetworkPlayer a);
		Join(out NetworkPlayer b);
		// With two friends, add, remove and add again leave one death counted. The menu opens only
		// after both friends have left and the count is taken again.
		Die();
		GameView.RPC("AddDeath", RPCMode.Server);
		GameView.RPC("RemoveDeath", RPCMode.Server);
		GameView.RPC("AddDeath", RPCMode.Server);
		Assert.False(Game.menuDeath.activeSelf);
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
		// Beam and unbeam requests move playersReady up and down. Each request is answered to the
		// friend alone, in order.
		view.RPC("RequestBeam", RPCMode.Server, friend);
		Assert.Equal(1, MenuScript.playersReady);
		view.RPC("RequestUnBeam", RPCMode.Server, friend);
		Assert.Equal(0, MenuScript.playersReady);
		Assert.Equal(new[] { "AnswerBeam", "AnswerUnBeam" }, Host.rpcs.Where(r => r.mode == "player " + friend && r.name.StartsWith("Answer")).Select(r => r.name));

		view.RPC("RequestBeam", RPCMode.Server, friend);
		District();
		// The host's vote at port0 sets teleporter[0]. The friend's beam to 0 clears that vote and
		// enters the instance, and the friend's leaving clears its vote at 1.
		Use(Host.Find("port0"));
		Assert.Equal(1, GameScript.teleporter[0]);
		view.RPC("BeamP", RPCMode.Server, friend, 0);
		Assert.Equal(0, GameScript.teleporter[0]);
		Assert.True(GameScript.inInstance);
		Assert.Contains(Host.rpcs, r => r.name == "ReloadLevel");
		view.RPC("BeamP", RPCMode.Server, friend, 1);
		Assert.Equal(1, GameScript.teleporter[1]);
		Host.Disconnect(friend);
		Assert.Equal(0, GameScript.teleporter[1]);
	}
}
