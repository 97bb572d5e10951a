using System.Diagnostics;

/// <summary>Plays commands in a fresh run of the host program, as a player would, and returns what it printed.</summary>
public static class HostRun
{
	public static string NewDataFolder () { return Directory.CreateTempSubdirectory ("game").FullName; }

	public static string Play (string commands, string dataFolder = null, string dlcUrl = null, bool errorsExpected = false)
	{
		var start = new ProcessStartInfo ("dotnet", Path.Combine (AppContext.BaseDirectory, "Host.dll")) {
			RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = AppContext.BaseDirectory
		};
		start.Environment["GAME_DATA"] = dataFolder ?? NewDataFolder ();
		if (dlcUrl != null) start.Environment["DLC_URL"] = dlcUrl;
		using var host = Process.Start (start);
		host.StandardInput.Write (commands.Replace ("; ", "\n") + "\n");
		host.StandardInput.Close ();
		var output = host.StandardOutput.ReadToEnd ();
		host.WaitForExit ();
		if (!errorsExpected) Assert.DoesNotContain ("Exception", output);
		return output;
	}

	/// <summary>The output of each `show` in a run, in order.</summary>
	public static string[] Shows (string output) { return output.Split ("> show").Skip (1).ToArray (); }

	/// <summary>The output of the last `show` in a run.</summary>
	public static string LastShow (string output) { return output.Substring (output.LastIndexOf ("> show")); }
}
