using GARMETIX;
using UnityEngine;


/// <summary>
/// Holds only inspector values; GARMETIXManager destroys it at Start.
/// </summary>
public class EditorGARMETIX : GARMETIXSystem
{
	public	float	fetchAdDelay = 2f;
	public	int		percentagePlayed = 100;
}
