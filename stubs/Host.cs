// Stand-in for the Unity engine: the host side, that the start (examples/) and the tests drive in
// place of the engine's player loop. It keeps the scene, runs the scripts' life (Awake, OnEnable,
// Start, FixedUpdate, Update, coroutines, OnDisable, OnDestroy), moves rigidbodies, sends trigger
// messages, destroys, clones, loads scenes, hands out prefabs and placeholders, and records what no
// one can see here (log, errors, RPCs, sounds). Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Box = UnityEngine.Physics.Box;

namespace UnityEngine
{
	public static class Host
	{
		public class RpcCall
		{
			public NetworkView view;
			public string name, mode;
			public object[] args;
			public bool run, toRemote;
			public override string ToString() { return name + " " + mode + " on " + (view ? view.gameObject.name : "(destroyed)"); }
		}

		// what the game showed or kept that no screen shows here
		public static readonly List<string> log = new List<string>();
		public static readonly List<string> errors = new List<string>();
		public static readonly List<Exception> exceptions = new List<Exception>();
		public static readonly List<RpcCall> rpcs = new List<RpcCall>();
		public static readonly List<RpcCall> buffer = new List<RpcCall>();
		public static readonly List<string> sounds = new List<string>();
		public static readonly List<GameObject> instantiated = new List<GameObject>();
		public static readonly List<GameObject> networkInstantiated = new List<GameObject>();
		public static Action<string> echo;
		public static bool quit;
		public static int frame;
		public static float time;

		internal static float step = 0.02f;
		internal static int pendingLevel = -1;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly HashSet<long> touching = new HashSet<long>();
		static readonly Dictionary<long, KeyValuePair<Collider, Collider>> touchingPairs = new Dictionary<long, KeyValuePair<Collider, Collider>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly Dictionary<Collider, int> colliderIds = new Dictionary<Collider, int>();
		static int batch, order, nextPlayer = 1;
		static GameObject hovered;
		static bool assetMode;

		// ---- the scene ----
		public static IReadOnlyList<GameObject> Objects() { return objects; }
		// any scene object by name, active or not
		public static GameObject Find(string name) { return objects.FirstOrDefault(g => g.name == name); }
		// the component the object holds, without adding an engine one
		public static T Get<T>(GameObject go) where T : class { return go.GetComponent(typeof(T), false) as T; }
		// the scripts of the scene's objects
		public static IEnumerable<MonoBehaviour> Scripts() { return scripts.Where(m => !m.destroyed && m.gameObject.registered); }

		internal static void Register(GameObject go)
		{
			go.order = order++;
			if (assetMode) { go.isAsset = true; return; }
			objects.Add(go);
			go.registered = true;
		}
		internal static void MakeAsset(GameObject go)
		{
			go.isAsset = true;
			objects.Remove(go);
			go.registered = false;
			foreach (Transform c in go.transform.children) MakeAsset(c.gameObject);
		}
		internal static IEnumerable<Collider> Colliders()
		{
			Collider.made.RemoveAll(c => c.destroyed);
			return Collider.made.Where(c => c.enabled && c.gameObject.registered && c.gameObject.activeInHierarchy);
		}

		// a new empty prefab for the path, that Resources.Load then gives; its children are made with Child
		public static GameObject Prefab(string path)
		{
			assetMode = true;
			GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			assetMode = false;
			assets[path] = go;
			return go;
		}
		// a new child object of parent (a prefab's or a scene object's)
		public static GameObject Child(GameObject parent, string name)
		{
			assetMode = parent.isAsset;
			GameObject go = new GameObject(name);
			assetMode = false;
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			return go;
		}

		// builds objects as a scene loads them: Awake and OnEnable run when build returns
		public static void Build(Action build)
		{
			batch++;
			try { build(); }
			finally
			{
				if (--batch == 0)
				{
					MonoBehaviour[] list = pendingAwake.ToArray();
					pendingAwake.Clear();
					foreach (MonoBehaviour m in list) Wake(m);
				}
			}
		}

