using System.Drawing;
using System.Drawing.Drawing2D;

namespace Fensanix.Foundation.Drawing
{
    /// <summary>
    /// Provides various brushes with different style.
    /// </summary>
    public static class BrushProvider
    {
        /// <summary>
        /// Provides two colors gradient brush.
        /// </summary>
        /// <param name="color1">First color.</param>
        /// <param name="color2">Second color.</param>
        /// <param name="area">Area, to which is gradient applied.</param>
        /// <returns>Brush for drawing.</returns>
        public static Brush GradientBrush(Color color1, Color color2, RectangleF area)
        {
            // Vertical gradient from top to bottom. When the area is under one unit tall, the end
            // point is pushed two units below the top so start and end never coincide.
            LinearGradientBrush brush =
                new LinearGradientBrush(new PointF(area.Left, area.Top),
                new PointF(area.Left, System.Math.Abs(area.Bottom - area.Top) < 1 ? area.Top + 2 : area.Bottom), color1, color2);

            // Factors equal to positions give a linear blend: halfway down the area the color is
            // 50% of the way from color1 to color2.
            float[] factorAxis = { 0.0F, 0.5F, 1.0F };
            float[] positionAxis = { 0.0F, 0.5F, 1.0F };

            Blend blend = new Blend();

            blend.Factors = factorAxis;
            blend.Positions = positionAxis;

            brush.Blend = blend;

            return brush;
        }
    }
}
