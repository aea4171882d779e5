/*
 * Busy window for a scan: an animated NoProgressBar, a message label and a Cancel button, with no
 * control box in the title bar. Clicking Cancel raises CancelButtonPushed with plain EventArgs,
 * and subscribers decide how to stop the work. SetMessageText changes the label, so it must run on
 * the thread that created the form. Callers on another thread need Control.Invoke to reach it. On
 * Load the UI thread is named "Main Thread" if it has no name, so the Debug output here and in the
 * relay handlers can tell the threads apart.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Runtime.CompilerServices;
using NoProgress;

namespace BackgroundProcess
{
    public class ActivityIndicator : Form
    {
        public delegate void CancelButtonPushedEventHandler(object sender, EventArgs e);
        
        public ActivityIndicator()
        {
            // Load fires only when the form is first shown, so attaching it before
            // InitializeComponent changes nothing about order.
            this.Load += new EventHandler(ActivityIndicator_Load);
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Backing delegate for CancelButtonPushed; cancelBtn_Click raises it only when it is
        /// non-null.
        /// </summary>
        private CancelButtonPushedEventHandler CancelButtonPushedEvent;
        public event CancelButtonPushedEventHandler CancelButtonPushed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                CancelButtonPushedEvent = (CancelButtonPushedEventHandler)Delegate.Combine(CancelButtonPushedEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                CancelButtonPushedEvent = (CancelButtonPushedEventHandler)Delegate.Remove(CancelButtonPushedEvent, value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        private NoProgressBar _NoProgressBar1;

        internal virtual NoProgressBar NoProgressBar1
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._NoProgressBar1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._NoProgressBar1 = value;
            }
        }
        private Label _lblMessage;

        internal virtual Label lblMessage
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._lblMessage;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._lblMessage = value;
            }
        }
        private Button _cancelBtn;

        internal virtual Button cancelBtn
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._cancelBtn;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Every assignment moves the Click handler to the new button, so the designer's
                // assignment in InitializeComponent is what wires it up.
                if (this._cancelBtn != null)
                {
                    this._cancelBtn.Click -= new EventHandler(this.cancelBtn_Click);
                }
                this._cancelBtn = value;
                if (this._cancelBtn != null)
                {
                    this._cancelBtn.Click += new EventHandler(this.cancelBtn_Click);
                }
            }
        }

        /// <summary>
        /// The bar is anchored on all four sides, so it stretches with the form. cancelBtn is also
        /// the form's CancelButton with DialogResult.Cancel. Escape or a click therefore closes a
        /// ShowDialog call with that result, alongside raising CancelButtonPushed.
        /// </summary>
        private void InitializeComponent()
        {
            this.NoProgressBar1 = new NoProgress.NoProgressBar();
            this.lblMessage = new System.Windows.Forms.Label();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.NoProgressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.NoProgressBar1.BorderStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.NoProgressBar1.CycleSpeed = 10000;
            this.NoProgressBar1.ForeColor = System.Drawing.Color.Green;
            this.NoProgressBar1.Location = new System.Drawing.Point(8, 8);
            this.NoProgressBar1.Name = "NoProgressBar1";
            this.NoProgressBar1.ShapeSize = 3;
            this.NoProgressBar1.ShapeSpacing = 7;
            this.NoProgressBar1.ShapeToDraw = NoProgress.ElementStyle.Rectangle;
            this.NoProgressBar1.Size = new System.Drawing.Size(514, 24);
            this.NoProgressBar1.TabIndex = 0;
            this.NoProgressBar1.Text = "npb";
            this.lblMessage.Location = new System.Drawing.Point(8, 40);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(408, 23);
            this.lblMessage.TabIndex = 1;
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(448, 40);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.TabIndex = 2;
            this.cancelBtn.Text = "Cancel";
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(530, 72);
            this.ControlBox = false;
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.NoProgressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ActivityIndicator";
            this.Text = "Scanning File System";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Windows Forms controls may only be touched from their creating thread; calling this from
        /// the scanning thread directly would break that rule.
        /// </summary>
        public void SetMessageText(string message)
        {
            lblMessage.Text = message;
            // Prints the current thread's name, "Main Thread" after Load, to confirm the call
            // arrived on the UI thread.
            System.Diagnostics.Debug.WriteLine(System.Threading.Thread.CurrentThread.Name);
        }

        private void ActivityIndicator_Load(object sender, System.EventArgs e)
        {
            // Names the thread only when it has no name yet, since a name can be set once, so a
            // second Load does not throw.
            if (Thread.CurrentThread.Name == null || string.Compare(Thread.CurrentThread.Name, string.Empty) == 0)
            {
                Thread.CurrentThread.Name = "Main Thread";
            }
        }
        private void cancelBtn_Click(object sender, EventArgs e)
        {
            // With no subscribers, a click only closes the form through its DialogResult and
            // nothing is stopped.
            if (this.CancelButtonPushedEvent != null)
            {
                this.CancelButtonPushedEvent(this, new EventArgs());
            }
        }
    }
}
