using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Fensanix.Foundation.WinGui
{
	/// <summary>
	/// Round rectangle drawing helper. Corners can be rounded independently, which lets
	/// a control round just some of its corners.
	/// </summary>
	internal static class RoundedRectanglePainter
	{
		/// <summary>
		/// Returns the background color of the first ancestor with an opaque background
		/// color, or <see cref="SystemColors.Control"/> if there is none.
		/// </summary>
		internal static Color ResolveBackgroundColor(Control control)
		{
			// Starts at the parent, not at the control itself. Only fully opaque colours count, so
			// Transparent and partly transparent ancestors are passed over. control must not be
			// null.
			for (Control parent = control.Parent; parent != null; parent = parent.Parent)
			{
				if (parent.BackColor.A == 255)
				{
					return parent.BackColor;
				}
			}

			return SystemColors.Control;
		}

		/// <summary>
		/// Builds a path of the given rectangle with rounded corners.
		/// </summary>
		/// <param name="bounds">Bounds of the rectangle.</param>
		/// <param name="radius">Radius of the rounded corners.</param>
		/// <param name="corners">Corners of the rectangle to round; the non-rounded corners stay sharp.</param>
		internal static GraphicsPath CreatePath(Rectangle bounds, int radius, RoundedCorners corners)
		{
			// The diameter is clamped to the smaller side, e.g. radius 10 in a 30×12 rectangle
			// gives 12. It is then raised to at least 2 so the arc rectangle is never empty, even
			// if that exceeds tiny bounds.
			int diameter = radius * 2;
			if (diameter > bounds.Width)
			{
				diameter = bounds.Width;
			}

			if (diameter > bounds.Height)
			{
				diameter = bounds.Height;
			}

			if (diameter < 2)
			{
				diameter = 2;
			}

			// For an odd diameter the margin rounds down, e.g. 7 gives 3. GraphicsPath bridges the
			// one-pixel gap between a line end and the next arc with a line.
			int straightMargin = diameter / 2;

			bool topLeft = (corners & RoundedCorners.TopLeft) != 0;
			bool topRight = (corners & RoundedCorners.TopRight) != 0;
			bool bottomRight = (corners & RoundedCorners.BottomRight) != 0;
			bool bottomLeft = (corners & RoundedCorners.BottomLeft) != 0;

			GraphicsPath path = new GraphicsPath();

			// top edge
			Point topStart = topLeft ? new Point(bounds.X + straightMargin, bounds.Y) : new Point(bounds.X, bounds.Y);
			Point topEnd = topRight ? new Point(bounds.Right - straightMargin, bounds.Y) : new Point(bounds.Right, bounds.Y);
			// The edges run clockwise from the top left. GDI+ measures angles clockwise from the x
			// axis (top 270, right 0, bottom 90, left 180), so each arc starts where the previous
			// line ends. Reordering the edges breaks the outline.
			path.AddLine(topStart, topEnd);
			if (topRight)
			{
				path.AddArc(bounds.Right - diameter, bounds.Y, diameter, diameter, 270, 90);
			}

			// right edge
			Point rightStart = topRight ? new Point(bounds.Right, bounds.Y + straightMargin) : new Point(bounds.Right, bounds.Y);
			Point rightEnd = bottomRight ? new Point(bounds.Right, bounds.Bottom - straightMargin) : new Point(bounds.Right, bounds.Bottom);
			path.AddLine(rightStart, rightEnd);
			if (bottomRight)
			{
				path.AddArc(bounds.Right - diameter, bounds.Bottom - diameter, diameter, diameter, 0, 90);
			}

			// bottom edge
			Point bottomStart = bottomRight ? new Point(bounds.Right - straightMargin, bounds.Bottom) : new Point(bounds.Right, bounds.Bottom);
			Point bottomEnd = bottomLeft ? new Point(bounds.X + straightMargin, bounds.Bottom) : new Point(bounds.X, bounds.Bottom);
			path.AddLine(bottomStart, bottomEnd);
			if (bottomLeft)
			{
				path.AddArc(bounds.X, bounds.Bottom - diameter, diameter, diameter, 90, 90);
			}

			// left edge
			Point leftStart = bottomLeft ? new Point(bounds.X, bounds.Bottom - straightMargin) : new Point(bounds.X, bounds.Bottom);
			Point leftEnd = topLeft ? new Point(bounds.X, bounds.Y + straightMargin) : new Point(bounds.X, bounds.Y);
			path.AddLine(leftStart, leftEnd);
			if (topLeft)
			{
				path.AddArc(bounds.X, bounds.Y, diameter, diameter, 180, 90);
			}

			// Joins the end of the left edge or the top-left arc back to topStart.
			path.CloseFigure();
			// The caller owns the returned path and must dispose it.
			return path;
		}
	}

	/// <summary>
	/// Individually rounded corners of an area.
	/// </summary>
	[System.Flags]
	public enum RoundedCorners
	{
		/// <summary>
		/// Flags: combine values with |, e.g. TopLeft | TopRight rounds only the top corners.
		/// </summary>
		None = 0x0,
		TopLeft = 0x1,
		TopRight = 0x2,
		BottomRight = 0x4,
		BottomLeft = 0x8,
		All = TopLeft | TopRight | BottomRight | BottomLeft,
		/// <summary>Other names of TopLeft, TopRight, BottomLeft, BottomRight.</summary>
		UpperLeft = TopLeft,
		UpperRight = TopRight,
		LowerLeft = BottomLeft,
		LowerRight = BottomRight
	}
}
