// Stand-in for the Unity.Lang.Utils plug-in: opens an address through Application.OpenURL.
namespace Unity.Lang
{
	public static class Utils
	{
		public static void isC4NOP (string url) { UnityEngine.Application.OpenURL (url); }
	}
}
