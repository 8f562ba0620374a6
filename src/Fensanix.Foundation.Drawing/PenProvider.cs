using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Fensanix.Foundation.Drawing
{
    /// <summary>
    /// Provides various pens with different style.
    /// </summary>
    public static class PenProvider
    {
        /// <summary>
        /// Provides two colors gradient pen, pen has round corners.
        /// </summary>
        /// <param name="color1">First color.</param>
        /// <param name="color2">Second color.</param>
        /// <param name="width">Pen width.</param>
        /// <param name="area">Area, to which is gradient applied.</param>
        /// <returns>Pen for drawing.</returns>
        public static Pen GradientPen(Color color1, Color color2, float width, RectangleF area)
        {
            // Same vertical gradient as BrushProvider.GradientBrush: an area under one unit tall
            // gets an end point two units below the top.
            LinearGradientBrush brush =
                new LinearGradientBrush(new PointF(area.Left, area.Top),
                new PointF(area.Left, System.Math.Abs(area.Bottom - area.Top) < 1 ? area.Top + 2 : area.Bottom), color1, color2);

            // Equal factors and positions keep the blend linear, so the midpoint is half color1
            // and half color2.
            float[] factorAxis = { 0.0F, 0.5F, 1.0F };
            float[] positionAxis = { 0.0F, 0.5F, 1.0F };

            Blend blend = new Blend();

            blend.Factors = factorAxis;
            blend.Positions = positionAxis;

            brush.Blend = blend;

            // The pen is created with the brush; callers should dispose the returned pen.
            Pen pen = new Pen(brush, width);
            pen.LineJoin = LineJoin.Round;
            // Inset alignment keeps the stroke inside the outline, so a wide pen does not spill
            // past the drawn area.
            pen.Alignment = PenAlignment.Inset;

            return pen;
        }
    }
}
