using System;

namespace Fensanix.Foundation.WinGui
{
    /// <summary>
    /// Event arguments class for events handling row rendering.
    /// </summary>
    public class RowRendererEventArgs : EventArgs
    {
        /// <summary>
        /// May be null; nothing is checked.
        /// </summary>
        private IRowRenderer m_rowRenderer;

        /// <summary>
        /// Initializes the event arguments.
        /// </summary>
        /// <param name="rowRenderer">Row renderer involved in rendering event.</param>
        public RowRendererEventArgs(IRowRenderer rowRenderer)
        {
            m_rowRenderer = rowRenderer;
        }

        /// <summary>
        /// Gets or sets row renderer involved in rendering eavent.
        /// </summary>
        public IRowRenderer RowRenderer
        {
            // A handler can replace the renderer. The raiser sees the replacement only by reading
            // RowRenderer after raising the event.
            set
            {
                m_rowRenderer = value;
            }

            get
            {
                return m_rowRenderer;
            }
        }
    }
}
