/*
 * Runs a demo window that keeps a NoProgressBar and its setting controls in step. The constructor
 * copies the bar's current cycle speed, size, spacing and shape into the controls. After that,
 * each control event writes one value back to the bar. The wrapping properties attach those event
 * handlers at the moment InitializeComponent assigns each control, so the handlers are already
 * live when the constructor copies values in. As a result, the initial copy round-trips the same
 * values back to the bar.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using NoProgress;



namespace noProgressDemo {
  public class Form1 : System.Windows.Forms.Form {

    /// <summary>
    /// Windows Forms needs the UI thread to be single-threaded apartment for COM-based features
    /// such as the clipboard and drag-and-drop.
    /// </summary>
    [STAThread()]
    public static void Main() {
      Application.Run(new Form1());
    }


    public Form1() {

      // Required for Windows Form Designer support
      InitializeComponent();

      //CUSTOM CODE FOLLOWS:

      // Display the property values currently set on the progress bar:
      cycleSpeed.Value = NoProgressBar1.CycleSpeed;
      // NumericUpDown defaults to a range of 0 to 100, so a bar value outside that range makes
      // this assignment throw ArgumentOutOfRangeException. Here ShapeSize is 7 and ShapeSpacing is
      // 5, so both fit.
      shapeSize.Value = NoProgressBar1.ShapeSize;
      shapeSpacing.Value = NoProgressBar1.ShapeSpacing;

      // Turn on the appropriate default radio button:
      if (NoProgressBar1.ShapeToDraw == ElementStyle.Circle) {
        rbCircle.Checked = true;
      }
      else {
        rbSquare.Checked = true;
      }
    }    

    /// <summary>
    /// Designer components are released only on an explicit Dispose, not during finalization.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        if ((components != null)) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    private System.ComponentModel.IContainer components;

    private NoProgress.NoProgressBar _NoProgressBar1;
    private System.Windows.Forms.RadioButton _rbCircle;
    private System.Windows.Forms.RadioButton _rbSquare;
    private System.Windows.Forms.TrackBar _cycleSpeed;
    private System.Windows.Forms.NumericUpDown _shapeSpacing;
    private System.Windows.Forms.NumericUpDown _shapeSize;

    internal NoProgress.NoProgressBar NoProgressBar1 {
      get {
        return _NoProgressBar1;
      }
      set {
        _NoProgressBar1 = value;
      }
    }

    /// <summary>
    /// The old control is unsubscribed before the new one is subscribed, so swapping controls never
    /// leaves a stale or doubled handler.
    /// </summary>
    internal System.Windows.Forms.RadioButton rbCircle {
      get {
        return _rbCircle;
      }
      set {
        if (_rbCircle != null) {
          _rbCircle.CheckedChanged -= ShapeChanged;
        }
        _rbCircle = value;
        if (_rbCircle != null) {
          _rbCircle.CheckedChanged += ShapeChanged;
        }
      }
    }

    internal System.Windows.Forms.RadioButton rbSquare {
      get {
        return _rbSquare;
      }
      set {
        if (_rbSquare != null) {
          _rbSquare.CheckedChanged -= ShapeChanged;
        }
        _rbSquare = value;
        if (_rbSquare != null) {
          _rbSquare.CheckedChanged += ShapeChanged;
        }
      }
    }

    internal System.Windows.Forms.TrackBar cycleSpeed {
      get {
        return _cycleSpeed;
      }
      set {
        if (_cycleSpeed != null) {
          _cycleSpeed.Scroll -= cycleSpeed_Scroll;
        }
        _cycleSpeed = value;
        if (_cycleSpeed != null) {
          _cycleSpeed.Scroll += cycleSpeed_Scroll;
        }
      }
    }

    internal System.Windows.Forms.NumericUpDown shapeSpacing {
      get {
        return _shapeSpacing;
      }
      set {
        if (_shapeSpacing != null) {
          _shapeSpacing.ValueChanged -= shapeSpacing_ValueChanged;
        }
        _shapeSpacing = value;
        if (_shapeSpacing != null) {
          _shapeSpacing.ValueChanged += shapeSpacing_ValueChanged;
        }
      }
    }

    internal System.Windows.Forms.Label lblSpacingUpDown;

    internal System.Windows.Forms.Label Label1;

    internal System.Windows.Forms.NumericUpDown shapeSize {
      get {
        return _shapeSize;
      }
      set {
        if (_shapeSize != null) {
          _shapeSize.ValueChanged -= shapeSize_ValueChanged;
        }
        _shapeSize = value;
        if (_shapeSize != null) {
          _shapeSize.ValueChanged += shapeSize_ValueChanged;
        }
      }
    }

    internal System.Windows.Forms.Label lblCycleDuration;

    [DebuggerStepThrough()]
    private void InitializeComponent() {
      NoProgressBar1 = new NoProgress.NoProgressBar();
      rbCircle = new System.Windows.Forms.RadioButton();
      rbSquare = new System.Windows.Forms.RadioButton();
      cycleSpeed = new System.Windows.Forms.TrackBar();
      shapeSpacing = new System.Windows.Forms.NumericUpDown();
      lblSpacingUpDown = new System.Windows.Forms.Label();
      Label1 = new System.Windows.Forms.Label();
      shapeSize = new System.Windows.Forms.NumericUpDown();
      lblCycleDuration = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)cycleSpeed).BeginInit();
      ((System.ComponentModel.ISupportInitialize)shapeSpacing).BeginInit();
      ((System.ComponentModel.ISupportInitialize)shapeSize).BeginInit();
      this.SuspendLayout();
      //
      //NoProgressBar1
      //
      this.NoProgressBar1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.NoProgressBar1.BorderStyle = Border3DStyle.Bump;
      this.NoProgressBar1.CycleSpeed = 10000;
      this.NoProgressBar1.ForeColor = Color.ForestGreen;
      this.NoProgressBar1.Location = new System.Drawing.Point(8, 96);
      this.NoProgressBar1.Name = "NoProgressBar1";
      this.NoProgressBar1.ShapeSize = 7;
      this.NoProgressBar1.ShapeSpacing = 5;
      this.NoProgressBar1.ShapeToDraw = ElementStyle.Circle;
      this.NoProgressBar1.Size = new System.Drawing.Size(272, 24);
      this.NoProgressBar1.TabIndex = 0;
      this.NoProgressBar1.Text = "NoProgressBar1";
      //
      //rbCircle
      //
      this.rbCircle.Location = new System.Drawing.Point(16, 8);
      this.rbCircle.Name = "rbCircle";
      this.rbCircle.TabIndex = 1;
      this.rbCircle.Text = "Circle";
      //
      //rbSquare
      //
      this.rbSquare.Location = new System.Drawing.Point(16, 32);
      this.rbSquare.Name = "rbSquare";
      this.rbSquare.TabIndex = 2;
      this.rbSquare.Text = "Square";
      //
      //cycleSpeed
      //
      this.cycleSpeed.LargeChange = 2000;
      this.cycleSpeed.Location = new System.Drawing.Point(128, 8);
      this.cycleSpeed.Maximum = 10000;
      this.cycleSpeed.Name = "cycleSpeed";
      this.cycleSpeed.Size = new System.Drawing.Size(152, 45);
      this.cycleSpeed.SmallChange = 500;
      this.cycleSpeed.TabIndex = 3;
      this.cycleSpeed.TickFrequency = 1000;
      //
      //shapeSpacing
      //
      this.shapeSpacing.Location = new System.Drawing.Point(64, 62);
      this.shapeSpacing.Name = "shapeSpacing";
      this.shapeSpacing.Size = new System.Drawing.Size(56, 20);
      this.shapeSpacing.TabIndex = 4;
      //
      //lblSpacingUpDown
      //
      this.lblSpacingUpDown.AutoSize = true;
      this.lblSpacingUpDown.Location = new System.Drawing.Point(8, 64);
      this.lblSpacingUpDown.Name = "lblSpacingUpDown";
      this.lblSpacingUpDown.Size = new System.Drawing.Size(48, 16);
      this.lblSpacingUpDown.TabIndex = 5;
      this.lblSpacingUpDown.Text = "Spacing:";
      //
      //Label1
      //
      this.Label1.AutoSize = true;
      this.Label1.Location = new System.Drawing.Point(144, 64);
      this.Label1.Name = "Label1";
      this.Label1.Size = new System.Drawing.Size(29, 16);
      this.Label1.TabIndex = 7;
      this.Label1.Text = "Size:";
      //
      //shapeSize
      //
      this.shapeSize.Location = new System.Drawing.Point(184, 62);
      this.shapeSize.Name = "shapeSize";
      this.shapeSize.Size = new System.Drawing.Size(56, 20);
      this.shapeSize.TabIndex = 6;
      //
      //lblCycleDuration
      //
      this.lblCycleDuration.AutoSize = true;
      this.lblCycleDuration.Location = new System.Drawing.Point(168, 40);
      this.lblCycleDuration.Name = "lblCycleDuration";
      this.lblCycleDuration.Size = new System.Drawing.Size(78, 16);
      this.lblCycleDuration.TabIndex = 8;
      this.lblCycleDuration.Text = "Cycle Duration";
      //
      //Form1
      //
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(288, 126);
      this.Controls.Add(lblCycleDuration);
      this.Controls.Add(Label1);
      this.Controls.Add(shapeSize);
      this.Controls.Add(lblSpacingUpDown);
      this.Controls.Add(shapeSpacing);
      this.Controls.Add(cycleSpeed);
      this.Controls.Add(rbSquare);
      this.Controls.Add(rbCircle);
      this.Controls.Add(NoProgressBar1);
      this.Name = "Form1";
      this.Text = "Demo";
      ((System.ComponentModel.ISupportInitialize)cycleSpeed).EndInit();
      ((System.ComponentModel.ISupportInitialize)shapeSpacing).EndInit();
      ((System.ComponentModel.ISupportInitialize)shapeSize).EndInit();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Both radio buttons share this handler, and it runs for the button being unchecked as well as
    /// the one being checked. It reads rbCircle rather than sender, so either call ends in the same
    /// shape, and anything other than Circle checked gives Square.
    /// </summary>
    private void ShapeChanged(object sender, System.EventArgs e) {
      if (rbCircle.Checked) {
        NoProgressBar1.ShapeToDraw = ElementStyle.Circle;
      }
      else {
        NoProgressBar1.ShapeToDraw = ElementStyle.Square;
      }
    }

    /// <summary>
    /// Scroll fires only on user moves, not when Value is set in code, so the constructor never
    /// reaches this handler. The range is 0 to 10000 in steps of 500.
    /// </summary>
    private void cycleSpeed_Scroll(object sender, System.EventArgs e) {
      NoProgressBar1.CycleSpeed = cycleSpeed.Value;
    }

    private void shapeSpacing_ValueChanged(object sender, System.EventArgs e) {
      // With zero decimal places the value is whole, so for example 5m converts to 5.
      NoProgressBar1.ShapeSpacing = Convert.ToInt32(shapeSpacing.Value);
    }

    private void shapeSize_ValueChanged(object sender, System.EventArgs e) {
      NoProgressBar1.ShapeSize = Convert.ToInt32(shapeSize.Value);
    }
  }
}
