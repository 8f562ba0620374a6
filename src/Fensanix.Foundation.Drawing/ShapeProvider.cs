/*
 * Builds GraphicsPath outlines fitted inside a given frame rectangle: plain and rounded
 * rectangles, a diamond, a slanted four-sided shape, a centered circle, a display-like outline and
 * an open triangle marker. Each method creates a new path from the frame's edges and returns it,
 * so the caller is responsible for disposing it. The two percentage offsets in Defaults are
 * applied to the frame width with integer division.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Fensanix.Foundation.Drawing
{
    /// <summary>
    /// Provides basic compositive shapes - rectangle, ellipse, display.
    /// </summary>
    public static class ShapeProvider
    {             
        public static GraphicsPath Rectangle(Rectangle frame)
        {
            GraphicsPath path = new GraphicsPath();

            path.AddRectangle(frame);

            return path;
        }

        public static GraphicsPath RoundedRect(Rectangle frame, int radius)
        {
            // The limit passed is half the smaller side plus one. For a 40x30 frame that is 30/2+1
            // = 16, so the corner arcs cannot grow past the frame's shorter side.
            Validate.IsLesser(radius, "radius", System.Math.Min(frame.Width, frame.Height) / 2 + 1);

            GraphicsPath path = new GraphicsPath();
            // The checked context makes an overflowing doubled radius throw OverflowException
            // instead of wrapping to a negative size.
            int width = checked(radius * 2);
            Rectangle circle = new Rectangle(frame.Left, frame.Top, width, width);

            // The arcs run clockwise from the top-left corner (180 to 270 degrees), then
            // top-right, bottom-right and bottom-left. GraphicsPath joins consecutive arcs with
            // straight lines, so the straight edges need no AddLine calls.
            path.AddArc(circle, 180, 90);

            circle.X = frame.Right - width;
            path.AddArc(circle, 270, 90);

            circle.Y = frame.Bottom - width;
            path.AddArc(circle, 0, 90);

            circle.X = frame.Left;
            path.AddArc(circle, 90, 90);

            path.CloseFigure();

            return path;
        }

        public static GraphicsPath Diamond(Rectangle frame)
        {
            GraphicsPath path = new GraphicsPath();
            int xHalf = frame.Width / 2;
            int yHalf = frame.Height / 2;

            // Three edges are added, from top-middle to left-middle to bottom-middle to
            // right-middle, and CloseFigure adds the fourth edge back to the top. Odd sizes round
            // the midpoint down; for example, width 11 gives xHalf 5.
            path.AddLine(frame.Left + xHalf , frame.Top, frame.Left, frame.Top + yHalf);
            path.AddLine(frame.Left, frame.Top + yHalf, frame.Left + xHalf, frame.Bottom);
            path.AddLine(frame.Left + xHalf, frame.Bottom, frame.Right, frame.Top + yHalf);

            path.CloseFigure();

            return path;
        }

        private static class Defaults
        {
            public const int TRAPEZIUM_OFFSET_PERCENT = 20;
            public const int DISPLAY_OFFSET_PERCENT = 15;
        }

        public static GraphicsPath Trapezium(Rectangle frame)
        {
            // For width 200 the offset is 40: the top edge starts 40 in from the left and the
            // bottom edge ends 40 in from the right.
            int widthOffset = (frame.Width * Defaults.TRAPEZIUM_OFFSET_PERCENT) / 100;

            GraphicsPath path = new GraphicsPath();

            path.AddLine(frame.Left + widthOffset, frame.Top, frame.Right, frame.Top);
            path.AddLine(frame.Right, frame.Top, frame.Right - widthOffset, frame.Bottom);
            path.AddLine(frame.Right - widthOffset, frame.Bottom, frame.Left, frame.Bottom);

            path.CloseFigure();

            return path;
        }

        public static GraphicsPath Circle(Rectangle frame)
        {
            // The smaller side sets the radius so the circle fits and stays centered. For a 100x60
            // frame the radius is 30, and a 60x60 ellipse is placed at Left+20, Top+0.
            int radius = System.Math.Min(frame.Width, frame.Height) / 2;
            GraphicsPath path = new GraphicsPath();

            path.AddEllipse(frame.Left + frame.Width / 2 - radius, frame.Top + frame.Height / 2 - radius, radius * 2, radius * 2);

            return path;
        }

        public static GraphicsPath Display(Rectangle frame)
        {
            // The left side is two straight lines that meet at the vertical middle. The right side
            // is a curve through three points with tension 1.0 that reaches the frame's right edge
            // at mid-height.
            int widthOffset = (frame.Width * Defaults.DISPLAY_OFFSET_PERCENT) / 100;

            GraphicsPath path = new GraphicsPath();

            path.AddLine(frame.Left, frame.Top + frame.Height / 2, frame.Left + widthOffset, frame.Top);
            path.AddLine(frame.Left + widthOffset, frame.Top, frame.Right - widthOffset, frame.Top);
            path.AddCurve(new Point[]
                          {
                            new Point(frame.Right - widthOffset, frame.Top),
                            new Point(frame.Right, frame.Top + frame.Height / 2),
                            new Point(frame.Right - widthOffset, frame.Bottom)
                          }, 1.0f);
            path.AddLine(frame.Right - widthOffset, frame.Bottom, frame.Left + widthOffset, frame.Bottom);
            path.AddLine(frame.Left + widthOffset, frame.Bottom, frame.Left, frame.Top + frame.Height / 2);

            return path;
        }

        public static GraphicsPath Triangle(Rectangle frame, Size size)
        {
            // The requested size is clamped to the frame, so the marker never extends past it.
            int height = frame.Height < size.Height ? frame.Height : size.Height;
            int width = frame.Width < size.Width ? frame.Width : size.Width;

            GraphicsPath path = new GraphicsPath();

            // Halving is done in integers before conversion to float, so odd sizes lose half a
            // pixel; for example, width 9 gives a half-width of 4.
            PointF centralPoint = new PointF(frame.Left + frame.Width / 2, frame.Top + frame.Height / 2);
            PointF top = new PointF(centralPoint.X - width / 2, centralPoint.Y - height / 2);
            PointF leftDown = new PointF(centralPoint.X + width / 2, centralPoint.Y - height / 2);
            PointF down = new PointF(centralPoint.X, centralPoint.Y + height / 2);

            // The points run from upper-left to upper-right to bottom-center as two lines, and
            // since no CloseFigure is called, the top edge is not part of the path.
            path.AddLine(top, leftDown);
            path.AddLine(leftDown, down);

            return path;
        }
    }
}
