/*
 * Turns the command-line arguments into flags, then runs either a report on one process or a
 * process listing through ProcessMgr. With no arguments it lists local processes sorted by ID.
 * Otherwise a single pass matches each argument, and -p and -m make the next argument their value.
 * An unknown switch or a missing value prints the help text and returns before any process is
 * queried.
 */
using System;

using Extensions.Tracing;

class MainApp
{
	/// <summary>
	/// Printed before every report and as the first part of the help text.
	/// </summary>
	private static string szHelpHeader =
		"\n"
		+ @"PS v1.5 - ProcesseS Toolbox" + "\n"
		+ @"Copyright (C) 2003 Alex Example" + "\n"
		+ "\n"
	;
	private static string szHelpContent =
		@"Syntax: PS [-p Process ID -d -t -td] [-m Machine Name [-si|-sn] -x]" + "\n"
		+ "\n"
		+ "    Ex: PS                list all running processes on the local machine\n"
		+ "        PS -m MyMachine   list all running processes on the given machine\n"
		+ "        PS -si            list running processes sorted by ID (by default)\n"
		+ "        PS -sn            list running processes sorted by name\n"
		+ "        PS -x             list running processes and detail each one\n"
		+ "\n"
		+ "        PS -p 248         detail the given process\n"
		+ "        PS -p 248 -d      list the DLLs loaded by the given process\n"
		+ "        PS -p 248 -t      list the threads running in the given process\n"
		+ "        PS -p 248 -td     same as -d -t\n"
	;

	private static void DisplayHelp()
	{
		string	szHelp = szHelpHeader + szHelpContent;
		Console.WriteLine(szHelp);
	}

	private static void Main(string[] args)
	{
		// Sort by: id by default
		SortProcess.Sort	SortBy = SortProcess.Sort.ByID;

		// Without arguments parsing is skipped entirely, giving a plain local listing sorted by
		// ID.
		if (args.Length == 0)
		{
			// display list of running processes on local machine
			Console.WriteLine(szHelpHeader);
			ProcessMgr.DumpProcessList(".", SortBy, false);
		}
		else
		{
			try
			{
				bool	bPID = false;
				int		iPID = -1;
				bool	bMachineName = false;
				string	szMachineName = "";
				bool	bDLL = false;
				bool	bThread = false;
				bool	bFullInfo = false;

				// The order of the tests matters: the -p value slot is checked first, so the
				// argument after -p is always parsed as a number ("-p -d" throws FormatException).
				// The -m slot is checked after -x, so "-m -x" sets the -x flag and leaves the name
				// empty, while "-m -d" takes "-d" as the machine name.
				foreach (string szParameter in args)
				{
					if (bPID && iPID == -1)
						iPID = Int32.Parse(szParameter);
					else if (szParameter == "-p")
						bPID = true;
					else if (szParameter == "-x")
						bFullInfo = true;
					else if (bMachineName && szMachineName == "")
						szMachineName = szParameter;
					else if (szParameter == "-m")
						bMachineName = true;
					else if (szParameter == "-d")
						bDLL = true;
					else if (szParameter == "-t")
						bThread = true;
					else if (szParameter == "-td")
					{
						bThread = true;
						bDLL = true;
					}
					else if (szParameter == "/sn" || szParameter == "-sn")
						SortBy = SortProcess.Sort.ByName;
					else if (szParameter == "/si" || szParameter == "-si")
						SortBy = SortProcess.Sort.ByID;
					else if (szParameter == "/?" || szParameter == "-?" || szParameter == "/h" || szParameter == "-h" || szParameter == "/help"|| szParameter == "-help")
					{
						DisplayHelp();
						return;
					}
					else
					{
						Console.WriteLine("Error: wrong parameter  '{0}'", szParameter);
						DisplayHelp();
						return;
					}
				}

				// in case user used -m and did not give a machine name
				if (bMachineName && szMachineName == "")
				{
					Console.WriteLine("Error: you need to provide a machine name with -m");
					DisplayHelp();
					return;
				}

				// do we have a PID to dump information ?
				if (bPID && iPID == -1)
				{
					Console.WriteLine("Error: you need to provide a process ID with -p");
					DisplayHelp();
					return;
				}

				// if we have -p, dump the process on the given machine,
				// or in the local machine process space if -m is not present
				if (bPID)
				{
					Console.WriteLine(szHelpHeader);
					// An empty name means -m was never given, since -m without a value has already
					// returned above, so the local machine is used.
					if (szMachineName == "")
						szMachineName = ".";
					// On this path -x and the sort switches have no effect; -d and -t are used
					// only here.
					ProcessMgr.DumpProcessInfo(iPID, szMachineName, bDLL, bThread);
				}
				else
				{
					Console.WriteLine(szHelpHeader);
					// if -p not specified, dump info on previously provided machine name
					// if -m not specified, dump local machine process space
					// in this latter case, szMachineName will be empty, we update it to "."
					if (!bMachineName)
						szMachineName = ".";

					ProcessMgr.DumpProcessList(szMachineName, SortBy, bFullInfo);
				}
			}
			catch (FormatException e)
			{
				// The FormatException comes from parsing the process ID; help is shown after the
				// message.
				Console.WriteLine("Error: {0}", e.Message);
				DisplayHelp();
			}
		}
	}
}
