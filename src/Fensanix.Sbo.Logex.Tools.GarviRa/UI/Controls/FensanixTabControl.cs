using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls
{
    /// <summary>
    /// TabControl extender
    /// </summary>
    internal class FensanixTabControl : TabControl, System.ComponentModel.ISupportInitialize
    {
        #region Constructor

        /// <summary>
        /// Creates an instance of FensanixTabControl.
        /// </summary>
        public FensanixTabControl()
        {
            // This page is drawn as the "+" tab. It has no text and no close button, and EndInit
            // appends it as the last page.
            m_tabAdd = new FensanixTabPage(null, false);
            // The image is owned by this control and disposed in Dispose.
            m_closeButtonImage = Properties.Resources.TabCloseImage;
        }

        #endregion

        #region P/Invokes

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, Int32 msg, IntPtr wp, IntPtr lp);

        #endregion

        #region Fields

        Font m_boldFont;
        Bitmap m_closeButtonImage;
        FensanixTabPage m_tabAdd;

        #endregion

        #region Events

        /// <summary>
        /// TabAdd event.
        /// </summary>
        public event EventHandler OnTabAddClicked;
        /// <summary>
        /// TabClosing event.
        /// </summary>
        public event EventHandler<TabCloseEventArgs> OnTabClosing;
        /// <summary>
        /// TabClosed event.
        /// </summary>
        public event EventHandler<TabCloseEventArgs> OnTabClosed;
        /// <summary>
        /// TabAdding event.
        /// </summary>
        public event EventHandler<TabAddEventArgs> OnTabAdding;
        /// <summary>
        /// TabAdded event.
        /// </summary>
        public event EventHandler<TabAddEventArgs> OnTabAdded;

        #endregion

        #region Methods

        /// <summary>
        /// Adds new tab page to the Tabs.
        /// </summary>
        /// <param name="text">Tab page text.</param>
        /// <param name="hasCloseButton">Has close button.</param>
        public FensanixTabPage AddNewTab(string text, bool hasCloseButton)
        {
            // Adding handlers get a null tab, because the page does not exist yet.
            if (OnTabAdding != null)
                OnTabAdding(this, new TabAddEventArgs(null));

            FensanixTabPage newTabPage = new FensanixTabPage(text, hasCloseButton);
            // Reading Handle creates the native control before the insert if it does not exist
            // yet. The returned value itself is unused.
            IntPtr ptr = base.Handle;

            // Inserting before the last page keeps the "+" tab last. This relies on EndInit having
            // already appended it.
            TabPages.Insert(TabPages.Count - 1, newTabPage);

            // Mono keeps the selected index, not the selected page, when a page is inserted at it,
            // and would go on showing the "+" page: selecting that page where it now stands first
            // lets the next line show the new one.
            SelectedTab = m_tabAdd;
            SelectedTab = newTabPage;

            if (OnTabAdded != null)
                OnTabAdded(this, new TabAddEventArgs(newTabPage));

            return newTabPage;
        }

        #endregion

        #region ISupportInitialize Members

        public void BeginInit()
        { }

        public void EndInit()
        {
            // The bold font used for the selected tab is built here. OnFontChanged keeps it in
            // step afterwards.
            m_boldFont = new Font(Font, FontStyle.Bold);

            // The loop runs backwards so RemoveAt does not shift the indexes still to be visited.
            // Only pages whose text is exactly empty are removed.
            for (int i = TabPages.Count - 1; i >= 0; i--)
            {
                if (TabPages[i].Text == "")
                    TabPages.RemoveAt(i);
            }

            TabPages.Add(m_tabAdd);
        }

        #endregion

        #region Overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_closeButtonImage.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index >= TabPages.Count)
                return;

            // The cast requires every page to be a FensanixTabPage. A plain TabPage would throw
            // here.
            FensanixTabPage tabPage = (FensanixTabPage)TabPages[e.Index];
            Rectangle tabRect = GetTabRect(e.Index);

            // Set up some text properties
            string tabText = (tabPage == m_tabAdd ? "+" : tabPage.Text);
            StringFormat formatter = new StringFormat();
            // The "+" tab is centred and all other tabs are left-aligned.
            formatter.Alignment = (tabPage == m_tabAdd ? StringAlignment.Center : StringAlignment.Near);
            formatter.LineAlignment = StringAlignment.Center;

            // Set up for drawing the text.  Make it bold if the tab is selected
            using (SolidBrush brush = new SolidBrush(tabPage.ForeColor))
            {
                e.Graphics.DrawString(
                    tabText,
                    ((e.State & DrawItemState.Selected) != 0 ? m_boldFont : Font),
                    brush,
                    new Rectangle(tabRect.Left + 2, tabRect.Top, tabRect.Width - 2, tabRect.Height),
                    formatter
                    );
            }
            if (tabPage.HasCloseButton)
            {
                Bitmap buttonImage = m_closeButtonImage;

                // The button sits 2 px from the right edge and is centred vertically, 1 px lower.
                // Example: a tab at X 100, width 120, height 20, with a 16x16 image, gives X 202
                // and Y top + 3. OnMouseClick hit-tests this rectangle, so it is only valid once
                // the tab has been drawn.
                tabPage.CloseButtonRect = new Rectangle(
                    tabRect.X + tabRect.Width - buttonImage.Width - 2,
                    tabRect.Y + 1 + ((tabRect.Height - buttonImage.Height) / 2),
                    buttonImage.Width,
                    buttonImage.Height);

                e.Graphics.DrawImage(
                    buttonImage,
                    tabPage.CloseButtonRect);

            }
            
            base.OnDrawItem(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            // Rebuild the bold font so selected tabs follow the new font.
            m_boldFont = new Font(Font, FontStyle.Bold);
            base.OnFontChanged(e);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // These messages go to the native handle, so they are sent after base creation. They
            // are sent again whenever the handle is recreated.
            SendMessage(this.Handle, 0x1300 + 49, IntPtr.Zero, (IntPtr)(20));
            // The last argument packs 10 into the high word and 24 into the low word: 655360 + 24
            // = 655384.
            SendMessage(this.Handle, 0x1300 + 43, (IntPtr)0, (IntPtr)((10 << 16) | 24));
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // This relies on the clicked tab already being selected, since a tab is selected on
            // mouse down.
            FensanixTabPage tabPage = (FensanixTabPage)SelectedTab;

            // Clicking "+" only raises OnTabAddClicked. Creating a page is left to the handler,
            // for example through AddNewTab.
            if (tabPage == m_tabAdd)
            {
                if (OnTabAddClicked != null)
                    OnTabAddClicked(this, new EventArgs());
            }
            else if (tabPage.HasCloseButton)
            {
                // A click elsewhere on a closable tab only selects it.
                if (tabPage.CloseButtonRect.Contains(e.X, e.Y))
                {
                    CloseTab(tabPage);
                }
            }

            base.OnMouseClick(e);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Closes tab page.
        /// </summary>
        /// <param name="selectedTab">The tab which is to be closed.</param>
        private void CloseTab(FensanixTabPage selectedTab)
        {
            // Closing can be vetoed only when a handler is attached and sets Cancel.
            if (OnTabClosing != null)
            {
                TabCloseEventArgs e = new TabCloseEventArgs(selectedTab);
                OnTabClosing(this, e);

                if (e.Cancel)
                    return;
            }

            // OnTabClosed fires after removal with new arguments, so setting Cancel there has no
            // effect.
            TabPages.Remove(selectedTab);

            if (OnTabClosed != null)
                OnTabClosed(this, new TabCloseEventArgs(selectedTab));
        }

        #endregion

        #region EventArguments

        /// <summary>
        /// Represents the event arguments.
        /// </summary>
        public class TabAddEventArgs : EventArgs
        {
            public TabAddEventArgs(TabPage selectedTab)
            {
                SelectedTab = selectedTab;
            }

            /// <summary>
            /// Gets selected tab.
            /// </summary>
            public TabPage SelectedTab { get; private set; }
        }

        /// <summary>
        /// Represents the event arguments.
        /// </summary>
        public class TabCloseEventArgs : EventArgs
        {
            public TabCloseEventArgs(TabPage selectedTab)
            {
                SelectedTab = selectedTab;
            }

            /// <summary>
            /// Gets or sets the cancelment of TabPage closing.
            /// </summary>
            public bool Cancel { get; set; }

            /// <summary>
            /// Gets selected tab.
            /// </summary>
            public TabPage SelectedTab { get; private set; }
        }

        #endregion
    }
}
