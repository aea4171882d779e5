/*
 * Runs the built PS program as a separate process and checks its listing, sorting, argument errors
 * and per-process details. The checks use a sleep child that each test starts and then kills. Rows
 * takes the lines after a listing's dashed rule, and Fields splits a row on runs of spaces. Ps
 * reruns the program when a process that vanished spoiled the output. The detail checks read
 * /proc, so these tests need Linux.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Xunit;

public class PsTests : IDisposable
{
	static readonly string Exe = Repo.PathOf("004_Extensions", "src", "bin", "Debug", "net48", "PS.exe");
	const string Header = " PID Name        Pri Thd  Hnd    Mem     User Time   Kernel Time  Elapsed Time";
	/// <summary>
	/// Gives each test a live process with a known name, command line and parent.
	/// </summary>
	readonly Process sleeper = Process.Start(new ProcessStartInfo("sleep", "30") { UseShellExecute = false });

	public PsTests()
	{
		// until the child has run exec, /proc still shows the test runner's command line
		for (int i = 0; i < 100 && !System.IO.File.ReadAllText("/proc/" + sleeper.Id + "/cmdline").Contains("sleep"); i++)
			System.Threading.Thread.Sleep(50);
	}

	public void Dispose()
	{
		// Waiting after Kill lets the child be reaped before the next test lists processes.
		sleeper.Kill();
		sleeper.WaitForExit();
		sleeper.Dispose();
	}

	/// <summary>
	/// Skips every line up to and including the first one that starts with dashes, then drops blank
	/// lines.
	/// </summary>
	static string[] Rows(string output) =>
		output.Split('\n').SkipWhile(l => !l.StartsWith("-----")).Skip(1).Where(l => l.Trim().Length > 0).ToArray();

	/// <summary>
	/// Runs PS; a process of the machine that exits while PS reads it prints an error row in place
	/// of its own, so such a run is tried again.
	/// </summary>
	static string Ps(string args)
	{
		string output = Repo.Run(Exe, args);
		// Tries up to three more times, four runs in all; the last output is returned even if it
		// still holds the error.
		for (int i = 0; i < 3 && output.Contains("has exited"); i++)
			output = Repo.Run(Exe, args);
		return output;
	}

	/// <summary>
	/// Index 1 is the whole name only when the name has no spaces, which holds for sleep.
	/// </summary>
	static string[] Fields(string row) => row.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

	[Fact]
	public void ListsLocalProcessesSortedById()
	{
		string output = Ps("");
		Assert.Contains(Header, output);
		int[] ids = Rows(output).Select(r => int.Parse(Fields(r)[0])).ToArray();
		// The listing is passed as the failure message, so a miss shows what PS printed.
		Assert.True(ids.Contains(sleeper.Id), output);
		Assert.Equal(ids.OrderBy(i => i), ids);
	}

	[Fact]
	public void SortsByName()
	{
		string[] names = Rows(Ps("-sn")).Select(r => Fields(r)[1]).ToArray();
		Assert.Contains("sleep", names);
		// The expected order uses the current culture's comparison.
		Assert.Equal(names.OrderBy(n => n, StringComparer.CurrentCulture), names);
	}

	[Fact]
	public void ListsTheNamedMachine()
	{
		string output = Ps("-m " + Environment.MachineName);
		Assert.Contains(Header, output);
		// A listing requested by this machine's name must still include the local child.
		Assert.Contains(Rows(output), r => Fields(r)[0] == sleeper.Id.ToString() && Fields(r)[1] == "sleep");
	}

	[Theory]
	[InlineData("-h", null)]
	[InlineData("-q", "Error: wrong parameter  '-q'")]
	[InlineData("-p", "Error: you need to provide a process ID with -p")]
	[InlineData("-m", "Error: you need to provide a machine name with -m")]
	[InlineData("-p abc", "Error: Input string was not in a correct format.")]
	public void PrintsHelpWithTheError(string args, string error)
	{
		// Help alone, and every bad argument, print the syntax line and no listing; -h prints no
		// error line.
		string output = Ps(args);
		Assert.Contains("Syntax: PS [-p Process ID -d -t -td] [-m Machine Name [-si|-sn] -x]", output);
		if (error != null)
			Assert.Contains(error, output);
		Assert.DoesNotContain(Header, output);
	}

	[Fact]
	public void UnknownProcessIsReported()
	{
		// 999999 is taken as an id no live process has, and only an error is expected, with no
		// help text.
		string output = Ps("-p 999999");
		Assert.Contains("Error: Can't find process", output);
		Assert.DoesNotContain("Syntax:", output);
	}

	[Fact]
	public void FormatTimeShowsOnlyTheNeededUnits()
	{
		// Only units from the largest nonzero one are shown, and hours take three digits. Shorter
		// spans are padded with spaces to the same 13 characters, so 1 min 5.25 s gives "
		// 01:05.250". Zero gives an empty string.
		Assert.Equal("001:02:03.004", ProcessMgr.FormatTime(new TimeSpan(0, 1, 2, 3, 4)));
		Assert.Equal("    01:05.250", ProcessMgr.FormatTime(new TimeSpan(0, 0, 1, 5, 250)));
		Assert.Equal("       05.250", ProcessMgr.FormatTime(new TimeSpan(0, 0, 0, 5, 250)));
		Assert.Equal("", ProcessMgr.FormatTime(TimeSpan.Zero));
		Assert.Equal("          250", ProcessMgr.FormatTime(TimeSpan.FromMilliseconds(250)));
	}

	[Fact]
	public void DetailsOneProcessThroughTheWindowsStandIn()
	{
		string output = Ps("-p " + sleeper.Id);
		Assert.Contains(string.Format("\n{0,4} sleep\n", sleeper.Id), output);
		Assert.Contains("   File---", output);
		Assert.Contains("   Memory---", output);
		Assert.Contains("   KERNEL  GDI  USER", output);
		string[] lines = output.Split('\n');
		int local = Array.FindIndex(lines, l => l.StartsWith("   Local Information---"));
		Assert.True(local > 0, output);
		string[] figures = lines[local + 2].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		Assert.True(int.Parse(figures[0]) > 0);
		Assert.Equal(Process.GetCurrentProcess().Id, int.Parse(figures[1]));
		Assert.Equal(@"\\" + Environment.MachineName + @"\" + Environment.UserName, figures[2]);
		Assert.EndsWith("sleep 30", lines[local + 4]);
		// Modules and threads appear only when asked for with -d or -t.
		Assert.DoesNotContain("loaded modules", output);
		Assert.DoesNotContain("running threads", output);
	}

	[Theory]
	[InlineData("-d", true, false)]
	[InlineData("-t", false, true)]
	[InlineData("-td", true, true)]
	public void AddsModulesAndThreads(string args, bool modules, bool threads)
	{
		string output = Ps("-p " + sleeper.Id + " " + args);
		Assert.Equal(modules, output.Contains("loaded modules"));
		Assert.Equal(threads, output.Contains("running threads"));
		Assert.Contains("sleep 30", output);
	}

	[Fact]
	public void FiguresAbove32BitsAreShownWhole()
	{
		// 5 GB of address space reserved, not touched
		IntPtr block = System.Runtime.InteropServices.Marshal.AllocHGlobal(new IntPtr(5L << 30));
		try
		{
			int pid = Process.GetCurrentProcess().Id;
			string[] lines = Ps("-p " + pid + " -d").Split('\n');
			// The line after the Priv header is split on spaces and slashes. Its fourth figure
			// must be at least 5L << 20 = 5242880, which is 5 GB counted in kilobytes and more
			// than 32 bits can hold in bytes.
			string[] memory = lines[Array.FindIndex(lines, l => l.StartsWith("   Priv ")) + 1].Split(new[] { ' ', '/' }, StringSplitOptions.RemoveEmptyEntries);
			Assert.True(long.Parse(memory[3]) >= 5L << 20, string.Join("\n", lines));
			// The first line after the dashed rule begins with an address range. Its start, before
			// the '-', must begin a line of /proc maps, so the address is printed in full.
			string start = lines[Array.FindIndex(lines, l => l.StartsWith("-----")) + 1].Split('-')[0];
			Assert.Contains("\n" + start + "-", "\n" + System.IO.File.ReadAllText("/proc/" + pid + "/maps"));
		}
		finally
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal(block);
		}
	}

	[Fact]
	public void DetailsEveryProcess()
	{
		string output = Ps("-x");
		// -x prints a detail block per process, so more than one block shows it went past a single
		// process; no exception text may appear in the output.
		int blocks = output.Split('\n').Count(l => l.StartsWith("   Local Information---"));
		Assert.True(blocks > 1, output);
		Assert.True(output.Contains("sleep 30\n"), output);
		Assert.DoesNotContain("Exception", output);
	}
}
