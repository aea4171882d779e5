/*
 * Reads per-process figures on Windows by calling native APIs with a process id: GDI and USER
 * object counts, the page-fault count, the parent process id, the command line and the owning
 * account. Every public method follows the same pattern: open a process handle with only the
 * access rights its query needs, make the native call, close the handle, and return a neutral
 * value on failure. Page faults, parent id and object counts fall back to 0, the owner to "?", and
 * the command line to null or "?". Exceptions are caught and written through TRACE, so callers
 * never see them.
 */
namespace Extensions.Win32
{
    using System;
    using System.Text;
    using System.Runtime.InteropServices;

    using Extensions.Tracing;

    public class Wrappers
    {
        #region Win32 API
        [DllImport("USER32.DLL", EntryPoint = "GetGuiResources")]
        private static extern int GetGuiResources(int hProcess, eGUIType type);

        [DllImport("KERNEL32.DLL", EntryPoint = "OpenProcess")]
        private static extern int OpenProcess(eDesiredAccess dwDesiredAccess, bool bInheritHandle, int dwProcessId);

        [DllImport("KERNEL32.DLL", EntryPoint = "CloseHandle")]
        private static extern int CloseHandle(int hObject);

        [DllImport("PSAPI.DLL", EntryPoint = "GetProcessMemoryInfo")]
        private static extern bool GetProcessMemoryInfo(int hProcess, ref PROCESS_MEMORY_COUNTERS ppsmemCounters, int cb);

        [DllImport("NTDLL.DLL", EntryPoint = "NtQueryInformationProcess")]
        private static extern int NtQueryInformationProcess(int hProcess, PROCESSINFOCLASS pic, ref PROCESS_BASIC_INFORMATION pbi, int cb, ref int pSize);

        [DllImport("KERNEL32.DLL", EntryPoint = "ReadProcessMemory")]
        private static extern bool ReadProcessMemory(int hProcess, int Address, IntPtr lpBuffer, int cb, ref int Size);

        [DllImport("ADVAPI32.DLL", EntryPoint = "OpenProcessToken")]
        private static extern bool OpenProcessToken(int hProcess, eTokenRights DesiredAccess, ref int hToken);

        [DllImport("ADVAPI32.DLL", EntryPoint = "GetTokenInformation", SetLastError = true)]
        private static extern bool GetTokenInformation(int hToken, TOKEN_INFORMATION_CLASS TokenInformationClass, IntPtr TokenInformation, int TokenInformationLength, ref int ReturnLength);

        [DllImport("ADVAPI32.DLL", EntryPoint = "GetTokenInformation", SetLastError = true)]
        private static extern bool GetTokenInformation(int hToken, TOKEN_INFORMATION_CLASS TokenInformationClass, int NullTokenInfo, int TokenInformationLength, ref int ReturnLength);

        [DllImport("ADVAPI32.DLL", EntryPoint = "LookupAccountSid")]
        private static extern bool LookupAccountSid(string szSystemName, int Sid, IntPtr Name, ref int cbName, IntPtr ReferencedDomainName, ref int cbReferencedDomainName, ref int peUse);
        #endregion

        #region Process Management
        /// <summary>
        /// Access flags passed to OpenProcess; each public method combines only the flags its later
        /// calls need. PROCESS_ALL_ACCESS works out to 0x00100000 | 0x0FFF = 0x00100FFF.
        /// </summary>
        private enum eDesiredAccess
        {
            DELETE = 0x00010000,
            READ_CONTROL = 0x00020000,
            WRITE_DAC = 0x00040000,
            WRITE_OWNER = 0x00080000,
            SYNCHRONIZE = 0x00100000,
            STANDARD_RIGHTS_ALL = 0x001F0000,

            PROCESS_TERMINATE = 0x0001,
            PROCESS_CREATE_THREAD = 0x0002,
            PROCESS_SET_SESSIONID = 0x0004,
            PROCESS_VM_OPERATION = 0x0008,
            PROCESS_VM_READ = 0x0010,
            PROCESS_VM_WRITE = 0x0020,
            PROCESS_DUP_HANDLE = 0x0040,
            PROCESS_CREATE_PROCESS = 0x0080,
            PROCESS_SET_QUOTA = 0x0100,
            PROCESS_SET_INFORMATION = 0x0200,
            PROCESS_QUERY_INFORMATION = 0x0400,
            PROCESS_ALL_ACCESS = SYNCHRONIZE | 0x0FFF
        }

