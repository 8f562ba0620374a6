/*
 * Draws a horizontal bar gauge for a weighing value. It shows a framed bar, a green band for each
 * target's tolerance range, a fill from the left up to the current position, and tick marks with a
 * label for each target. The fill color comes from the target whose set point is nearest the
 * position: yellow below its lower tolerance, red above its upper tolerance, green in between, and
 * white when there are no targets. All values are mapped linearly from the BarMin to BarMax range
 * onto the bar's inner width. Each property setter invalidates the control so that the next paint
 * shows the change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Fensanix.Foundation.WinGui
{
    #region [structure WeighingTarget]
    /// <summary>
    /// One target: tolerance bounds and a set point in the same units as BarMin, BarMax and BarPos,
    /// plus the text drawn above the set point.
    /// </summary>
    [Serializable]
    public struct WeighingTarget
    {
        public WeighingTarget(double lowerTolerance, double setPoint, string setPointLabel, double upperTolerance) : this()
        {
            this.LowerTolerance = lowerTolerance;
            this.SetPoint = setPoint;
            this.SetPointLabel = setPointLabel;
            this.UpperTolerance = upperTolerance;
        }

        public double LowerTolerance { get; set; }
        public double SetPoint { get; set; }
        public string SetPointLabel { get; set; }
        public double UpperTolerance { get; set; }
    }
    #endregion

    public class WeighingScaleBarGraph : UserControl
    {
        #region [field declarations]

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Starts as an empty size, so the first paint with a non-empty client area computes
        /// m_barRect.
        /// </summary>
        private Size m_lastClientSize;
        private Rectangle m_barRect;
        private double m_barMin;
        private double m_barMax;
        private double m_barPos;
        private List<WeighingTarget> m_barTargets;

        #endregion

        #region [constructors]

        public WeighingScaleBarGraph()
        {
            InitializeComponent();

            // m_barMin stays at 0.0, which matches its DefaultValue attribute.
            m_barMax = 100.0;
            m_barTargets = new List<WeighingTarget>();
        }

        #endregion

        #region [user control properties & methods]

        [DefaultValue(0.0)]
        public double BarMin
        {
            get { return m_barMin; }
            set
            {
                m_barMin = value;
                this.Invalidate();
            }
        }

        [DefaultValue(100.0)]
        public double BarMax
        {
            get { return m_barMax; }
            set
            {
                m_barMax = value;
                this.Invalidate();
            }
        }

        public double BarPos
        {
            get { return m_barPos; }
            set
            {
                m_barPos = value;
                this.Invalidate();
            }
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<WeighingTarget> BarTargets
        {
            // The list is returned by reference. Adding or removing targets through it does not
            // invalidate, so a repaint follows only a set of this property or an explicit
            // Invalidate.
            get { return m_barTargets; }
            set
            {
                // A null assignment becomes an empty list, so painting never sees null.
                if (value != null)
                    m_barTargets = value;
                else
                    m_barTargets = new List<WeighingTarget>();
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (m_lastClientSize != this.ClientSize)
            {
                m_lastClientSize = this.ClientSize;
                // Leaves 10 pixels on each side, 20 on top for the labels and 10 below; an 800 by
                // 100 client gives a rectangle at 10,20 sized 780 by 70.
                m_barRect = new Rectangle(10, 20, m_lastClientSize.Width - 20, m_lastClientSize.Height - 30);
            }

            e.Graphics.DrawRectangle(Pens.Black, m_barRect);

            // find nearest target
            double minDistance = double.MaxValue;
            // Strict less-than keeps the earlier target on a tie. With no targets, minIndex stays
            // 0 and the check further down falls back to white.
            int minIndex = 0;
            for (int i = 0; i < m_barTargets.Count; i++)
            {
                double distance = this.m_barPos - this.m_barTargets[i].SetPoint;
                if (Math.Abs(distance) < Math.Abs(minDistance))
                {
                    minDistance = distance;
                    minIndex = i;
                }
            }

            // These describe the inner area inside the one-pixel frame; the 780 by 70 rectangle
            // gives left 11, top 21, width 778 and height 68.
            int left = m_barRect.Left + 1;
            int top = m_barRect.Top + 1;
            int width = m_barRect.Width - 2;
            int height = m_barRect.Height - 2;

            for (int i = 0; i < this.m_barTargets.Count; i++)
            {
                // Skipped when the range is empty, which avoids dividing by zero.
                if (this.m_barMax != this.m_barMin)
                {
                    // Maps a value to pixels with rounding. With min 0, max 100 and width 778, a
                    // lower tolerance of 45 maps to (int)(350.1 + 0.5) = 350.
                    int tolLeft = (int)(width * (this.m_barTargets[i].LowerTolerance - this.m_barMin) / (this.m_barMax - this.m_barMin) + 0.5);
                    int tolRight = (int)(width * (this.m_barTargets[i].UpperTolerance - this.m_barMin) / (this.m_barMax - this.m_barMin) + 0.5);
                    e.Graphics.FillRectangle(
                        Brushes.LightGreen,
                        left + tolLeft,
                        top,
                        tolRight - tolLeft + 1,
                        height + 1);
                }
            }

            // set color by target tolerance
            Brush brush = Brushes.White;
            if (minIndex < m_barTargets.Count)
            {
                if (this.m_barPos < this.m_barTargets[minIndex].LowerTolerance)
                {
                    brush = Brushes.Yellow;
                }
                else if (this.m_barPos > this.m_barTargets[minIndex].UpperTolerance)
                {
                    brush = Brushes.Red;
                }
                else
                {
                    brush = Brushes.Green;
                }
            }

            // Clamped to the range -1 to width, so the fill width pos + 1 runs from 0 to width +
            // 1. On the 778-pixel bar, BarPos 50 gives pos 389 and a 390-pixel fill.
            int pos = Math.Max(-1, Math.Min((int)(width * (this.m_barPos - this.m_barMin) / (this.m_barMax - this.m_barMin) + 0.5), width));
            e.Graphics.FillRectangle(
                brush,
                left,
                top,
                pos + 1,
                height + 1);

            // draw target labels, bounds and setpoints
            for (int i = 0; i < this.m_barTargets.Count; i++)
            {
                if (this.m_barMax != this.m_barMin)
                {
                    int tolLeft = (int)(width * (this.m_barTargets[i].LowerTolerance - this.m_barMin) / (this.m_barMax - this.m_barMin) + 0.5);
                    int setpoint = (int)(width * (this.m_barTargets[i].SetPoint - this.m_barMin) / (this.m_barMax - this.m_barMin) + 0.5);
                    int tolRight = (int)(width * (this.m_barTargets[i].UpperTolerance - this.m_barMin) / (this.m_barMax - this.m_barMin) + 0.5);

                    // Labels are centered horizontally on the set point and top-aligned at y 0,
                    // inside the 20-pixel top margin.
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Near;
                    e.Graphics.DrawString(
                        this.m_barTargets[i].SetPointLabel,
                        this.Font,
                        Brushes.Black,
                        left + setpoint,
                        0,
                        sf);

                    // lower tol
                    e.Graphics.DrawLine(
                        Pens.Black,
                        left + tolLeft,
                        top - 5,
                        left + tolLeft,
                        top + 3);
                    // Each tolerance mark is two short ticks that reach 5 pixels outside the frame
                    // and 3 pixels into the bar, leaving the bar's middle clear.
                    e.Graphics.DrawLine(
                        Pens.Black,
                        left + tolLeft,
                        top + height - 3,
                        left + tolLeft,
                        top + height + 5);

                    // set point
                    e.Graphics.DrawLine(
                        Pens.Black,
                        left + setpoint,
                        top - 7,
                        left + setpoint,
                        top + height / 3);
                    // The set point line leaves a gap over the middle third of the bar. With
                    // height 68, the segments run from top-7 to top+22 and from top+45 to
                    // top+height+7.
                    e.Graphics.DrawLine(
                        Pens.Black,
                        left + setpoint,
                        top + height * 2 / 3,
                        left + setpoint,
                        top + height + 7);

                    // upper tol
                    e.Graphics.DrawLine(
                        Pens.Black,
                        left + tolRight,
                        top - 5,
                        left + tolRight,
                        top + 3);
                    e.Graphics.DrawLine(
                        Pens.Black,
                        left + tolRight,
                        top + height - 3,
                        left + tolRight,
                        top + height + 5);
                }
            }
        }
        #endregion

        #region [component designer generated code]
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on a call from Dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer defaults: double buffering on, no automatic scaling, and an initial size of 800
        /// by 100, the client size used in the examples above.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.DoubleBuffered = true;
            this.Name = "WeighingScaleBarGraph";
            this.Size = new System.Drawing.Size(800, 100);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
