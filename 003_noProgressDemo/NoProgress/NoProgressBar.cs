/*
 * A progress bar for work of unknown length: a row of shapes, ShapeSize across and ShapeSpacing
 * apart, drawn in ForeColor inside a 3-D border and moved across the bar by a timer, one full pass
 * every CycleSpeed milliseconds. The position comes from the clock, so every paint shows where the
 * row stands at that moment; the timer only asks for the repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NoProgress
{
    public enum ElementStyle
    {
        Circle,
        Square,
        Rectangle
    }

    public class NoProgressBar : Control
    {
        private readonly Timer timer = new Timer();
        private int cycleSpeed = 10000;
        private int shapeSize = 7;
        private int shapeSpacing = 5;
        private ElementStyle shapeToDraw = ElementStyle.Circle;
        private Border3DStyle borderStyle = Border3DStyle.Flat;

        public NoProgressBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            timer.Interval = 50;
            timer.Tick += delegate { Invalidate(); };
            timer.Start();
        }

        /// <summary>
        /// Milliseconds for one pass of the row across the bar; 0 or less holds it still.
        /// </summary>
        public int CycleSpeed
        {
            get { return cycleSpeed; }
            set { cycleSpeed = value; Invalidate(); }
        }

        public int ShapeSize
        {
            get { return shapeSize; }
            set { shapeSize = value; Invalidate(); }
        }

        public int ShapeSpacing
        {
            get { return shapeSpacing; }
            set { shapeSpacing = value; Invalidate(); }
        }

        public ElementStyle ShapeToDraw
        {
            get { return shapeToDraw; }
            set { shapeToDraw = value; Invalidate(); }
        }

        public new Border3DStyle BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, borderStyle);
            Rectangle inner = Rectangle.Inflate(ClientRectangle, -2, -2);
            int pitch = Math.Max(1, shapeSize + shapeSpacing);
            if (inner.Width <= 0 || inner.Height <= 0 || shapeSize <= 0)
                return;

            // how far the row has moved in the current pass, as a share of the bar's width
            double share = cycleSpeed > 0 ? (Environment.TickCount & int.MaxValue) % cycleSpeed / (double)cycleSpeed : 0;
            int offset = (int)(share * inner.Width) % pitch;
            int top = inner.Top + (inner.Height - shapeSize) / 2;

            e.Graphics.SetClip(inner);
            using (Brush brush = new SolidBrush(ForeColor))
            {
                for (int x = inner.Left + offset - pitch; x < inner.Right; x += pitch)
                {
                    if (shapeToDraw == ElementStyle.Circle)
                        e.Graphics.FillEllipse(brush, x, top, shapeSize, shapeSize);
                    else if (shapeToDraw == ElementStyle.Square)
                        e.Graphics.FillRectangle(brush, x, top, shapeSize, shapeSize);
                    else
                        e.Graphics.FillRectangle(brush, x, inner.Top, shapeSize, inner.Height);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer.Stop();
                timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