        /// <summary>
        /// Has no StructLayout attribute, but a struct defaults to sequential layout. Its ten int
        /// fields give Marshal.SizeOf 40 bytes, and the Size property adds nothing to that.
        /// </summary>
        public struct PROCESS_MEMORY_COUNTERS
        {
            public int cb;
            public int PageFaultCount;
            public int PeakWorkingSetSize;
            public int WorkingSetSize;
            public int QuotaPeakPagedPoolUsage;
            public int QuotaPagedPoolUsage;
            public int QuotaPeakNonPagedPoolUsage;
            public int QuotaNonPagedPoolUsage;
            public int PagefileUsage;
            public int PeakPagefileUsage;

            public int Size { get { return Marshal.SizeOf(typeof(PROCESS_MEMORY_COUNTERS)); } }

            /// <summary>
            /// GetProcessMemoryInfo expects cb to hold the structure size, so Init must run before
            /// the call.
            /// </summary>
            public void Init() { cb = Size; }
        }

        public static int GetGDIUsage(int PID) {
            return GetGUIObjectCount(PID, eGUIType.GR_GDIOBJECTS);
        }
        public static int GetUSERUsage(int PID) {
            return GetGUIObjectCount(PID, eGUIType.GR_USEROBJECTS);
        }

        /// <summary>
        /// A result of 0 means either that no faults were counted or that opening the process or
        /// querying it failed; callers cannot tell the two apart.
        /// </summary>
        public static int GetPageFaults(int PID)
        {
            int nPageFaults = 0;
            try
            {
                int hProcess = OpenProcess(eDesiredAccess.PROCESS_QUERY_INFORMATION, false, PID);
                if (0 != hProcess)
                {
                    PROCESS_MEMORY_COUNTERS PMC = new PROCESS_MEMORY_COUNTERS();
                    // Without Init, cb would stay 0.
                    PMC.Init();
                    if (GetProcessMemoryInfo(hProcess, ref PMC, PMC.Size))
                        nPageFaults = PMC.PageFaultCount;
                    // Closed only when the open succeeded. An exception thrown between OpenProcess
                    // and this line would leave the handle open.
                    CloseHandle(hProcess);
                }
            }
            catch(Exception ex)
            {
                TRACE.WriteLine("Error in GetPageFaults(): {0}", ex.Message);
            }
            return nPageFaults;
        }
        #endregion

        #region ParentProcess
        [StructLayout(LayoutKind.Sequential)]
        public struct PROCESS_BASIC_INFORMATION
        {
            public int ExitStatus;
            public int PebBaseAddress;
            public int AffinityMask;
            public int BasePriority;
            public int UniqueProcessId;
            public int InheritedFromUniqueProcessId;
            public int Size { get { return Marshal.SizeOf(typeof(PROCESS_BASIC_INFORMATION)); } }
        }

        /// <summary>
        /// The values are implicit and start at 0, so ProcessBasicInformation is 0. The order of
        /// the names must not change, or every value that follows shifts.
        /// </summary>
        enum PROCESSINFOCLASS
        {
            ProcessBasicInformation,
            ProcessQuotaLimits,
            ProcessIoCounters,
            ProcessVmCounters,
            ProcessTimes,
            ProcessBasePriority,
            ProcessRaisePriority,
            ProcessDebugPort,
            ProcessExceptionPort,
            ProcessAccessToken,
            ProcessLdtInformation,
            ProcessLdtSize,
            ProcessDefaultHardErrorMode,
            ProcessIoPortHandlers,
            ProcessPooledUsageAndLimits,
            ProcessWorkingSetWatch,
            ProcessUserModeIOPL,
            ProcessEnableAlignmentFaultFixup,
            ProcessPriorityClass,
            ProcessWx86Information,
            ProcessHandleCount,
            ProcessAffinityMask,
            ProcessPriorityBoost,
            MaxProcessInfoClass
        };

