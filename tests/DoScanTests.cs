using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BackgroundProcess;
using Xunit;

/// <summary>
/// Runs DoScan in a working folder that holds the `C:\` stand-in for drive C, clicks Start Scan on
/// its UI thread and records every text the indicator's label shows.
/// </summary>
public class DoScanTests : IDisposable
{
	readonly string work = Path.Combine(Path.GetTempPath(), "doscan-" + Guid.NewGuid().ToString("N"));
	readonly string drive;
	readonly string oldDirectory = Environment.CurrentDirectory;
	readonly List<string> shown = new List<string>();
	readonly List<Exception> escaped = new List<Exception>();
	DoScan form;
	ActivityIndicator indicator;
	Thread ui;

	public DoScanTests()
	{
		drive = Path.Combine(work, "C:\\");
		Directory.CreateDirectory(work);
		Environment.CurrentDirectory = work;
	}

	public void Dispose()
	{
		if (form != null)
			form.BeginInvoke((MethodInvoker)delegate
			{
				indicator?.Close();
				Application.ExitThread();
			});
		ui?.Join(2000);
		Environment.CurrentDirectory = oldDirectory;
		Process.Start("rm", "-rf " + work).WaitForExit();
	}

	Thread ScanThread => (Thread)typeof(DoScan).GetField("activeThread", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

	/// <summary>Starts the program's window and clicks Start Scan; onText runs on the UI thread for each label text.</summary>
	void StartScan(Action<string> onText = null)
	{
		var opened = new ManualResetEvent(false);
		ui = new Thread(() =>
		{
			Application.ThreadException += (s, e) => escaped.Add(e.Exception);
			form = new DoScan();
			form.Load += delegate
			{
				form.BeginInvoke((MethodInvoker)delegate
				{
					// runs first in the dialog's loop, before any text the scan sends
					form.BeginInvoke((MethodInvoker)delegate
					{
						indicator = Application.OpenForms.OfType<ActivityIndicator>().Single();
						// Mono may deliver the first text while the dialog opens
						if (indicator.lblMessage.Text != "")
							shown.Add(indicator.lblMessage.Text);
						indicator.lblMessage.TextChanged += delegate
						{
							shown.Add(indicator.lblMessage.Text);
							onText?.Invoke(indicator.lblMessage.Text);
						};
						opened.Set();
					});
					form.startScan.PerformClick();
				});
			};
			Application.Run(form);
		});
		ui.IsBackground = true;
		ui.Start();
		Assert.True(opened.WaitOne(20000));
	}

	void WaitForScanEnd()
	{
		Assert.True(ScanThread.Join(20000));
		form.Invoke((MethodInvoker)delegate { });
	}

	[Fact]
	public void FilesReachTheLabelInScanOrder()
	{
		Directory.CreateDirectory(Path.Combine(drive, "sub"));
		File.WriteAllText(Path.Combine(drive, "a.txt"), "");
		File.WriteAllText(Path.Combine(drive, "sub", "b.txt"), "");
		File.WriteAllText(Path.Combine(drive, "z.txt"), "");
		StartScan();
		WaitForScanEnd();
		Assert.True(indicator.NoProgressBar1.Visible);
		Assert.Equal(3, shown.Count);
		Assert.Equal(new[] { "a.txt", "z.txt" }, shown.Take(2).Select(Path.GetFileName).OrderBy(n => n));
		Assert.Equal(Path.Combine("C:\\", "sub", "b.txt"), shown[2]);
		Assert.Empty(escaped);
	}

	[Fact]
	public void UnlistableFolderShowsItsError()
	{
		Directory.CreateDirectory(drive);
		// a name that is not UTF-8 can't be listed under Mono, even by root
		Process.Start("bash", "-c \"mkdir '" + work + "/C:\\'/bad$'\\xff'\"").WaitForExit();
		StartScan();
		WaitForScanEnd();
		Assert.Contains(shown, t => t.StartsWith("Could not find a part of the path") && t.Contains("bad"));
	}

	[Fact]
	public void MissingDriveShowsItsError()
	{
		StartScan();
		WaitForScanEnd();
		Assert.Equal("Could not find a part of the path '" + drive + "'.", shown.Single());
	}

	[Fact]
	public void CancelInterruptsTheScanAndClosesTheIndicator()
	{
		Directory.CreateDirectory(drive);
		for (int i = 0; i < 200; i++)
			File.WriteAllText(Path.Combine(drive, i + ".txt"), "");
		StartScan(text => { if (shown.Count == 1) indicator.BeginInvoke((MethodInvoker)indicator.cancelBtn.PerformClick); });
		WaitForScanEnd();
		Assert.True(shown.Count < 200);
		bool closed = false;
		for (int i = 0; i < 100 && !closed; i++)
			form.Invoke((MethodInvoker)delegate { closed = !indicator.Visible; });
		Assert.True(closed);
		Assert.Empty(escaped);
	}
}
