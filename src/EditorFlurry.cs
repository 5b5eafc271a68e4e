using Flurry;
using UnityEngine;


/// <summary>
/// Holds only inspector values; FlurryManager destroys it at Start.
/// </summary>
public class EditorFlurry : FlurrySystem
{
	public	float	fetchAdDelay = 2f;
	public	int		percentagePlayed = 100;
}
