// Stand-in for the Unity engine (UnityEngine.Transform): parent, children, local and world position
// and scale (rotation is not modelled).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPos;
		internal Vector3 localScl = new Vector3(1f, 1f, 1f);

		internal Transform()
		{
		}

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; }
		}

		/// <summary>
		/// Unity exposes lossyScale as a public read-only property. Here it is internal, so code
		/// outside this assembly cannot read it.
		/// </summary>
		internal Vector3 lossyScale
		{
			get
			{
				Vector3 s = localScl;
				for (Transform p = parentTransform; p != null; p = p.parentTransform)
				{
					s = new Vector3(s.x * p.localScl.x, s.y * p.localScl.y, s.z * p.localScl.z);
				}
				return s;
			}
		}

		public Vector3 position
		{
			get
			{
				if (parentTransform == null)
				{
					return localPos;
				}
				Vector3 pp = parentTransform.position;
				Vector3 ps = parentTransform.lossyScale;
				return new Vector3(pp.x + ps.x * localPos.x, pp.y + ps.y * localPos.y, pp.z + ps.z * localPos.z);
			}
			set
			{
				if (parentTransform == null)
				{
					localPos = value;
					return;
				}
				Vector3 pp = parentTransform.position;
				Vector3 ps = parentTransform.lossyScale;
				localPos = new Vector3(Unscale(value.x - pp.x, ps.x, localPos.x), Unscale(value.y - pp.y, ps.y, localPos.y), Unscale(value.z - pp.z, ps.z, localPos.z));
			}
		}

		static float Unscale(float offset, float scale, float keep)
		{
			return scale == 0f ? keep : offset / scale;
		}

		/// <summary>Setting the parent keeps the world position and scale, as the engine does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (ReferenceEquals(value, parentTransform))
				{
					return;
				}
				for (Transform p = value; p != null; p = p.parentTransform)
				{
					if (ReferenceEquals(p, this))
					{
						Debug.LogError("Transform.parent: cannot make an object a child of itself or of its own child", this);
						return;
					}
				}
				Vector3 worldPos = position;
				Vector3 worldScale = lossyScale;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
					Vector3 ps = value.lossyScale;
					localScl = new Vector3(Unscale(worldScale.x, ps.x, localScl.x), Unscale(worldScale.y, ps.y, localScl.y), Unscale(worldScale.z, ps.z, localScl.z));
				}
				else
				{
					localScl = worldScale;
				}
				position = worldPos;
				if (owner != null)
				{
					Engine.RefreshHierarchy(owner);
				}
			}
		}
	}
}