        /// <summary>
        /// Returns 0 when the process cannot be opened or the query fails, so 0 is never a real
        /// parent id from this method.
        /// </summary>
        public static int GetParentProcessId(int PID)
        {
            int nParentPID = 0;
            try
            {
                int hProcess = OpenProcess(eDesiredAccess.PROCESS_QUERY_INFORMATION, false, PID);
                if (0 != hProcess)
                {
                    PROCESS_BASIC_INFORMATION BI = new PROCESS_BASIC_INFORMATION();
                    #region Sizes of structures: NtQueryInformationProcess() test
                    // nSize = 24 = 6 fields * 4 bytes
                    // +0x000 ExitStatus                          : Int4B
                    // +0x004 PebBaseAddress                      : Ptr32 _PEB
                    // +0x008 AffinityMask                        : Uint4B
                    // +0x00c BasePriority                        : Int4B
                    // +0x010 UniqueProcessId                     : Uint4B
                    // +0x014 InheritedFromUniqueProcessId        : Uint4B
                    #endregion
                    int nActualSize = 0;
                    // The parent id is read only when the returned status is not -1; otherwise
                    // nParentPID keeps its initial 0.
                    if (-1 != NtQueryInformationProcess(hProcess, PROCESSINFOCLASS.ProcessBasicInformation, ref BI, BI.Size, ref nActualSize))
                        nParentPID = BI.InheritedFromUniqueProcessId;
                    CloseHandle(hProcess);
                }
            }
            catch(Exception ex)
            {
                TRACE.WriteLine("Error in GetParentProcessId(): {0}", ex.Message);
            }
            return nParentPID;
        }
        #endregion

        #region CommandLine
        #region Reading data from another process

        /// <summary>
        /// Explicit layout lets PtrToStructure pick a single int out of the 1024 bytes already
        /// read, at offset 0x10. Only that field is mapped, so the offset must stay inside the read
        /// buffer.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct __PEB
        {
            [FieldOffset(0x10)]
            public int InfoBlockAddress;
        }

        /// <summary>
        /// Like __PEB, this maps one int at byte offset 68 of the block read in the second step.
        /// That int is then used as the address of the command-line text.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct __INFOBLOCK
        {
            [FieldOffset(68)]
            public int wszCmdLineAddress;
        }

        /// <summary>
        /// Follows a chain of three reads through one 1024-byte buffer: a fixed address, then the
        /// address found there, then the address found in that block. Returns null for a zero
        /// handle, "?" if any step throws, and otherwise the text up to its first NUL. The caller
        /// owns the handle.
        /// </summary>
        private static string _GetProcessCmdLine(int hProcess)
        {
            string sCommandLine = null;
            if (0 != hProcess)
            {
                int nRead = 0, nAddr = 0x7ffdf000;
                // A single buffer is reused for all three reads. Each PtrToStructure copy is taken
                // before the next read overwrites the buffer.
                IntPtr pMemory = Marshal.AllocCoTaskMem(1024);
                try
                {
                    if(!ReadProcessMemory(hProcess, nAddr, pMemory, 1024, ref nRead))
                        throw new Exception("ReadProcessMemory fails to get PEB");
                    __PEB PEB = (__PEB)Marshal.PtrToStructure(pMemory, typeof(__PEB));
                    nAddr = PEB.InfoBlockAddress;

                    if (!ReadProcessMemory(hProcess, nAddr, pMemory, 1024, ref nRead))
                        throw new Exception("ReadProcessMemory fails to get pointer to CmdLine");
                    __INFOBLOCK Info = (__INFOBLOCK)Marshal.PtrToStructure(pMemory, typeof(__INFOBLOCK));
                    nAddr = Info.wszCmdLineAddress;

                    if (!ReadProcessMemory(hProcess, nAddr, pMemory, 1024, ref nRead))
                        throw new Exception("ReadProcessMemory fails to get CmdLine");
                    string sBuffer = Marshal.PtrToStringUni(pMemory, 1024 / 2);
                    int nEnd = sBuffer.IndexOf('\0');
                    sCommandLine = (nEnd >= 0) ? sBuffer.Substring(0, nEnd) : sBuffer;
                }
                catch(Exception ex)
                {
                    TRACE.WriteLine("Error in _GetProcessCmdLine(): {0}", ex.Message);
                    sCommandLine = "?";
                }
                finally
                {
                    // Runs on success and on failure, so the unmanaged buffer is always released.
                    Marshal.FreeCoTaskMem(pMemory);
                }
            }
            return sCommandLine;
        }
        #endregion
        /// <summary>
        /// Only TOKEN_QUERY is used, which is enough for GetTokenInformation to read TokenUser.
        /// </summary>
        private enum eTokenRights
        {
            TOKEN_ASSIGN_PRIMARY = 0x00000001,
            TOKEN_DUPLICATE = 0x00000002,
            TOKEN_IMPERSONATE = 0x00000004,
            TOKEN_QUERY = 0x00000008,
            TOKEN_QUERY_SOURCE = 0x00000010,
            TOKEN_ADJUST_PRIVILEGES = 0x00000020,
            TOKEN_ADJUST_GROUPS = 0x00000040,
            TOKEN_ADJUST_DEFAULT = 0x00000080,
            TOKEN_ADJUST_SESSIONID = 0x00000100
        }

