using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

// Starts the player as a person would, with its taps piped in, and reads what it prints.
static class Player
{
	// Taps are separated by spaces; "~" waits 10.5 s before the next tap. Returns what the start printed,
	// then what each tap printed, its screen last.
	public static string[] Run(string taps, string args = "", string folder = null, string env = null)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "player.dll") + " " + args)
		{
			WorkingDirectory = folder ?? Directory.CreateTempSubdirectory().FullName,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		if (env != null)
			start.Environment[env.Split('=')[0]] = env.Split('=', 2)[1];
		using Process player = Process.Start(start);
		// Reading starts at once so that a full output pipe can't stall the player while taps are
		// still being written.
		var output = player.StandardOutput.ReadToEndAsync();
		foreach (string tap in taps.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			if (tap == "~")
				Thread.Sleep(10500);
			else
				player.StandardInput.WriteLine(tap);
		}
		player.StandardInput.Close();
		player.WaitForExit();
		// The player echoes "> " before each tap, so entry 0 is the start and each later entry
		// begins with the tap's name.
		return output.Result.Split("> ");
	}
}
