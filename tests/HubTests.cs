/*
 * Runs the host against a local HTTP server to test the DLC button: progress during a slow
 * download, the saved file and flag afterwards, a dropped or failing connection, the offline panel
 * and opening the bundle's scene. HostRun.Play passes the download address in DLC_URL. A finished
 * download should leave DLC/dlc in the data folder and set PoliceCruiserDownload to 1.
 */
using System.Net;

public class HubTests
{
	/// <summary>Serves the bundle file on 127.0.0.1 in small, slow chunks, so the download takes a while; or drops the connection halfway.</summary>
	static (HttpListener, string) Serve (bool dropHalfway = false)
	{
		// The body is 33 bytes of scene path plus 40,000 newlines. At 4,000 bytes every 100 ms
		// that is 11 chunks, about 1.1 seconds, so a show at 0.5 seconds catches it partway.
		var bundle = System.Text.Encoding.UTF8.GetBytes ("Assets/Scenes/PCT_GamePlay.unity\n" + new string ('\n', 40000));
		// A port that is in use makes Start throw, and the next port is tried.
		for (int port = 18100; ; port++) {
			var listener = new HttpListener ();
			listener.Prefixes.Add ("http://127.0.0.1:" + port + "/");
			try { listener.Start (); } catch (HttpListenerException) { continue; }
			Task.Run (async () => {
				while (listener.IsListening) {
					var context = await listener.GetContextAsync ();
					// The full length is set before any write, so the client knows the size even
					// when dropHalfway aborts the response at byte 20,016 or later.
					context.Response.ContentLength64 = bundle.Length;
					if (context.Request.HttpMethod == "GET")
						for (int i = 0; i < bundle.Length; i += 4000) {
							if (dropHalfway && i >= bundle.Length / 2) { context.Response.Abort (); break; }
							await context.Response.OutputStream.WriteAsync (bundle.AsMemory (i, Math.Min (4000, bundle.Length - i)));
							await Task.Delay (100);
						}
					context.Response.Close ();
				}
			});
			return (listener, "http://127.0.0.1:" + port + "/dlc.bundle");
		}
	}

	[Fact]
	public void DownloadShowsProgressThenTurnsTheButtonIntoPlay ()
	{
		var (listener, url) = Serve ();
		var data = HostRun.NewDataFolder ();
		// At 0.5 seconds the slider must read 0.1 or more and the percentage 1 to 99. By 2.5
		// seconds the download has ended and the button offers play.
		var output = HostRun.Play ("click DLCButton; wait 0.5; show; wait 2; show; prefs", data, url);
		listener.Stop ();
		var during = output.Substring (output.IndexOf ("> show"));
		Assert.Contains ("LoadingPanel", during);
		Assert.Matches ("ProgressSlider = 0\\.[1-9]", during);
		Assert.Matches ("Percentage \"[1-9][0-9]?%\"", during);
		var after = HostRun.LastShow (output);
		Assert.DoesNotContain ("LoadingPanel", after);
		Assert.Contains ("DLCButton [DLCAvailable]", after);
		Assert.Contains ("Icon [RoundPlay]", after);
		Assert.Contains ("PoliceCruiserDownload = 1", after);
		Assert.True (File.Exists (Path.Combine (data, "DLC", "dlc")));
		(listener, url) = Serve (dropHalfway: true);
		// After a dropped download the button is back in its download state and no flag is set.
		after = HostRun.LastShow (HostRun.Play ("click DLCButton; wait 1; show; prefs", HostRun.NewDataFolder (), url));
		listener.Stop ();
		Assert.Contains ("DLCButton [DLCDownload]", after);
		Assert.DoesNotContain ("PoliceCruiserDownload", after);
	}

	[Fact]
	public void OfflineShowsTheInternetPanelForTwoSecondsAndDownloadsNothing ()
	{
		var data = HostRun.NewDataFolder ();
		// With the offline command, the panel is looked for only between the first and last show.
		// Afterwards there is no file and no flag.
		var output = HostRun.Play ("offline; click DLCButton; show; wait 2.1; show; prefs", data, "http://127.0.0.1:9/dlc.bundle");
		Assert.Contains ("InternetPanel", output.Substring (output.IndexOf ("> show"), output.LastIndexOf ("> show") - output.IndexOf ("> show")));
		Assert.DoesNotContain ("InternetPanel", HostRun.LastShow (output));
		Assert.DoesNotContain ("PoliceCruiserDownload", HostRun.LastShow (output));
		Assert.False (File.Exists (Path.Combine (data, "DLC", "dlc")));
	}

	[Fact]
	public void AFailedDownloadIsLoggedAndTheGameGoesOn ()
	{
		// The download from port 9 fails and its WebException is printed, so errorsExpected is
		// set. The PPTG button still opens its menu.
		var output = HostRun.Play ("click DLCButton; click PPTG_Button; show", null, "http://127.0.0.1:9/dlc.bundle", true);
		Assert.Contains ("Error: System.Net.WebException", output);
		Assert.Contains ("Scene PPTG_MainMenu", HostRun.LastShow (output));
	}

	[Fact]
	public void PlayOpensTheBundleSceneOnlyAfterTheDownload ()
	{
		var (listener, url) = Serve ();
		var data = HostRun.NewDataFolder ();
		// Before any download the bundle scene can't be loaded. After a download into the same
		// folder, a later run opens it from the button.
		var before = HostRun.Play ("load PCT_GamePlay; show", data, url);
		Assert.Contains ("couldn't be loaded", before);
		HostRun.Play ("click DLCButton; wait 2.5", data, url);
		listener.Stop ();
		var output = HostRun.Play ("show; click DLCButton; wait 0.1; show", data, url);
		Assert.Contains ("DLCButton [DLCAvailable]", output);
		Assert.Contains ("Scene PCT_GamePlay", HostRun.LastShow (output));
	}
}
