/// <summary>
/// Scenes the GSF scripts load by name, so each member must match a scene in the build.
/// </summary>
public enum Scenes
{
	FENRIZA_MainMenu,
	FENRIZA_GamePlay
}
