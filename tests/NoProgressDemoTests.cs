/*
 * Opens the demo form in the test process and checks three things: its controls start at the bar's
 * settings, each control changes the bar, and the bar paints moving shapes. Open shows the form
 * and handles pending window messages once before a test reads it. Frame captures the bar's
 * current look as a bitmap. CountColor and Same compare such captures pixel by pixel.
 */
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NoProgress;
using noProgressDemo;
using Xunit;

public class NoProgressDemoTests
{
	static Form1 Open()
	{
		var form = new Form1();
		form.Show();
		Application.DoEvents();
		return form;
	}

	static Bitmap Frame(NoProgressBar bar)
	{
		var bitmap = new Bitmap(bar.Width, bar.Height);
		bar.DrawToBitmap(bitmap, new Rectangle(0, 0, bar.Width, bar.Height));
		return bitmap;
	}

	static int CountColor(Bitmap bitmap, Color color)
	{
		int n = 0;
		for (int x = 0; x < bitmap.Width; x++)
			for (int y = 0; y < bitmap.Height; y++)
				if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
					n++;
		return n;
	}

	/// <summary>
	/// Reads only a's size, so both bitmaps must be the same size; here both come from the same
	/// bar.
	/// </summary>
	static bool Same(Bitmap a, Bitmap b)
	{
		for (int x = 0; x < a.Width; x++)
			for (int y = 0; y < a.Height; y++)
				if (a.GetPixel(x, y) != b.GetPixel(x, y))
					return false;
		return true;
	}

	[Fact]
	public void WindowShowsTheBarsValues()
	{
		using (Form1 form = Open())
		{
			Assert.Equal(10000, form.cycleSpeed.Value);
			Assert.Equal(7m, form.shapeSize.Value);
			Assert.Equal(5m, form.shapeSpacing.Value);
			Assert.True(form.rbCircle.Checked);
			Assert.False(form.rbSquare.Checked);
		}
	}

	[Fact]
	public void EachControlChangesTheBar()
	{
		using (Form1 form = Open())
		{
			form.rbSquare.Checked = true;
			Assert.Equal(ElementStyle.Square, form.NoProgressBar1.ShapeToDraw);
			form.rbCircle.Checked = true;
			Assert.Equal(ElementStyle.Circle, form.NoProgressBar1.ShapeToDraw);

			form.cycleSpeed.Value = 4000;
			// a user's move raises Scroll; setting Value alone does not
			typeof(TrackBar).GetMethod("OnScroll", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(form.cycleSpeed, new object[] { System.EventArgs.Empty });
			Assert.Equal(4000, form.NoProgressBar1.CycleSpeed);

			// Setting a NumericUpDown's Value raises ValueChanged, so unlike the trackbar no event
			// has to be raised by hand.
			form.shapeSpacing.Value = 9;
			Assert.Equal(9, form.NoProgressBar1.ShapeSpacing);
			form.shapeSize.Value = 11;
			Assert.Equal(11, form.NoProgressBar1.ShapeSize);
		}
	}

	[Fact]
	public void BarDrawsMovingShapesInForeColor()
	{
		using (Form1 form = Open())
		{
			NoProgressBar bar = form.NoProgressBar1;
			Bitmap circles = Frame(bar);
			Assert.True(CountColor(circles, bar.ForeColor) > 0);

			form.rbSquare.Checked = true;
			Bitmap squares = Frame(bar);
			// A square fills more of its box than a circle of the same size, so more pixels match
			// the fore color.
			Assert.True(CountColor(squares, bar.ForeColor) > CountColor(circles, bar.ForeColor));

			// After a pause the animation has moved on, so a new capture differs from the one
			// taken before.
			Thread.Sleep(300);
			Assert.False(Same(squares, Frame(bar)));
		}
	}
}
