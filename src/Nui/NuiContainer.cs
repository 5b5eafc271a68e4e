using UnityEngine;

/// <summary>
/// Groups controls so they move, hide, lock and disable together. It draws nothing.
/// </summary>
public class NuiContainer : NuiControl {
	public static NuiContainer Create(string name, Vector2 localPosition) {
		return CreateControl<NuiContainer>(name, null, localPosition, 0f);
	}
}
