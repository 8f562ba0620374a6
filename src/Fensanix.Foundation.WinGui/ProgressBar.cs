using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Fensanix.Foundation.WinGui
{
	/// <summary>
	/// Lightweight marquee progress indicator.
	/// </summary>
	/// <remarks>
	/// The animation timer only runs while the control is in marquee mode, visible, enabled
	/// and has a handle. The marquee animation moves a fixed-width block (1/3 of the width)
	/// from left to right and back. The block color is taken from <see cref="Control.ForeColor"/>;
	/// the track color comes from <see cref="Control.BackColor"/>.
	/// </remarks>
	public class ProgressBar : Control
	{
		private const int MARQUEE_BLOCK_FRACTION = 3;
		private const int TIMER_INTERVAL_MS = 30;
		private const int STEP_PIXELS = 6;

		private readonly Timer m_timer;
		private int m_blockPosition;
		private bool m_movingRight = true;
		private bool m_marquee = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="ProgressBar"/> class.
		/// </summary>
		public ProgressBar()
		{
			// UserPaint with AllPaintingInWmPaint skips the separate background erase, since
			// OnPaint fills the whole track itself. Double buffering keeps the repaint every 30 ms
			// from flickering. ResizeRedraw is needed because the block width follows Width.
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			BackColor = SystemColors.ControlLight;
			ForeColor = ColorTranslator.FromHtml("#0AA85F");
			Size = new Size(100, 23);

			m_timer = new Timer();
			m_timer.Interval = TIMER_INTERVAL_MS;
			m_timer.Tick += Timer_Tick;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the control is animated in marquee mode.
		/// </summary>
		[Category("Behavior"), DefaultValue(true)]
		public bool Marquee
		{
			get { return m_marquee; }
			set
			{
				m_marquee = value;
				UpdateTimerState();
				Invalidate();
			}
		}

		#region Timer management

		/// <inheritdoc />
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			UpdateTimerState();
		}

		/// <inheritdoc />
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			UpdateTimerState();
		}

		/// <inheritdoc />
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			UpdateTimerState();
		}

		/// <summary>
		/// Starts or stops the animation timer depending on the current control state.
		/// </summary>
		private void UpdateTimerState()
		{
			// Called on every state change that affects it, so a hidden, disabled or handle-less
			// bar never invalidates itself from the timer.
			m_timer.Enabled = m_marquee && Visible && Enabled && IsHandleCreated;
		}

		#endregion

		#region Animation

		/// <summary>
		/// Animates the marquee block.
		/// </summary>
		private void Timer_Tick(object sender, EventArgs e)
		{
			int blockWidth = GetBlockWidth();
			// With Width 100 the block is 33 pixels and maxPosition is 67. Steps of 6 reach 66,
			// then 72 is clamped to 67 and the direction flips. That is about 12 ticks, or 360 ms,
			// per sweep.
			int maxPosition = Math.Max(0, Width - blockWidth);

			if (m_movingRight)
			{
				m_blockPosition += STEP_PIXELS;
				if (m_blockPosition >= maxPosition)
				{
					m_blockPosition = maxPosition;
					m_movingRight = false;
				}
			}
			else
			{
				m_blockPosition -= STEP_PIXELS;
				if (m_blockPosition <= 0)
				{
					m_blockPosition = 0;
					m_movingRight = true;
				}
			}

			Invalidate();
		}

		/// <summary>
		/// Gets the width of the sweeping block, at least one pixel wide.
		/// </summary>
		private int GetBlockWidth()
		{
			// Integer division gives 0 below a width of 3, hence the minimum of 1.
			return Math.Max(1, Width / MARQUEE_BLOCK_FRACTION);
		}

		#endregion

		#region Rendering

		/// <inheritdoc />
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			using (SolidBrush trackBrush = new SolidBrush(BackColor))
			{
				g.FillRectangle(trackBrush, ClientRectangle);
			}

			// m_blockPosition is kept while marquee is off, so the sweep resumes where it stopped.
			if (m_marquee)
			{
				Rectangle block = new Rectangle(m_blockPosition, 0, GetBlockWidth(), Height);
				using (SolidBrush blockBrush = new SolidBrush(ForeColor))
				{
					g.FillRectangle(blockBrush, block);
				}
			}
		}

		#endregion

		#region Disposal

		/// <inheritdoc />
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Detaches the handler so the timer no longer references this control.
				m_timer.Tick -= Timer_Tick;
				m_timer.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion
	}
}
