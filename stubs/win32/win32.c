/*
 * Stand-in for the Windows API that PS's Extensions.Win32.Wrappers calls (KERNEL32, USER32, PSAPI,
 * NTDLL and ADVAPI32), for running PS under Mono on Linux. PS.exe.config maps each DLL name to this
 * library. Every answer is read from /proc: a process handle and a token are the process id itself,
 * addresses are 32-bit ints as Wrappers.cs declares them, and ReadProcessMemory serves the three
 * blocks that Wrappers._GetProcessCmdLine walks to reach the command line.
 */
#include <errno.h>
#include <pwd.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>

#define PEB_ADDRESS       0x7ffdf000
#define INFOBLOCK_ADDRESS 0x00020000
#define CMDLINE_ADDRESS   0x00030000
#define ERROR_INSUFFICIENT_BUFFER 122

/* Reads field number n (1-based, as in proc(5)) of /proc/pid/stat; -1 when unreadable. */
static long stat_field(int pid, int n)
{
	char path[64], buf[4096];
	snprintf(path, sizeof path, "/proc/%d/stat", pid);
	FILE *f = fopen(path, "r");
	if (!f)
		return -1;
	size_t len = fread(buf, 1, sizeof buf - 1, f);
	fclose(f);
	buf[len] = 0;
	/* the name (field 2) may hold spaces: counting starts after its closing parenthesis */
	char *p = strrchr(buf, ')');
	if (!p)
		return -1;
	long value = -1;
	for (int i = 3; i <= n && p; i++) {
		p = strchr(p + 1, ' ');
		if (p && i == n)
			sscanf(p + 1, "%ld", &value);
	}
	return value;
}

int OpenProcess(int desiredAccess, int inheritHandle, int pid)
{
	char path[64];
	snprintf(path, sizeof path, "/proc/%d", pid);
	return (pid > 0 && access(path, F_OK) == 0) ? pid : 0;
}

int CloseHandle(int handle)
{
	return 1;
}

/* Linux processes hold no GDI or USER objects. */
int GetGuiResources(int process, int type)
{
	return 0;
}

/* PROCESS_MEMORY_COUNTERS as Wrappers.cs lays it out: ten ints, PageFaultCount second. */
int GetProcessMemoryInfo(int process, int *counters, int cb)
{
	long minor = stat_field(process, 10), major = stat_field(process, 12);
	if (minor < 0 || major < 0)
		return 0;
	counters[1] = (int)(minor + major);
	return 1;
}

/* PROCESS_BASIC_INFORMATION: six ints, UniqueProcessId fifth, InheritedFromUniqueProcessId sixth. */
int NtQueryInformationProcess(int process, int infoClass, int *info, int cb, int *returnLength)
{
	long parent = stat_field(process, 4);
	if (parent < 0)
		return -1;
	info[4] = process;
	info[5] = (int)parent;
	*returnLength = 6 * sizeof(int);
	return 0;
}

int ReadProcessMemory(int process, int address, unsigned char *buffer, int cb, int *read)
{
	memset(buffer, 0, cb);
	if (address == PEB_ADDRESS && cb >= 0x14) {
		int next = INFOBLOCK_ADDRESS;
		memcpy(buffer + 0x10, &next, sizeof next);
	} else if (address == INFOBLOCK_ADDRESS && cb >= 72) {
		int next = CMDLINE_ADDRESS;
		memcpy(buffer + 68, &next, sizeof next);
	} else if (address == CMDLINE_ADDRESS) {
		char path[64], text[4096];
		snprintf(path, sizeof path, "/proc/%d/cmdline", process);
		FILE *f = fopen(path, "r");
		if (!f)
			return 0;
		size_t len = fread(text, 1, sizeof text, f);
		fclose(f);
		/* the arguments end with NULs: the last one ends the text, the others become spaces */
		while (len > 0 && text[len - 1] == 0)
			len--;
		for (size_t i = 0; i < len && 2 * i + 1 < (size_t)cb; i++)
			buffer[2 * i] = text[i] ? (unsigned char)text[i] : ' ';
	} else
		return 0;
	*read = cb;
	return 1;
}

int OpenProcessToken(int process, int desiredAccess, int *token)
{
	*token = process;
	return 1;
}

/* TokenUser: a SID_AND_ATTRIBUTES whose Sid is the process's real uid. */
int GetTokenInformation(int token, int infoClass, int *info, int length, int *returnLength)
{
	*returnLength = 2 * sizeof(int);
	if (length < *returnLength) {
		errno = ERROR_INSUFFICIENT_BUFFER;
		return 0;
	}
	char path[64], line[256];
	snprintf(path, sizeof path, "/proc/%d/status", token);
	FILE *f = fopen(path, "r");
	if (!f)
		return 0;
	int found = 0;
	while (!found && fgets(line, sizeof line, f))
		found = sscanf(line, "Uid: %d", &info[0]) == 1;
	fclose(f);
	info[1] = 0;
	return found;
}

int LookupAccountSid(const char *systemName, int sid, char *name, int *nameSize, char *domain, int *domainSize, int *use)
{
	struct passwd *account = getpwuid((uid_t)sid);
	char host[256];
	if (!account || gethostname(host, sizeof host) != 0)
		return 0;
	host[sizeof host - 1] = 0;
	snprintf(name, *nameSize, "%s", account->pw_name);
	snprintf(domain, *domainSize, "%s", host);
	*nameSize = (int)strlen(name);
	*domainSize = (int)strlen(domain);
	*use = 1;
	return 1;
}
