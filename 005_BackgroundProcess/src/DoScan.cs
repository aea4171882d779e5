/*
 * Main window and program entry point: a small form with a Start Scan button that also relays
 * scanner events to the UI thread. Assigning myScanner or startScan unhooks the handlers from the
 * old object and hooks them to the new one. The file and error handlers run on the scanning thread
 * and pass their string to myHandler through Control.Invoke. Invoke blocks the scanner until the
 * UI thread has run the handler. CancelButtonPushed interrupts activeThread, and the scanner turns
 * that interrupt into a quiet end of its walk.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BackgroundProcess
{
    public partial class DoScan : Form
    {
        /// <summary>
        /// Takes one string, matching the single-element argument arrays built by the relay
        /// handlers.
        /// </summary>
        private delegate void MessageHandler(string message);
        private FileSystemScan _myScanner;

        FileSystemScan myScanner
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._myScanner;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Detaching from the previous scanner first keeps a replaced scanner from still
                // calling into this form.
                if (this._myScanner != null)
                {
                    this._myScanner.ErrorEncountered -= new FileSystemScan.ErrorEncounteredEventHandler(this.myScanner_ErrorEncountered);
                    this._myScanner.FileFound -= new FileSystemScan.FileFoundEventHandler(this.myScanner_FileFound);
                }
                this._myScanner = value;
                if (this._myScanner != null)
                {
                    this._myScanner.ErrorEncountered += new FileSystemScan.ErrorEncounteredEventHandler(this.myScanner_ErrorEncountered);
                    this._myScanner.FileFound += new FileSystemScan.FileFoundEventHandler(this.myScanner_FileFound);
                }
            }
        }

        private IContainer components;
        /// <summary>
        /// While this is null, scanner events are dropped without any output.
        /// </summary>
        private MessageHandler myHandler;
        private Thread activeThread;

        /// <summary>
        /// Windows Forms requires a single-threaded apartment on the thread that runs the message
        /// loop.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.Run(new DoScan());
        }

        public DoScan()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private Button _startScan;

        internal virtual Button startScan
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._startScan;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (this._startScan != null)
                {
                    this._startScan.Click -= new EventHandler(this.startScan_Click);
                }
                this._startScan = value;
                if (this._startScan != null)
                {
                    this._startScan.Click += new EventHandler(this.startScan_Click);
                }
            }
        }

        private void InitializeComponent()
        {
            this.startScan = new Button();
            base.SuspendLayout();
            this.startScan.Location = new Point(208, 56);
            this.startScan.Name = "startScan";
            this.startScan.TabIndex = 0;
            this.startScan.Text = "Start Scan";
            this.AutoScaleBaseSize = new Size(5, 13);
            base.ClientSize = new Size(292, 86);
            base.Controls.Add(this.startScan);
            base.Name = "DoScan";
            this.Text = "Scan File System";
            base.ResumeLayout(false);
        }

        private void startScan_Click(object sender, EventArgs e)
        {
            ActivityIndicator indicator = new ActivityIndicator();
            indicator.CancelButtonPushed += new ActivityIndicator.CancelButtonPushedEventHandler(this.CancelButtonPushed);
            this.myHandler = new MessageHandler(indicator.SetMessageText);
            this.myScanner = new FileSystemScan();
            this.activeThread = new Thread(new ThreadStart(this.myScanner.StartScan));
            this.activeThread.Start();
            indicator.ShowDialog(this);
        }

        private void CancelButtonPushed(object sender, EventArgs e)
        {
            // Interrupt raises ThreadInterruptedException in that thread only when it is, or next
            // becomes, blocked in a wait, sleep or join.
            this.activeThread.Interrupt();
        }

        private void myScanner_ErrorEncountered(object sender, ErrorEventArgs e)
        {
            if (this.myHandler != null)
            {
                // Invoke runs the delegate on the thread that owns this form and waits for it to
                // finish, keeping the scanner from outrunning the display.
                base.Invoke(this.myHandler, new object[] { e.Message });
                // Prints the scanning thread's name, "Background Thread" when StartScan set it, to
                // show where this handler runs.
                Debug.WriteLine(Thread.CurrentThread.Name);
            }
        }

        private void myScanner_FileFound(object sender, FileFoundEventArgs e)
        {
            if (this.myHandler != null)
            {
                base.Invoke(this.myHandler, new object[] { e.File });
                Debug.WriteLine(Thread.CurrentThread.Name);
            }
        }



    }
}
