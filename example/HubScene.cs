// The hub scene, MainGameSelection, as the Unity build holds it: the DLC button with its loading
// panel, and buttons into the games.
using System;
using UnityEngine;
using static Kit;

/// <summary>
/// Builds the hub scene. A DLC button's DLCButton1 component receives its download address, its
/// target scene, four state sprites, and a hidden loading panel and a hidden no-internet panel. The
/// PPTG and FENRIZA buttons also go through that component's LoadScene instead of loading their
/// scenes directly.
/// </summary>
public static class HubScene
{
	public static void Register ()
	{
		Engine.Register ("MainGameSelection", Build);
	}

	static void Build ()
	{
		var canvas = Go ("Canvas");
		var dlc = Img ("DLCButton", canvas).gameObject;
		dlc.AddComponent<UnityEngine.UI.Button> ();
		Img ("Icon", dlc);
		var button = dlc.AddComponent<DLCButton1> ();
		// The download address comes from the DLC_URL environment variable, with a local fallback
		// when that variable is unset.
		button.dlcUrl = Environment.GetEnvironmentVariable ("DLC_URL") ?? "http://localhost:8000/dlc.bundle";
		button.nextSceneName = "PCT_GamePlay";
		button.availableImage = Sprite ("DLCAvailable");
		button.downloadImage = Sprite ("DLCDownload");
		button.roundPlayImg = Sprite ("RoundPlay");
		button.roundDownloadImg = Sprite ("RoundDownload");
		button.loading = Go ("LoadingPanel", canvas, false);
		button.LoadingText = Txt ("LoadingText", button.loading, "Downloading...");
		button.progressSlider = Add<UnityEngine.UI.Slider> ("ProgressSlider", button.loading);
		button.Percentage = Txt ("Percentage", button.loading, "0%");
		button.internetPanel = Go ("InternetPanel", canvas, false);
		Txt ("InternetText", button.internetPanel, "No internet connection");
		Btn ("PPTG_Button", canvas, () => button.LoadScene ("PPTG_MainMenu"));
		Btn ("FENRIZA_Button", canvas, () => button.LoadScene ("FENRIZA_MainMenu"));
	}
}
