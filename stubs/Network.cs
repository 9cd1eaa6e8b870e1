// Stand-in for the Unity engine's legacy networking (UnityEngine.Network, NetworkView): one process,
// the local player. RPCs for this player run at once; those for other players are recorded (Host.rpcs).
// Remote players are connected and disconnected from the host side.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RPCMode { Server, Others, OthersBuffered, All, AllBuffered }

	public struct NetworkPlayer
	{
		internal int id;
		internal NetworkPlayer(int id) { this.id = id; }
		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.id == b.id; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.id != b.id; }
		public override bool Equals(object o) { return o is NetworkPlayer p && p.id == id; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return id.ToString(); }
	}

	public struct NetworkViewID
	{
		internal int id;
		internal NetworkPlayer owner;
		public bool isMine { get { return owner == Network.player; } }
		public override string ToString() { return "ViewID " + id + " (owner " + owner + ")"; }
	}

	public class NetworkView : Component
	{
		NetworkViewID view = Network.NewViewID(Network.owner);
		public NetworkViewID viewID { get { return view; } set { view = value; } }
		public bool isMine { get { return view.isMine; } }

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (!Network.Connected(name)) return;
			bool local = mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && Network.isServer);
			bool remote = mode != RPCMode.Server || !Network.isServer;
			Host.RpcCall call = new Host.RpcCall { view = this, name = name, mode = mode.ToString(), args = args, run = local, toRemote = remote && Network.remotes.Count > 0 };
			Host.rpcs.Add(call);
			if (mode == RPCMode.AllBuffered || mode == RPCMode.OthersBuffered) Host.buffer.Add(call);
			if (local) Host.RunRPC(this, name, args);
		}
		public void RPC(string name, NetworkPlayer target, params object[] args)
		{
			if (!Network.Connected(name)) return;
			bool local = target == Network.player;
			Host.rpcs.Add(new Host.RpcCall { view = this, name = name, mode = "player " + target, args = args, run = local, toRemote = !local });
			if (local) Host.RunRPC(this, name, args);
		}
	}

	public static class Network
	{
		static int nextView = 1;
		internal static bool server;
		internal static readonly List<NetworkPlayer> remotes = new List<NetworkPlayer>();
		internal static NetworkPlayer owner; // of the views made now: this player, or a remote one whose objects arrive

		public static int minimumAllocatableViewIDs = 100;
		public static bool isServer { get { return server; } }
		/// <summary>
		/// Always false in this stub, since it can only act as a server; in Unity it is true while
		/// connected to a server as a client.
		/// </summary>
		public static bool isClient { get { return false; } }
		public static NetworkPlayer player { get { return new NetworkPlayer(0); } }
		public static NetworkPlayer[] connections { get { return remotes.ToArray(); } }

		internal static NetworkViewID NewViewID(NetworkPlayer owner) { return new NetworkViewID { id = nextView++, owner = owner }; }
		internal static bool Connected(string what)
		{
			if (server) return true;
			Host.Error("Can't send RPC function since no connection was started (" + what + ")");
			return false;
		}
		internal static void Reset() { server = false; remotes.Clear(); nextView = 1; }

		/// <summary>
		/// Always false in this stub; Unity checks the machine's actual addresses.
		/// </summary>
		public static bool HavePublicAddress() { return false; }
		/// <summary>
		/// All three arguments are ignored here; Unity uses them to limit connections, open the
		/// listening port and choose NAT punchthrough.
		/// </summary>
		public static void InitializeServer(int connections, int listenPort, bool useNat)
		{
			if (server) return;
			server = true;
			Host.Broadcast("OnServerInitialized", null);
		}
		public static void Disconnect()
		{
			if (!server) return;
			server = false;
			remotes.Clear();
			Host.Broadcast("OnDisconnectedFromServer", null);
		}
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			if (!server)
			{
				Host.Error("Failed Network.Instantiate because we are not connected.");
				return null;
			}
			Object o = Object.Instantiate(prefab, position, rotation);
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			NetworkView v = go.GetComponent<NetworkView>();
			v.viewID = NewViewID(player);
			Host.networkInstantiated.Add(go);
			return o;
		}
		public static void Destroy(GameObject gameObject)
		{
			if (gameObject) Object.Destroy(gameObject);
		}
		public static void DestroyPlayerObjects(NetworkPlayer playerID)
		{
			foreach (GameObject g in Host.Objects().ToArray())
			{
				NetworkView v = g.GetComponent(typeof(NetworkView), false) as NetworkView;
				if (v != null && v.viewID.owner == playerID) Object.Destroy(g);
			}
		}
		public static void RemoveRPCs(NetworkPlayer playerID) { Host.buffer.RemoveAll(r => !r.view || r.view.viewID.owner == playerID); }
		public static void RemoveRPCs(NetworkViewID viewID) { Host.buffer.RemoveAll(r => !r.view || r.view.viewID.id == viewID.id); }
	}
}