		// fills a scene or prefab object as the editor's inspector would: each serialized field of an
		// engine object type that is still null, and each null element of such an array, gets a blank
		// placeholder; a null array of them becomes an empty one
		public static void Fill(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				foreach (FieldInfo f in Serialized(c.GetType()))
				{
					Type t = f.FieldType;
					if (Engine(t) && f.GetValue(c) == null) f.SetValue(c, Blank(t, f.Name, go));
					else if (t.IsArray && Engine(t.GetElementType()))
					{
						Array a = (Array)f.GetValue(c);
						if (a == null) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
						else
							for (int i = 0; i < a.Length; i++)
								if (a.GetValue(i) == null) a.SetValue(Blank(t.GetElementType(), f.Name + i, go), i);
					}
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) Fill(child.gameObject);
		}
		static bool Engine(Type t) { return typeof(Object).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly; }
		static IEnumerable<FieldInfo> Serialized(Type t)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized) yield return f;
		}
		static Object Blank(Type t, string name, GameObject owner)
		{
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				GameObject g = owner.isAsset ? Child(owner, name) : new GameObject(name);
				if (t == typeof(GameObject)) return g;
				if (t == typeof(Transform)) return g.transform;
				return g.GetComponent(t == typeof(Component) ? typeof(Transform) : t, true);
			}
			Object o = (Object)Activator.CreateInstance(t, true);
			o.name = name;
			return o;
		}

		// ---- Resources ----
		static readonly string[] materialDirs = { "a/", "aug/", "b/", "bg/", "cc/", "construct/", "droid/", "expG/", "flag/", "h/", "i/", "ie/", "mat/", "o/", "par/", "plat/", "r/", "sign/", "特质/", "z/z" };
		// the prefab registered for the path, else a blank placeholder of the asset's kind, the same one
		// for the same path: sounds under Au/ are AudioClips, the material paths give Materials (as the
		// call sites cast them), the rest are prefabs named, as Unity names an asset, by the last part of the path
		internal static Object Load(string path)
		{
			Object o;
			// An unknown path gives a blank placeholder here, unlike Unity's Resources.Load, which
			// returns null.
			if (assets.TryGetValue(path, out o) && o) return o;
			if (path.StartsWith("Au/")) o = new AudioClip();
			else if (materialDirs.Any(path.StartsWith) || path.StartsWith("iBack") || (path.StartsWith("z/entrance") && path.Length > 10)) o = new Material();
			else
			{
				assetMode = true;
				o = new GameObject();
				assetMode = false;
			}
			o.name = o is GameObject ? path.Substring(path.LastIndexOf('/') + 1) : path;
			assets[path] = o;
			return o;
		}

		// ---- the scripts' life ----
		internal static void Added(MonoBehaviour m)
		{
			m.order = order++;
			scripts.Add(m);
			if (m.gameObject.isAsset) return;
			if (batch > 0) pendingAwake.Add(m);
			else Wake(m);
		}
		static void Wake(MonoBehaviour m)
		{
			if (m.destroyed || m.awoken || !m.gameObject.activeInHierarchy || m.gameObject.isAsset) return;
			m.awoken = true;
			Call(m, "Awake");
			if (!m.destroyed && m.gameObject.activeInHierarchy && !m.enabledCalled)
			{
				m.enabledCalled = true;
				Call(m, "OnEnable");
			}
		}
		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (go.isAsset || (!nowActive && go.destroyed)) return;
			foreach (GameObject g in Tree(go).ToArray())
			{
				if (g.activeInHierarchy != nowActive) continue;
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour m = c as MonoBehaviour;
					if (m == null || m.destroyed) continue;
					if (nowActive)
					{
						if (batch > 0 && !m.awoken) { if (!pendingAwake.Contains(m)) pendingAwake.Add(m); continue; }
						if (!m.awoken) Wake(m);
						else if (!m.enabledCalled) { m.enabledCalled = true; Call(m, "OnEnable"); }
					}
					else if (m.enabledCalled)
					{
						m.enabledCalled = false;
						Call(m, "OnDisable");
						foreach (Coroutine co in coroutines) if (co.owner == m) co.stopped = true;
					}
				}
			}
		}
		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.children.ToArray())
				foreach (GameObject g in Tree(c.gameObject)) yield return g;
		}

		// the most derived declaration of a message, of any access; with a value, one that takes it
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + "|" + name + "|" + args;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name).ToArray();
				if (args < 0) found = ms.FirstOrDefault(m => m.GetParameters().Length == 0);
				else found = ms.FirstOrDefault(m => m.GetParameters().Length == args) ?? ms.FirstOrDefault(m => m.GetParameters().Length == 0);
			}
			methods[key] = found;
			return found;
		}
		static void Call(MonoBehaviour m, string message)
		{
			MethodInfo mi = FindMethod(m.GetType(), message, -1);
			if (mi != null) Invoke(m, mi, null);
		}
		internal static object Invoke(MonoBehaviour m, MethodInfo mi, object[] args)
		{
			try
			{
				ParameterInfo[] ps = mi.GetParameters();
				object[] call = ps.Length == 0 ? null : Convert(ps, args);
				object r = mi.Invoke(m, call);
				if (r is IEnumerator e) return StartCoroutine(m, e);
				return r;
			}
			catch (TargetInvocationException x) { Exception(x.InnerException ?? x, m.GetType().Name + "." + mi.Name); }
			catch (Exception x) when (x is ArgumentException || x is InvalidCastException || x is TargetParameterCountException) { Exception(x, m.GetType().Name + "." + mi.Name); }
			return null;
		}
		static object[] Convert(ParameterInfo[] ps, object[] args)
		{
			object[] r = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				object a = args != null && i < args.Length ? args[i] : null;
				Type t = ps[i].ParameterType;
				if (a != null && !t.IsInstanceOfType(a) && a is IConvertible && typeof(IConvertible).IsAssignableFrom(t)) a = System.Convert.ChangeType(a, t);
				if (a == null && t.IsValueType) a = Activator.CreateInstance(t);
				r[i] = a;
			}
			return r;
		}
		internal static void Exception(Exception x, string where)
		{
			exceptions.Add(x);
			Print("Exception in " + where + ": " + x.GetType().Name + ": " + x.Message + "\n" + x.StackTrace);
		}
		internal static void Print(object message)
		{
			string s = message == null ? "Null" : message.ToString();
			log.Add(s);
			if (echo != null) echo(s);
		}
		internal static void Error(string message)
		{
			errors.Add(message);
			Print(message);
		}

		// sends a message to every script of every active object (the engine's network messages)
		internal static void Broadcast(string message, object value)
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.activeInHierarchy) g.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		}
		internal static void RunRPC(NetworkView view, string name, object[] args)
		{
			bool found = false;
			int n = args == null ? 0 : args.Length;
			foreach (Component c in view.gameObject.components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m == null || m.destroyed) continue;
				MethodInfo mi = null;
				for (Type t = m.GetType(); mi == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == n && x.IsDefined(typeof(RPC), false));
				if (mi == null) continue;
				found = true;
				Invoke(m, mi, args);
			}
			if (!found) Error("RPC call failed because the function '" + name + "' does not exist in any script attached to'" + view.gameObject.name + "'");
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Error("Coroutine couldn't be started because the the game object '" + owner.gameObject.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines) if (co.owner == owner) co.stopped = true;
		}
		static void Advance(Coroutine co)
		{
			co.waiting = null;
			IEnumerator e = co.routine;
			bool more;
			try { more = e.MoveNext(); }
			catch (Exception x)
			{
				Exception(x, co.owner.GetType().Name + " coroutine");
				co.done = true;
				return;
			}
			if (!more)
			{
				co.done = true;
				return;
			}
			object y = e.Current;
			co.frame = frame;
			if (y is WaitForSeconds w) { co.waiting = w; co.until = time + w.seconds; }
			else if (y is IEnumerator nested) co.waiting = StartCoroutine(co.owner, nested);
			else co.waiting = y;
		}
		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.waiting;
			if (endOfFrame) return w is WaitForEndOfFrame;
			if (w is WaitForEndOfFrame) return false;
			if (w is WaitForSeconds) return time >= co.until - 1e-5f;
			if (w is Coroutine c) return c.done || c.stopped || !c.owner;
			return co.frame < frame;
		}
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.stopped || co.done || !co.owner || !co.owner.gameObject.activeInHierarchy) { co.stopped = true; continue; }
				if (Ready(co, endOfFrame)) Advance(co);
			}
			coroutines.RemoveAll(c => c.done || c.stopped);
		}

		// ---- the frame ----
		public static void Step() { Step(1); }
		// no frame runs once the game has quit
		public static void Step(int frames)
		{
			for (int i = 0; i < frames && !quit; i++) Frame();
		}
		// runs frames for so many seconds of the host's clock (not scaled by timeScale)
		public static void Wait(float seconds)
		{
			Step(Math.Max(1, (int)Math.Ceiling(seconds / step - 1e-4)));
		}
		static void Frame()
		{
			frame++;
			time += Time.deltaTime;
			MonoBehaviour[] live = scripts.Where(m => !m.destroyed && m.awoken && m.gameObject.activeInHierarchy).OrderBy(m => m.order).ToArray();
			foreach (MonoBehaviour m in live)
				if (!m.started && Live(m))
				{
					m.started = true;
					Call(m, "Start");
				}
			Hover();
			// FixedUpdate runs exactly once per frame here; Unity runs it zero or more times per
			// frame on its fixed timestep.
			foreach (MonoBehaviour m in live) if (m.started && Live(m)) Call(m, "FixedUpdate");
			Physics();
			foreach (MonoBehaviour m in live) if (m.started && Live(m)) Call(m, "Update");
			RunCoroutines(false);
			RunCoroutines(true);
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (d.Value <= time + 1e-5f)
				{
					doomed.Remove(d);
					DestroyNow(d.Key);
				}
			Input.EndFrame();
			if (pendingLevel >= 0)
			{
				int n = pendingLevel;
				pendingLevel = -1;
				LoadScene(n);
			}
		}
		static bool Live(MonoBehaviour m) { return !m.destroyed && m.gameObject.activeInHierarchy; }

		// OnMouseEnter, OnMouseOver and OnMouseExit to the object whose collider is under the mouse
		static void Hover()
		{
			Camera cam = Camera.main;
			RaycastHit hit;
			GameObject now = cam != null && UnityEngine.Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue, cam.cullingMask & ~4) ? hit.transform.gameObject : null;
			if (hovered && hovered != now) hovered.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
			if (now && now != hovered) now.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
			if (now) now.SendMessage("OnMouseOver", SendMessageOptions.DontRequireReceiver);
			hovered = now;
		}

		// the project's gravity (Unity's default until the host sets it), and the friction of the default material
		public static float gravity = -9.81f;
		const float friction = 0.6f, skin = 0.001f;

		static void Physics()
		{
			float dt = Time.deltaTime;
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (GameObject g in objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Rigidbody r && !r.isKinematic && !r.destroyed) bodies.Add(r);
			if (dt > 0 && bodies.Count > 0)
			{
				// what stands still (no body moves it) is solid to the bodies: each collider's boxes
				List<KeyValuePair<Collider, Box>> solids = new List<KeyValuePair<Collider, Box>>();
				foreach (Collider c in Colliders())
					if (!c.isTrigger && Body(c.gameObject) == null)
						foreach (Box b in UnityEngine.Physics.Boxes(c)) solids.Add(new KeyValuePair<Collider, Box>(c, b));
				foreach (Rigidbody r in bodies) Move(r, dt, solids);
			}
			// the boxes (position, scale) that touch, one of them a trigger: found along x, taken in the
			// colliders' order, the trigger first (of two triggers, the one met first)
			List<Collider> all = Colliders().ToList();
			Box[] box = all.Select(c => Box.Of(c)).ToArray();
			int[] byX = Enumerable.Range(0, all.Count).OrderBy(i => box[i].lo.x).ToArray();
			List<KeyValuePair<int, int>> found = new List<KeyValuePair<int, int>>();
			for (int p = 0; p < byX.Length; p++)
				for (int q = p + 1; q < byX.Length && box[byX[q]].lo.x <= box[byX[p]].hi.x; q++)
				{
					int i = byX[p], j = byX[q];
					Collider a = all[i], b = all[j];
					// Trigger pairs need no Rigidbody here; in Unity, trigger messages are sent
					// only when at least one of the two objects has one.
					if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject) continue;
					if (box[i].lo.y > box[j].hi.y || box[j].lo.y > box[i].hi.y || box[i].lo.z > box[j].hi.z || box[j].lo.z > box[i].hi.z) continue;
					if (UnityEngine.Physics.ignored.Contains(UnityEngine.Physics.Pair(a.gameObject.layer, b.gameObject.layer))) continue;
					bool first = a.isTrigger && (!b.isTrigger || Id(a) < Id(b));
					found.Add(first ? new KeyValuePair<int, int>(i, j) : new KeyValuePair<int, int>(j, i));
				}
			HashSet<long> now = new HashSet<long>();
			Dictionary<long, KeyValuePair<Collider, Collider>> pairs = new Dictionary<long, KeyValuePair<Collider, Collider>>();
			foreach (KeyValuePair<int, int> f in found.OrderBy(f => f.Key).ThenBy(f => f.Value))
			{
				long key = ((long)Id(all[f.Key]) << 32) | (uint)Id(all[f.Value]);
				now.Add(key);
				pairs[key] = new KeyValuePair<Collider, Collider>(all[f.Key], all[f.Value]);
			}
			foreach (long key in touching)
				if (!now.Contains(key))
				{
					KeyValuePair<Collider, Collider> p = touchingPairs[key];
					if (p.Key && p.Value && p.Key.gameObject.activeInHierarchy && p.Value.gameObject.activeInHierarchy) Touch(p.Key, p.Value, "OnTriggerExit");
				}
			foreach (long key in now)
			{
				KeyValuePair<Collider, Collider> p = pairs[key];
				Touch(p.Key, p.Value, touching.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter");
			}
			touching.Clear();
			touching.UnionWith(now);
			touchingPairs.Clear();
			foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> p in pairs) touchingPairs[p.Key] = p.Value;
		}
		// the pairs of the object's colliders are forgotten: still touching, they enter again
		internal static void LayerChanged(GameObject go)
		{
			touching.RemoveWhere(k => touchingPairs[k].Key.gameObject == go || touchingPairs[k].Value.gameObject == go);
		}
		// the moving body that carries the object, if any
		static Rigidbody Body(GameObject g)
		{
			for (Transform t = g.transform; t != null; t = t.parentT)
			{
				Rigidbody r = Get<Rigidbody>(t.gameObject);
				if (r != null && !r.isKinematic && !r.destroyed) return r;
			}
			return null;
		}
		// a body falls by gravity and moves by its velocity, an axis at a time, up to the solids in its way,
		// and stops on that axis there; standing on one, it loses its sideways speed by friction
		static void Move(Rigidbody r, float dt, List<KeyValuePair<Collider, Box>> solids)
		{
			Transform t = r.transform;
			Vector3 v = r.velocity;
			if (r.useGravity) v.y += gravity * dt;
			Collider own = r.detectCollisions ? (Collider)r.gameObject.components.FirstOrDefault(c => c is BoxCollider b && b.enabled && !b.isTrigger && !b.destroyed) : null;
			if (own == null)
			{
				t.position = t.position + v * dt;
				r.velocity = v;
				return;
			}
			List<Box> near = solids.Where(s => !UnityEngine.Physics.ignored.Contains(UnityEngine.Physics.Pair(r.gameObject.layer, s.Key.gameObject.layer))).Select(s => s.Value).ToList();
			bool standing = false;
			// Bodies are blocked only on x and y, and only through an enabled BoxCollider; z moves
			// freely. Unity's physics resolves all three axes and every collider shape.
			for (int axis = 0; axis < 2; axis++)
			{
				Box me = Box.Of(own);
				float d = A(v, axis) * dt;
				bool blocked = false;
				foreach (Box b in near)
				{
					if (d == 0 || A(b.normal, axis) * d > 0 || !Across(me, b, axis)) continue;
					float gap = d > 0 ? A(b.lo, axis) - A(me.hi, axis) : A(me.lo, axis) - A(b.hi, axis);
					if (gap < -skin || gap - skin >= Math.Abs(d)) continue;
					d = Math.Sign(d) * Math.Max(0, gap - skin);
					blocked = true;
				}
				t.position = t.position + (axis == 0 ? new Vector3(d, 0, 0) : new Vector3(0, d, 0));
				if (blocked && axis == 0) v.x = 0;
				if (blocked && axis == 1)
				{
					standing = v.y < 0;
					v.y = 0;
				}
			}
			t.position = t.position + new Vector3(0, 0, v.z * dt);
			// moved into a solid by other means (its script's Translate), it is pushed back out of the side
			// it entered: a box's nearest side that its centre is beyond, a mesh's triangle where it faces
			Box body = Box.Of(own);
			Vector3 push = Vector3.zero;
			float least = float.MaxValue;
			foreach (Box b in near)
			{
				if (!Across(body, b, -1)) continue;
				bool face = b.normal.x != 0 || b.normal.y != 0 || b.normal.z != 0;
				for (int axis = 0; axis < 2; axis++)
				{
					float n = A(b.normal, axis), c = (A(body.lo, axis) + A(body.hi, axis)) / 2;
					if (face && n == 0) continue;
					float up = A(b.hi, axis) - A(body.lo, axis) + skin, down = A(body.hi, axis) - A(b.lo, axis) + skin;
					if (n >= 0 && c > A(b.hi, axis) && up < least) { least = up; push = Along(axis, up); }
					if (n <= 0 && c < A(b.lo, axis) && down < least) { least = down; push = Along(axis, -down); }
				}
			}
			t.position = t.position + push;
			if (push.x * v.x < 0) v.x = 0;
			if (push.y > 0) standing = true;
			if (push.y * v.y < 0) v.y = 0;
			if (standing) v.x = Math.Sign(v.x) * Math.Max(0, Math.Abs(v.x) + friction * gravity * dt);
			r.velocity = v;
		}
		// whether two boxes overlap on the axes other than this one (on all three for -1)
		static bool Across(Box a, Box b, int axis)
		{
			for (int i = 0; i < 3; i++)
				if (i != axis && (A(a.lo, i) >= A(b.hi, i) - skin || A(a.hi, i) <= A(b.lo, i) + skin)) return false;
			return true;
		}
		static float A(Vector3 v, int axis) { return UnityEngine.Physics.Axis(v, axis); }
		static Vector3 Along(int axis, float d) { return axis == 0 ? new Vector3(d, 0, 0) : new Vector3(0, d, 0); }
		static int Id(Collider c)
		{
			int id;
			if (!colliderIds.TryGetValue(c, out id)) colliderIds[c] = id = colliderIds.Count + 1;
			return id;
		}
		static void Touch(Collider a, Collider b, string message)
		{
			if (a && b && a.gameObject.activeInHierarchy) a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
			if (a && b && b.gameObject.activeInHierarchy) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
		}

		// ---- destroying and cloning ----
		internal static void ScheduleDestroy(Object o, float delay)
		{
			if (o is GameObject g && g.isAsset && delay <= 0) { DestroyNow(o); return; }
			doomed.Add(new KeyValuePair<Object, float>(o, time + Math.Max(0, delay)));
		}
		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				GameObject[] tree = Tree(go).ToArray();
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour m && !m.destroyed) Destroyed(m);
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
					objects.Remove(g);
				}
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				scripts.RemoveAll(m => m.destroyed);
			}
			else if (o is Component c)
			{
				// Destroying a Transform is silently ignored here; Unity logs an error and tells
				// you to destroy the game object instead.
				if (c is Transform) return;
				if (c is MonoBehaviour m) Destroyed(m);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				scripts.Remove(c as MonoBehaviour);
			}
			else o.destroyed = true;
		}
		static void Destroyed(MonoBehaviour m)
		{
			if (m.enabledCalled) { m.enabledCalled = false; Call(m, "OnDisable"); }
			if (m.awoken) Call(m, "OnDestroy");
			m.destroyed = true;
			foreach (Coroutine co in coroutines) if (co.owner == m) co.stopped = true;
		}

		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<MonoBehaviour> made = new List<MonoBehaviour>();
			GameObject copy = Copy(original, null, map, made);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component from && !(from is Transform)) CopyFields(from, (Component)p.Value, map);
			foreach (MonoBehaviour m in made)
			{
				m.order = order++;
				scripts.Add(m);
			}
			instantiated.Add(copy);
			foreach (MonoBehaviour m in made) Wake(m);
			return copy;
		}
		static GameObject Copy(GameObject from, Transform parent, Dictionary<Object, Object> map, List<MonoBehaviour> made)
		{
			GameObject to = new GameObject(from.name);
			to.tag = from.tag;
			to.layer = from.layer;
			if (!from.activeSelf) to.SetActive(false);
			map[from] = to;
			map[from.transform] = to.transform;
			if (parent != null)
			{
				to.transform.parentT = parent;
				parent.children.Add(to.transform);
			}
			to.transform.localPosition = from.transform.localPosition;
			to.transform.localRotation = from.transform.localRotation;
			to.transform.localScale = from.transform.localScale;
			foreach (Component c in from.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = to;
				to.components.Add(n);
				map[c] = n;
				if (n is MonoBehaviour m) made.Add(m);
			}
			foreach (Transform child in from.transform.children.ToArray()) Copy(child.gameObject, to.transform, map, made);
			return to;
		}
		// scripts keep their serialized fields (public, or marked SerializeField); engine components all
		// of their values; references into the copied hierarchy point to the copies
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool script = from is MonoBehaviour;
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Behaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (script && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (f.IsNotSerialized || f.IsInitOnly || f.FieldType == typeof(NetworkViewID)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o)
			{
				Object m;
				return (object)o != null && map.TryGetValue(o, out m) ? m : v;
			}
			if (v is Array a && !(v is string))
			{
				Array c = (Array)a.Clone();
				if (typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					for (int i = 0; i < c.Length; i++) c.SetValue(Remap(c.GetValue(i), map), i);
				return c;
			}
			return v;
		}

		// ---- scenes ----
		// the builder of scene n, that Application.LoadLevel(n) runs
		public static void Scene(int n, Action build) { scenes[n] = build; }
		// destroys every object not kept by DontDestroyOnLoad, then builds scene n
		public static void LoadScene(int n)
		{
			foreach (GameObject g in objects.Where(g => g.transform.parentT == null && !g.keepOnLoad).ToArray()) DestroyNow(g);
			doomed.RemoveAll(d => !d.Key || d.Key.destroyed);
			Application.level = n;
			Action build;
			if (scenes.TryGetValue(n, out build)) Build(build);
			else Error("Level " + n + " couldn't be loaded because it has not been added to the build settings.");
		}

		// ---- input ----
		public static void Mouse(float x, float y) { Input.mouse = new Vector3(x, y, 0); }
		public static void MouseButton(int button) { Input.mouseDown.Add(button); }
		public static void Key(KeyCode key, bool down)
		{
			if (down) { if (Input.keys.Add(key)) Input.keysDown.Add(key); }
			else if (Input.keys.Remove(key)) Input.keysUp.Add(key);
		}
		public static void Button(string name, bool down)
		{
			if (down) { if (Input.buttons.Add(name)) Input.buttonsDown.Add(name); }
			else if (Input.buttons.Remove(name)) Input.buttonsUp.Add(name);
		}
		public static void Axis(string name, float value) { Input.axes[name] = value; }
		public static void Type(string text) { Input.typed += text; }
		// a click: the mouse on the object, the mouse button (0 the left, 1 the right) down for one frame
		public static void Click(GameObject target, int button = 0)
		{
			Vector3 p = target.transform.position;
			Mouse(p.x, p.y);
			MouseButton(button);
			Step();
		}
		// presses a button for one frame, then lets it go
		public static void Tap(string button)
		{
			Button(button, true);
			Step();
			Button(button, false);
		}

		// ---- network and chance ----
		// a remote player connects to this server: OnPlayerConnected goes to every script
		public static NetworkPlayer Connect()
		{
			NetworkPlayer p = new NetworkPlayer(nextPlayer++);
			Network.remotes.Add(p);
			Broadcast("OnPlayerConnected", p);
			return p;
		}
		public static void Disconnect(NetworkPlayer p)
		{
			if (Network.remotes.Remove(p)) Broadcast("OnPlayerDisconnected", p);
		}
		// what a remote player's Network.Instantiate makes on this server: a copy of the prefab at the
		// path whose network views are that player's
		public static GameObject Instantiate(NetworkPlayer p, string path, Vector3 position)
		{
			Network.owner = p;
			try
			{
				GameObject go = (GameObject)Object.Instantiate(Load(path), position, Quaternion.identity);
				foreach (GameObject g in Tree(go)) g.GetComponent(typeof(NetworkView), true);
				networkInstantiated.Add(go);
				return go;
			}
			finally { Network.owner = Network.player; }
		}
		// the collider's box as the prefab sizes it: so many times its object's scale
		public static void Size(Collider c, Vector3 size) { c.size = size; }
		public static void Seed(int seed) { Random.rng = new System.Random(seed); }

		// a new run: no objects, prefabs, scenes, time, input, network or records
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); scripts.Clear(); Collider.made.Clear(); coroutines.Clear(); doomed.Clear(); assets.Clear(); scenes.Clear();
			touching.Clear(); touchingPairs.Clear(); colliderIds.Clear(); pendingAwake.Clear();
			log.Clear(); errors.Clear(); exceptions.Clear(); rpcs.Clear(); buffer.Clear(); sounds.Clear();
			instantiated.Clear(); networkInstantiated.Clear();
			UnityEngine.Physics.ignored.Clear();
			Input.Reset(); Time.Reset(); Network.Reset();
			Application.level = 0;
			pendingLevel = -1; frame = 0; time = 0; batch = 0; quit = false; nextPlayer = 1; hovered = null; gravity = -9.81f;
			Cursor.visible = true;
			Random.rng = new System.Random(0);
		}
	}
}
