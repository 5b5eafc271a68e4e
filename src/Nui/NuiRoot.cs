using UnityEngine;

/// <summary>
/// Top of a tree of Nui controls, at the world origin. It draws nothing.
/// </summary>
public class NuiRoot : NuiControl {
	/// <summary>
	/// The root's GameObject goes under parent (a scene object's transform).
	/// </summary>
	public static NuiRoot Create(string name, Transform parent) {
		NuiRoot root = CreateControl<NuiRoot>(name, null, Vector2.zero, 0f);
		root.transform.parent = parent;
		return root;
	}
}
