using System;
using System.Diagnostics;
using System.IO;

// DoScan runs in its own working folder, and the web tests share one host: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Finds the parts' build output from the test assembly, and runs their programs under Mono as a
/// user would.
/// </summary>
static class Repo
{
	public static readonly string Root = FindRoot();

	static string FindRoot()
	{
		string dir = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "Enterprise.sln")))
			dir = Path.GetDirectoryName(dir.TrimEnd('/'));
		return dir;
	}

	public static string PathOf(params string[] parts) => Path.Combine(Root, Path.Combine(parts));

	/// <summary>Runs a .exe under Mono and returns what it printed.</summary>
	public static string Run(string exe, string args)
	{
		var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
		{
			UseShellExecute = false,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		using (var p = Process.Start(psi))
		{
			var err = p.StandardError.ReadToEndAsync();
			string output = p.StandardOutput.ReadToEnd();
			if (!p.WaitForExit(120000))
				p.Kill();
			return output + err.Result;
		}
	}
}