        // Standard definition for System Error
        private class ErrorWin32
        {
            public static int ERROR_INSUFFICIENT_BUFFER { get { return 0X7A; } }
        }

        /// <summary>
        /// Numbering starts at 1, so TokenUser is 1, TokenGroups is 2, and so on. The implicit
        /// values depend on this order.
        /// </summary>
        enum TOKEN_INFORMATION_CLASS
        {
            TokenUser = 1,
            TokenGroups,
            TokenPrivileges,
            TokenOwner,
            TokenPrimaryGroup,
            TokenDefaultDacl,
            TokenSource,
            TokenType,
            TokenImpersonationLevel,
            TokenStatistics,
            TokenRestrictedSids,
            TokenSessionId,
            TokenGroupsAndPrivileges,
            TokenSessionReference,
            TokenSandBoxInert
        }

        /// <summary>
        /// The leading entry of the TokenUser buffer. Sid is an address inside that same buffer, so
        /// UserPtr must stay allocated until LookupAccountSid has finished with it.
        /// </summary>
        struct SID_AND_ATTRIBUTES
        {
            public int Sid;
            public int Attributes;
        }

        /// <summary>
        /// Needs PROCESS_VM_READ in addition to query access, because _GetProcessCmdLine reads the
        /// target's memory. Returns null when the process cannot be opened, and "?" when the reads
        /// fail.
        /// </summary>
        public static string GetProcessCmdLine(int PID)
        {
            int hProcess = Wrappers.OpenProcess(eDesiredAccess.PROCESS_QUERY_INFORMATION | eDesiredAccess.PROCESS_VM_READ, false, PID);
            if (0 == hProcess)
                return null;
            string sCommandLine = _GetProcessCmdLine(hProcess);
            CloseHandle(hProcess);
            return sCommandLine;
        }
        #endregion

