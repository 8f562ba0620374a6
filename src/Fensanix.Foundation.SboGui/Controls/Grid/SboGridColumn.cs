/*
 * Wraps one SAP grid column, passing width, editability, visibility, justification and id straight
 * to the column object assigned through InternalSboColumnObject. Caption, sortability and sorting
 * go instead through the title object that TitleObject fetches from that column and keeps. The
 * combo box column derives from this class and casts the same column object to reach its own
 * settings.
 */
namespace Fensanix.Foundation.SboGui.Controls.Grid
{
    using System;
    using System.Drawing;
    using SAPbouiCOM;

    /// <summary>
    /// Base column wrapper; InternalSboColumnObject must be set before any property is used.
    /// </summary>
    public class SboGridColumn
    {
        private GridColumn m_column;
        private ColumnTitle m_titleObject;

        public SboGridColumn()
        {
        }

        [CLSCompliant(false)]
        public GridColumn InternalSboColumnObject
        {
            get
            {
                return m_column;
            }
            set
            {
                m_column = value;
            }
        }

        [CLSCompliant(false)]
        public ColumnTitle TitleObject
        {
            get
            {
                if (m_titleObject == null)
                {
                    // The title object is cached on first use; replacing InternalSboColumnObject
                    // afterwards leaves the old title cached.
                    m_titleObject = InternalSboColumnObject.TitleObject;
                }

                return m_titleObject;
            }
        }

        /// <summary>
        /// Title and Sortable both read and write through TitleObject, so they share its cached
        /// title object.
        /// </summary>
        public string Title
        {
            get { return TitleObject.Caption; }
            set { TitleObject.Caption = value; }
        }

        public int Width
        {
            get { return InternalSboColumnObject.Width; }
            set { InternalSboColumnObject.Width = value; }
        }

        public bool Editable
        {
            get { return InternalSboColumnObject.Editable; }
            set { InternalSboColumnObject.Editable = value; }
        }

        /// <summary>
        /// Other properties of the column are left unchanged; only ForeColor is written.
        /// </summary>
        public void SetFontColor(Color color)
        {
            Color sboColor = new Color();
            // Red and blue are swapped and alpha is dropped, so ToArgb yields a BGR integer; e.g.
            // pure red (255,0,0) gives 0x000000FF.
            sboColor = System.Drawing.Color.FromArgb(0, color.B, color.G, color.R);
            InternalSboColumnObject.ForeColor = sboColor.ToArgb();
        }

        public bool Visible
        {
            get { return InternalSboColumnObject.Visible; }
            set { InternalSboColumnObject.Visible = value; }
        }

        public bool RightJustified
        {
            get { return InternalSboColumnObject.RightJustified; }
            set { InternalSboColumnObject.RightJustified = value; }
        }

        public string UniqueID
        {
            get { return InternalSboColumnObject.UniqueID; }
        }

        public bool Sortable
        {
            get { return TitleObject.Sortable; }
            set { TitleObject.Sortable = value; }
        }

        /// <summary>
        /// Sort(true) sorts ascending and Sort(false) descending; Sortable is not checked before
        /// sorting.
        /// </summary>
        public void Sort(bool ascending)
        {
            TitleObject.Sort(ascending ? BoGridSortType.gst_Ascending : BoGridSortType.gst_Descending);
        }
    }
}
