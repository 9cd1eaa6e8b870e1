// G40: a second player joins the local server.
using System.Linq;
using UnityEngine;
using Xunit;

public class MultiplayerTests : GameTest
{
	[Fact]
	public void Explore()
	{
		NewCharacter();
		foreach (var r in Host.buffer) System.Console.WriteLine("BUF " + r + " remote=" + r.toRemote);
		NetworkPlayer p = Host.Connect();
		foreach (var r in Host.rpcs.Skip(Host.rpcs.Count - 5)) System.Console.WriteLine("RPC " + r + " " + r.toRemote);
		Host.Disconnect(p);
		foreach (var r in Host.rpcs.Skip(Host.rpcs.Count - 5)) System.Console.WriteLine("RPC " + r + " " + r.toRemote);
		foreach (var e in Host.errors) System.Console.WriteLine("ERR " + e);
	}
}