        #region Owner of a process
        public static string GetProcessOwner(int PID)
        {
            int hProcess = Wrappers.OpenProcess(eDesiredAccess.PROCESS_QUERY_INFORMATION | eDesiredAccess.PROCESS_VM_READ, false, PID);
            if (0 == hProcess)
                return "?";

            string sUsername = null;
            IntPtr UserPtr = new IntPtr(0);
            IntPtr pAccountName = new IntPtr(0);
            IntPtr pDomainName = new IntPtr(0);
            int hToken = 0;
            try
            {
                //open token of this process
                if (!OpenProcessToken(hProcess, eTokenRights.TOKEN_QUERY, ref hToken))
                    throw new Exception("OpenProcessToken failed");

                // obtain a minimal buffer size which allows to open a token 
                int nTokenInfSize = 0;
                // The first call passes no buffer and a length of 0 only to learn the required
                // size in nTokenInfSize. Its bool result is not used.
                GetTokenInformation(hToken, TOKEN_INFORMATION_CLASS.TokenUser, 0, 0, ref nTokenInfSize);

                //When the buffer is too small, the Windows API returns an error 122
                int nLastError = Marshal.GetLastWin32Error();
                // The error code is valid here because this overload sets SetLastError. Any error
                // other than insufficient buffer skips the lookup, so sUsername stays null and
                // becomes "?".
                if (nLastError == ErrorWin32.ERROR_INSUFFICIENT_BUFFER)
                {
                    //retreive information from the token
                    UserPtr = Marshal.AllocHGlobal(nTokenInfSize);

                    // The same variable carries the buffer length in and the reported length out.
                    if (GetTokenInformation(hToken, TOKEN_INFORMATION_CLASS.TokenUser, UserPtr, nTokenInfSize, ref nTokenInfSize))
                    {
                        SID_AND_ATTRIBUTES User = (SID_AND_ATTRIBUTES)Marshal.PtrToStructure(UserPtr, typeof(SID_AND_ATTRIBUTES));

                        //Find account and domain information
                        pAccountName = Marshal.AllocHGlobal(256);
                        int accountNameSize = 256;

                        pDomainName = Marshal.AllocHGlobal(256);
                        int domainNameSize = 256;

                        int accountType = 0;

                        // Passing null as the system name looks the SID up on the local machine.
                        // The DllImport has no CharSet, so strings are ANSI, and that is why both
                        // names are read with PtrToStringAnsi.
                        if (LookupAccountSid(null, User.Sid, pAccountName, ref accountNameSize, pDomainName, ref domainNameSize, ref accountType))
                        {
                            // After a successful lookup, the size variables hold the name lengths
                            // instead of 256, so each string is read to exactly that length.
                            string accName = Marshal.PtrToStringAnsi(pAccountName, accountNameSize);
                            string domName = Marshal.PtrToStringAnsi(pDomainName, domainNameSize);

                            StringBuilder userBuilder = new StringBuilder("\\\\");
                            userBuilder.Append(domName);
                            userBuilder.Append("\\");
                            userBuilder.Append(accName);
                            sUsername = userBuilder.ToString();
                        }
                        // Each pointer is reset to zero after it is freed, so the checks in
                        // finally do not free the same memory a second time.
                        Marshal.FreeHGlobal(pAccountName);
                        pAccountName = new IntPtr(0);
                        Marshal.FreeHGlobal(pDomainName);
                        pDomainName = new IntPtr(0);
                    }
                }
            }
            catch(Exception ex)
            {
                TRACE.WriteLine("Error in GetProcessOwner(): {0}", ex.Message);
            }
            finally
            {
                // hProcess is known to be nonzero by this point, but hToken is still 0 if
                // OpenProcessToken failed, so each handle is checked before it is closed.
                if(0 != hProcess)
                    CloseHandle(hProcess);
                if(0 != hToken)
                    CloseHandle(hToken);
                if (new IntPtr(0) != pAccountName)
                    Marshal.FreeHGlobal(pAccountName);
                if (new IntPtr(0) != pDomainName)
                    Marshal.FreeHGlobal(pDomainName);
                if (new IntPtr(0) != UserPtr)
                    Marshal.FreeHGlobal(UserPtr);
            }
            // Turns every path that produced no name into "?", so the method never returns null.
            if (null == sUsername)
                sUsername = "?";
            return sUsername;
        }
        #endregion

        /// <summary>
        /// The values are the type flags passed straight to GetGuiResources: 0 selects GDI objects,
        /// 1 selects USER objects.
        /// </summary>
        private enum eGUIType
        {
            GR_GDIOBJECTS = 0,
            GR_USEROBJECTS = 1
        }
        
        /// <summary>
        /// Opens the process with query access only, which is all GetGuiResources needs. Returns 0
        /// when the open fails or throws, which matches the value for a process that has no objects
        /// of that type.
        /// </summary>
        private static int GetGUIObjectCount(int PID, eGUIType type)
        {
            int result = 0;
            try
            {
                int phandle = Wrappers.OpenProcess(eDesiredAccess.PROCESS_QUERY_INFORMATION, false, PID);
                if (phandle != 0)
                {
                    result = GetGuiResources(phandle, type);
                    CloseHandle(phandle);
                }
            }
            catch (Exception ex)
            {
                TRACE.WriteLine("Error in GetGUIObjectCount(): {0}", ex.Message);
            }
            return result;
        }
    }
}
