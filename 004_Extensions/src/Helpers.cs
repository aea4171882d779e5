/*
 * Lists Windows processes on the console, for the local machine or a named remote one.
 * DumpProcessList fetches every process for a machine and sorts it with SortProcess. It then
 * prints either one fixed-width row per process through DumpProcess, or a full block per process
 * through DumpProcessInfo. DumpProcessInfo looks the process up again by ID and prints its
 * sections in a fixed order: header, file, memory, handles, local-only details, then optional
 * modules and threads. Each helper catches its own expected exceptions, so one unreadable property
 * prints an error or a blank instead of ending the program.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Security.Principal;
using System.IO;
using System.Reflection;
using System.ComponentModel;

using Extensions.Tracing;

/// <summary>
/// Comparer for Array.Sort over Process objects; the sort key is fixed when the comparer is built,
/// so another order needs a new instance.
/// </summary>
class SortProcess : IComparer
{
	public enum Sort
	{
		ByName,
		ByID,
	}
	private Sort m_SortBy;
	public SortProcess(Sort SortBy)
	{
		m_SortBy = SortBy;
	}

	/// <summary>
	/// The private parameterless constructor forces every caller to choose a sort key.
	/// </summary>
	private SortProcess() {}

	/// <summary>
	/// Any argument that is not a Process, including null, throws instead of being ordered.
	/// </summary>
	int IComparer.Compare(Object x, Object y)
	{
		Process	A = x as Process;
        if (A == null)
            throw new ArgumentException("SortProcess.Compare() only expects non-null Process objects", "x");
		Process	B = y as Process;
        if (B == null)
            throw new ArgumentException("SortProcess.Compare() only expects non-null Process objects", "y");

		// Stays zero for an enum value not handled below, so every pair then compares as equal.
		int	iResult = 0;

		switch (m_SortBy)
		{
		case Sort.ByID  :
			iResult = A.Id.CompareTo(B.Id);
			break;
		case Sort.ByName:
			// String.CompareTo compares by the current culture, not by ordinal character codes.
			iResult = A.ProcessName.CompareTo(B.ProcessName);
			break;
		}
		return iResult;
	}

}

class ProcessMgr
{
	/// <summary>
	/// Row layout shared by the header line in DumpProcessList and every DumpProcess row: PID,
	/// name, priority, threads, handles, private KB, then three 13-wide time columns that match
	/// FormatTime's output width.
	/// </summary>
	private static string g_szFormat = "{0,4} {1,-11} {2, 3} {3, 3} {4, 4} {5, 6} {6, 13} {7, 13} {8, 13}";

	/********************************************************************
	FormatTime - Format a Time in h:mm:ss.mil with only necessary values
	********************************************************************/
	public static string FormatTime(TimeSpan t)
	{
		// Starts from the largest nonzero unit and drops the zero units above it, always padding
		// to 13 characters so the result fills a time column; e.g. 1 min 5.25 s gives "
		// 01:05.250", which is 6+1+2+1+3 characters. Whole days are counted in the hours.
		if (t.TotalHours >= 1)
		{
			return String.Format("{0,3:000}:{1,2:00}:{2,2:00}.{3,3:000}", (int)t.TotalHours, t.Minutes, t.Seconds, t.Milliseconds);
		}
		else if (t.Minutes != 0)
		{
			return String.Format("{0,6:00}:{1,2:00}.{2,3:000}", t.Minutes, t.Seconds, t.Milliseconds);
		}
		else if (t.Seconds != 0)
		{
			return String.Format("{0,9:00}.{1,3:000}", t.Seconds, t.Milliseconds);
		}
		else if (t.Milliseconds == 0)
		{
			// A span of exactly zero prints as an empty string, which leaves the column blank
			// instead of showing 0.
			return "";
		}
		else
		{
			// Below one second only the millisecond count is printed, right-aligned, with no unit
			// or point; e.g. 250 ms becomes ten spaces followed by "250".
			return String.Format("{0,13}", t.Milliseconds);
		}
	}

	/********************************************************************
	DumpMemoryInfo			- format memory usage information
	Return Codes:none
	********************************************************************/
	public static void DumpMemoryInfo(long WorkingSet, long VirtualMemorySize, long PrivateMemorySize, long PagedMemorySize, long PagedSystemMemorySize, long NonpagedSystemMemorySize, long PeakPagedMemorySize, long PeakVirtualMemorySize, long PeakWorkingSet)
	{
		try
		{
			Console.WriteLine("   Priv       WS/+WS          VM/+VM          Pg/+Pg   PgSys ~PgSys");
			// Every byte count is shown in KB by integer division, so anything under 1024 bytes
			// prints 0; each slash pair shows current against peak, e.g. a working set of
			// 5,242,880 with a peak of 6,291,456 prints 5120/6144.
			Console.WriteLine("   {0,-6:D} {1,6:D}/{2,-6:D} {3,8:D}/{4,-8:D} {5,6:D}/{6,-6:D} {7,3:D}    {8,3:D}",
							  PrivateMemorySize / 1024,
							  WorkingSet / 1024,
							  PeakWorkingSet / 1024,
							  VirtualMemorySize / 1024,
							  PeakVirtualMemorySize / 1024,
							  PagedMemorySize / 1024,
							  PeakPagedMemorySize / 1024,
							  PagedSystemMemorySize / 1024,
							  NonpagedSystemMemorySize / 1024);
		}
		catch (FormatException e)
		{
			Console.WriteLine("Error: {0}", e.Message);
		}
	}

	/********************************************************************
	DumpFileVersion			- Prints version information of the given file
	Return Codes:none
	********************************************************************/
	public static void DumpFileVersion(FileVersionInfo fvi)
	{
		// Prints a single line with the description, the four-part file version joined by dots,
		// and the company name.
		Console.WriteLine
		(
			"   '{0}' - {1}.{2}.{3}.{4} - {5}",
			fvi.FileDescription,
			fvi.FileMajorPart.ToString(),
			fvi.FileMinorPart.ToString(),
			fvi.FileBuildPart.ToString(),
			fvi.FilePrivatePart.ToString(),
			fvi.CompanyName
		);
	}
	/// <summary>
	/// Prints the hex start and end addresses, the size in KB and the path without ending the line;
	/// the version, or a bare newline on failure, completes the row.
	/// </summary>
	private static void DumpModule(ProcessModule Module)
	{
		Console.Write
		(
			"{0,8:x}-{1,8:x} {2,4:D}k {3,-39}",
			Module.BaseAddress.ToInt64(), Module.BaseAddress.ToInt64() + Module.ModuleMemorySize,
			Module.ModuleMemorySize / 1024, Module.FileName
		);

		// Module.FileVersionInfo can barf, so wrap it in try/catch block
		try
		{
			Console.WriteLine
			(
				"{0}.{1}.{2}.{3}",
				Module.FileVersionInfo.FileMajorPart.ToString(),
				Module.FileVersionInfo.FileMinorPart.ToString(),
				Module.FileVersionInfo.FileBuildPart.ToString(),
				Module.FileVersionInfo.FilePrivatePart.ToString()
			);
		}
		catch (Exception e)
		{
			TRACE.WriteLine("Exception in DumpModule: {0}", e.Message);
			// Ends the row opened by Console.Write above, so the next module still starts on its
			// own line.
			Console.WriteLine();
		}
	}

	/********************************************************************
	DumpDLLs				- Dumps the loaded DLLs of the given process
	********************************************************************/
	private static void DumpDLLs(Process RunningProcess)
	{
		// Any SystemException while reading the module list prints one error line in place of the
		// whole table.
		try
		{
			int	iModuleCount = RunningProcess.Modules.Count;
			// A process with no modules prints nothing, not even the table header.
			if (iModuleCount > 0)
			{
				ProcessModuleCollection Modules = RunningProcess.Modules;

				Console.WriteLine("    {0} loaded modules", iModuleCount.ToString());
				Console.WriteLine("    from-to        size Pathname                               Version");
				Console.WriteLine("-----------------------------------------------------------------------------");
				foreach (ProcessModule Module in Modules)
					DumpModule(Module);
			}
		}
		catch (SystemException e)
		{
			Console.WriteLine("Error: {0}", e.Message);
		}
	}

	/********************************************************************
	DumpThread				- Decodes the thread status
	********************************************************************/
	private static void DumpThread(ProcessThread Thread)
	{
		// WaitReason is read apart from the rest because it throws when the thread is not waiting;
		// that case leaves the Reason column empty and keeps the row.
		String	szWaitReason;
		try
		{
			szWaitReason = Thread.WaitReason.ToString();
		}
		catch (Exception e)
		{
			szWaitReason = "";
			TRACE.WriteLine("Exception in DumpThread: {0}", e.Message);
		}

		try
		{
			// Column order matches the header printed by DumpThreads; both times go through
			// FormatTime, so they keep its 13-character width.
			Console.WriteLine
			(
				"{0,4} {1,3} {2,-12} {3, -13} {4, -13}  {5, 5}  {6}",
				Thread.Id, Thread.CurrentPriority, Thread.PriorityLevel,
				FormatTime(Thread.UserProcessorTime), FormatTime(Thread.PrivilegedProcessorTime),
				Thread.ThreadState.ToString(), szWaitReason
			);
		}
		catch (Exception e)
		{
			Console.WriteLine("Error: {0}", e.Message);
		}
	}

	/********************************************************************
	DumpThreads				- Dumps the running threads of the given process
	********************************************************************/
	private static void DumpThreads(Process RunningProcess)
	{
		// Same layout as DumpDLLs, but any exception, not only a SystemException, is turned into
		// one error line.
		try
		{
			int	iThreadCount = RunningProcess.Threads.Count;
			if (iThreadCount > 0)
			{
				ProcessThreadCollection Threads = RunningProcess.Threads;

				Console.WriteLine("   {0} running threads", iThreadCount.ToString());
				Console.WriteLine(" TID Pri Lvl              User Time   Kernel Time  State  Reason");
				Console.WriteLine("-----------------------------------------------------------------------------");
				foreach (ProcessThread thread in Threads)
					DumpThread(thread);
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("Error: {0}", e.Message);
		}
	}

	/********************************************************************
	DumpProcessInfo			- Dumps the information on one given
							  process, with ID and optional DLLs
	********************************************************************/
	public static void DumpProcessInfo (int PID, string szMachineName, bool bDll, bool bThread)
	{
		try
		{
			// An ID with no running process throws ArgumentException, which the catch at the end
			// reports as an error line.
			Process	RunningProcess = Process.GetProcessById(PID, szMachineName);
			if (RunningProcess == null)
			{
				Console.WriteLine("Unknown process {0}", PID.ToString());
				return;
			}

			// PID 0 produces no output at all; DumpProcessList skips it before calling here as
			// well.
			if (PID == 0)
				return;

			Console.WriteLine("_______________________________________________________________________________");
			Console.WriteLine("{0,4} {1}", PID, RunningProcess.ProcessName);
			// A Win32Exception from these property reads, or a NotSupportedException for a remote
			// machine, ends the report at this point, because only the outer catches handle it.
			Console.WriteLine
			(
				"     (base priority {0} -- {1} -- {2}) since {3}\n",
				RunningProcess.BasePriority.ToString(), RunningProcess.PriorityClass,
				RunningProcess.Responding ? "responding" : "not responding",
				RunningProcess.StartTime.ToLongDateString()
			);
			Console.WriteLine("   File----------------------------------------------------------------------");
			if (RunningProcess.MainModule != null)
				Console.WriteLine("   {0}  {1}kb", RunningProcess.MainModule.FileName, (RunningProcess.MainModule.ModuleMemorySize / 1024).ToString());
			// A failed version lookup is only traced, so the report goes on to the memory section.
			try
			{
				DumpFileVersion(RunningProcess.MainModule.FileVersionInfo);
			}
			catch (Exception e)
			{
				// in case FileVersionInfo times out, because file is locked for exclusive r/w (bputil.ni.exe)
				if (RunningProcess.MainModule != null)
					TRACE.WriteLine("Exception in DumpFileVersion for {0}\n   {1}", RunningProcess.MainModule.FileName, e.Message);
			}

			Console.WriteLine("\n   Memory--------------------------------------------------------------------");
			// Arguments are positional and all of type long, so their order must match
			// DumpMemoryInfo's parameter list exactly; a swap would still compile.
			DumpMemoryInfo
			(
				RunningProcess.WorkingSet64, RunningProcess.VirtualMemorySize64, RunningProcess.PrivateMemorySize64,
				RunningProcess.PagedMemorySize64, RunningProcess.PagedSystemMemorySize64, RunningProcess.NonpagedSystemMemorySize64,
				RunningProcess.PeakPagedMemorySize64, RunningProcess.PeakVirtualMemorySize64, RunningProcess.PeakWorkingSet64
			);

			// The machine counts as local when it is named "." or named by its own name, compared
			// without regard to case via ToUpper.
			if (szMachineName == "." || szMachineName.ToUpper() == Environment.MachineName.ToUpper())
			{
				Console.WriteLine("\n   Handle--------------------------------------------------------------------");
				Console.WriteLine("   KERNEL  GDI  USER");
				Console.WriteLine("     {0,4} {1,4}  {2,4}", RunningProcess.HandleCount, Extensions.Win32.Wrappers.GetGDIUsage(RunningProcess.Id), Extensions.Win32.Wrappers.GetUSERUsage(RunningProcess.Id));
			}
			else	// getGDI & USER apis have local scope only
			{
				Console.WriteLine("\n   Handle--------------------------------------------------------------------");
				Console.WriteLine("   KERNEL");
				Console.WriteLine("     {0,4}", RunningProcess.HandleCount);
			}

			// Command line, owner, page faults and parent ID all come from Wrappers helpers that
			// are queried by PID, and they are printed only for the local machine.
			if (szMachineName == "." || szMachineName.ToUpper() == Environment.MachineName.ToUpper())
			{
				string	szCmdLine = Extensions.Win32.Wrappers.GetProcessCmdLine(PID);
				string	szOwner   = Extensions.Win32.Wrappers.GetProcessOwner(PID);

				Console.WriteLine("\n   Local Information---------------------------------------------------------");
				Console.WriteLine("   P.Faults  Parent  Owner");
				Console.WriteLine("     {0,6} {1,7}  {2,-17}", Extensions.Win32.Wrappers.GetPageFaults(PID), Extensions.Win32.Wrappers.GetParentProcessId(PID), szOwner);
				Console.WriteLine("   Command Line");
				Console.WriteLine("   {0}", szCmdLine);
			}

			// DLLs
			if(bDll)
			{
				Console.WriteLine();
				DumpDLLs(RunningProcess);
			}

			// THREADS
			if (bThread)
			{
				Console.WriteLine();
				DumpThreads(RunningProcess);
			}
		}
        catch(ArgumentException e)
        {
            // Only these exceptions are handled here: an unknown ID, a denied read, a remote
            // machine and a process that has exited; every other exception propagates to the caller.
            Console.WriteLine("Error: {0}", e.Message);
        }
		catch (Win32Exception e)
		{
            Console.WriteLine("Error: {0}", e.Message);
		}
		catch (NotSupportedException e)
		{
            Console.WriteLine("Error: {0}", e.Message);
		}
		catch (InvalidOperationException e)
		{
            Console.WriteLine("Error: {0}", e.Message);
		}
	}

	/********************************************************************
	DumpProcess			- Dumps the information on one process
	********************************************************************/
	public static void DumpProcess (Process CurrentProcess)
	{
		// Fills g_szFormat in the same column order as the header from DumpProcessList; memory is
		// private bytes in KB, e.g. 3,145,728 bytes shows as 3072. A process that cannot be read
		// (denied, exited, or on a remote machine) prints an error row in place of its own.
		try
		{
			Console.WriteLine
			(
				g_szFormat,
				CurrentProcess.Id.ToString(),
				CurrentProcess.ProcessName,
				CurrentProcess.BasePriority.ToString(),
				CurrentProcess.Threads.Count.ToString(),
				CurrentProcess.HandleCount.ToString(),
				(CurrentProcess.PrivateMemorySize64 / 1024).ToString(),
				FormatTime(CurrentProcess.UserProcessorTime),
				FormatTime(CurrentProcess.PrivilegedProcessorTime),
				FormatTime(CurrentProcess.TotalProcessorTime)
			);
		}
		catch (Exception e)
		{
			Console.WriteLine("Error: {0}", e.Message);
		}
	}

	/********************************************************************
	DumpProcessList			- Dumps the information on all running processes
	********************************************************************/
	public static void DumpProcessList (string szMachineName, SortProcess.Sort SortBy, bool bFull)
	{
		Process[]	aProcess = null;

		try
		{
			// will throw an exception if machine isn't registered in NT name resolution
			aProcess = Process.GetProcesses(szMachineName);

			// Sorting happens in place inside the try, so a failure from either call skips all
			// output except the message.
			Array.Sort(aProcess, new SortProcess(SortBy));
		}
		catch (InvalidOperationException e)
		{
			// Prints the exception message followed by the quoted machine name, then returns
			// without printing any list.
			Console.WriteLine("{0} - '{1}'", e.Message, szMachineName);
			return;
		}

		// do we want a full display or simple display?
		if (bFull)
		{
			foreach(Process CurrentProcess in aProcess)
			{
				// Skips PID 0, which DumpProcessInfo would print nothing for anyway.
				if (CurrentProcess.Id == 0)
					continue;
				// Full mode looks each process up again by ID and always includes both its modules
				// and its threads.
				DumpProcessInfo(CurrentProcess.Id, szMachineName, true, true);
				Console.WriteLine("\n");
			}
		}
		else
		{
			// The header uses the same format string as the rows, so the labels line up with the
			// columns.
			Console.WriteLine
			(
				g_szFormat,
				"PID", "Name", "Pri", "Thd", "Hnd", "Mem", "User Time", "Kernel Time", "Elapsed Time"
			);
			Console.WriteLine("------------------------------------------------------------------------------");
			foreach(Process CurrentProcess in aProcess)
			{
				if (CurrentProcess.Id == 0)
					continue;
				DumpProcess(CurrentProcess);
			}
		}
	}
}
