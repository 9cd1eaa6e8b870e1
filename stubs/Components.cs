// Stand-in for the Unity engine (UnityEngine): the engine's components and assets. They hold their
// values and draw, sound and simulate nothing, but for what Host.cs does with colliders and rigidbodies.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material mat;
		public bool enabled = true;
		public Material material
		{
			get { if (mat == null) mat = new Material { name = "Default-Material" }; return mat; }
			set { mat = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		internal readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Shader shader;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Mesh() { name = "Mesh"; }
		public void RecalculateBounds() { }
		public void RecalculateNormals() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		// host side: a trigger sends OnTriggerEnter/Stay/Exit instead of blocking
		public bool isTrigger;
		// host side: its box, so many times its object's scale
		internal Vector3 size = new Vector3(1, 1, 1);
		// host side: every collider made, in order, for the host to find the scene's
		internal static readonly List<Collider> made = new List<Collider>();
		public Collider() { made.Add(this); }
	}

	public class BoxCollider : Collider
	{
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		// host side: the mesh's triangles in the world, one thin box each, made again when the mesh or
		// the transform changes
		Physics.Box[] boxes = new Physics.Box[0];
		Mesh seenMesh;
		Vector3[] seenVertices;
		int[] seenTriangles;
		Vector3 seenPosition, seenScale;
		Quaternion seenRotation;

		internal Physics.Box[] Triangles()
		{
			Transform t = transform;
			Vector3 p = t.position, s = t.lossyScale;
			Quaternion r = t.rotation;
			Mesh m = sharedMesh;
			if (ReferenceEquals(m, seenMesh) && (m == null || (m.vertices == seenVertices && m.triangles == seenTriangles)) && Same(p, seenPosition) && Same(s, seenScale)
				&& r.x == seenRotation.x && r.y == seenRotation.y && r.z == seenRotation.z && r.w == seenRotation.w) return boxes;
			seenMesh = m;
			seenVertices = m == null ? null : m.vertices;
			seenTriangles = m == null ? null : m.triangles;
			seenPosition = p;
			seenScale = s;
			seenRotation = r;
			HashSet<Physics.Box> made = new HashSet<Physics.Box>();
			int[] tris = seenTriangles ?? new int[0];
			for (int i = 0; i + 2 < tris.Length; i += 3)
			{
				Vector3 a = t.Point(seenVertices[tris[i]]), b = t.Point(seenVertices[tris[i + 1]]), c = t.Point(seenVertices[tris[i + 2]]);
				Vector3 u = b - a, v = c - a;
				Vector3 n = new Vector3(u.y * v.z - u.z * v.y, u.z * v.x - u.x * v.z, u.x * v.y - u.y * v.x).normalized;
				made.Add(new Physics.Box { lo = Round(Min(a, Min(b, c))), hi = Round(Max(a, Max(b, c))), normal = Round(n) });
			}
			// two faces back to back (two solids side by side) lie inside the solid: they push nothing out
			List<Physics.Box> outer = new List<Physics.Box>();
			foreach (var at in made.GroupBy(b => (b.lo.x, b.lo.y, b.lo.z, b.hi.x, b.hi.y, b.hi.z)))
				foreach (Physics.Box b in at)
					if (!at.Any(o => Physics.Dot(o.normal, b.normal) < -0.99f)) outer.Add(b);
			boxes = outer.ToArray();
			return boxes;
		}
		static bool Same(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y), System.Math.Min(a.z, b.z)); }
		static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(System.Math.Max(a.x, b.x), System.Math.Max(a.y, b.y), System.Math.Max(a.z, b.z)); }
		static Vector3 Round(Vector3 a) { return new Vector3((float)System.Math.Round(a.x, 3), (float)System.Math.Round(a.y, 3), (float)System.Math.Round(a.z, 3)); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic, useGravity = true, detectCollisions = true;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Host.sounds.Add(clip != null ? clip.name : null); }
	}

	public class AnimationState
	{
		public int layer;
		public float length = 1f, speed = 1f, time;
	}

	public class Animation : Component
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		// host side: the clip last played, "" for the default clip, null when stopped
		public string playing;
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		public bool Play() { playing = ""; return true; }
		public bool Play(string animation) { playing = animation; this[animation].time = 0; return true; }
		public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0; }
		public void Stop() { playing = null; }
	}

	public class ParticleSystem : Component
	{
		// host side: how many times it was played
		public int plays;
		public void Play() { plays++; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Light : Component
	{
		public Color color = Color.white;
	}

	public class Camera : Component
	{
		public int cullingMask = -1;
		public float orthographicSize = 5f;
		static Camera cached;

		// the active camera tagged MainCamera
		public static Camera main
		{
			get
			{
				if (cached && cached.gameObject.tag == "MainCamera" && cached.gameObject.activeInHierarchy) return cached;
				cached = null;
				foreach (GameObject g in Host.Objects())
					if (g.tag == "MainCamera" && g.activeInHierarchy) return cached = g.GetComponent<Camera>();
				return null;
			}
		}
		// screen and world coordinates map one to one (x, y); rays go along +z from the camera
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return new Vector3(position.x, position.y, transform.position.z + position.z); }
		public Vector3 WorldToScreenPoint(Vector3 position) { return new Vector3(position.x, position.y, position.z - transform.position.z); }
	}
}
