// The PCT_GamePlay scene, which only the downloaded bundle provides.
using UnityEngine;
using static Kit;

public static class PctScene
{
	public static void Register ()
	{
		Engine.Register ("PCT_GamePlay", Build, true);
	}

	static void Build ()
	{
	}
}
