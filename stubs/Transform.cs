// Stand-in for the Unity engine (UnityEngine): Transform, with its parent and children.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps only local position, rotation and scale and derives world values by walking up parentT
	/// on each read. Setting parent moves the transform between children lists and rewrites the
	/// locals so its world position, rotation and scale stay as they were.
	/// </summary>
	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos, localScl = new Vector3(1, 1, 1);
		Quaternion localRot = Quaternion.identity;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.Point(localPos); }
			set { localPos = parentT == null ? value : parentT.InversePoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : parentT.rotation.inverse * value; }
		}
		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}
		internal Vector3 lossyScale
		{
			get
			{
				Vector3 s = parentT == null ? new Vector3(1, 1, 1) : parentT.lossyScale;
				return new Vector3(s.x * localScl.x, s.y * localScl.y, s.z * localScl.z);
			}
		}

		public Transform parent
		{
			get { return parentT; }
			set
			{
				if (value == this) return;
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 s = lossyScale;
				bool was = gameObject.activeInHierarchy;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null)
				{
					value.children.Add(this);
					if (value.gameObject.isAsset) Host.MakeAsset(gameObject);
				}
				position = p;
				rotation = r;
				Vector3 ps = parentT == null ? new Vector3(1, 1, 1) : parentT.lossyScale;
				localScl = new Vector3(ps.x != 0 ? s.x / ps.x : s.x, ps.y != 0 ? s.y / ps.y : s.y, ps.z != 0 ? s.z / ps.z : s.z);
				if (was != gameObject.activeInHierarchy) Host.ActiveChanged(gameObject, !was);
			}
		}
		internal Transform root { get { return parentT == null ? this : parentT.root; } }
		internal int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name)
		{
			int slash = name.IndexOf('/');
			string first = slash < 0 ? name : name.Substring(0, slash);
			foreach (Transform c in children)
				if (!c.destroyed && c.gameObject.name == first)
				{
					if (slash < 0) return c;
					Transform t = c.FindChild(name.Substring(slash + 1));
					if (t != null) return t;
				}
			return null;
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }

		internal Vector3 Point(Vector3 local)
		{
			Vector3 s = new Vector3(local.x * localScl.x, local.y * localScl.y, local.z * localScl.z);
			return position + rotation * s;
		}
		internal Vector3 InversePoint(Vector3 world)
		{
			Vector3 d = rotation.inverse * (world - position);
			return new Vector3(localScl.x != 0 ? d.x / localScl.x : d.x, localScl.y != 0 ? d.y / localScl.y : d.y, localScl.z != 0 ? d.z / localScl.z : d.z);
		}
	}
}
