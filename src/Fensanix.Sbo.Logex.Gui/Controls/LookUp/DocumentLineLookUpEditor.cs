/*
 * Configures the shared lookup editor to pick one document line rather than a whole document.
 * DocEntry is the key, DocNum the description and LineNum the line column. Because IsForLineLookup
 * is set, the base class shows the value as DocNum(DocEntry-LineNum) and repeats the lookup on
 * leave while no line number is held. SetWhereClause builds an AND-joined filter from line status,
 * business partner and item.
 */
using System;
using System.Text;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.SqlClient;
using System.Globalization;

namespace Fensanix.Sbo.Logex.Gui.Controls.LookUp
{
    /// <summary>
    /// LookupEditor for the standard SAP document lines
    /// </summary>
    public partial class DocumentLineLookUpEditor : BaseLookUpEditor
    {
        /// <summary>
        /// Constructor for a document line lookup edit control
        /// </summary>
        public DocumentLineLookUpEditor()
        {
            InitializeComponent();
            // This switches BuildText and the base leave check to line mode. For example,
            // Description 1001, Key 15 and LineNum 2 display as 1001(15-2).
            IsForLineLookup = true;
            ObjType = ((int)SboObjectType.SalesOrder).ToString();
            this.m_descriptionColumnName = "DocNum";
            this.m_keyColumnName = "DocEntry";
            this.m_lineNumColumnName = "LineNum";

            SearchColumnDefinitions = new Collection<ColumnDefinition>();
            SearchColumnDefinitions.Add(new ColumnDefinition("DocEntry", typeof(int)));
            SearchColumnDefinitions.Add(new ColumnDefinition("DocNum", typeof(int)));
            SearchColumnDefinitions.Add(new ColumnDefinition("CardCode", typeof(string)));
            SearchColumnDefinitions.Add(new ColumnDefinition("CardName", typeof(string)));
            SearchColumnDefinitions.Add(new ColumnDefinition("ItemCode", typeof(string)));
            SearchColumnDefinitions.Add(new ColumnDefinition("Dscription", typeof(string)));            
        }

        /// <summary>
        /// DocNum and DocEntry parse Description and Key, returning -1 when the text is null, empty
        /// or not an integer. Setting DocEntry writes Key and so shows the arrow.
        /// </summary>
        public int DocNum { get { int num = -1; if (int.TryParse(Description, out num)) { return num; } return -1; } set { Description = value.ToString(); } }

        public int DocEntry { get { int num = -1; if (int.TryParse(Key, out num)) { return num; } return -1; } set { Key = value.ToString(); } }        

        public bool? OnlyOpenDocumentLines { get; set; }

        /// <summary>
        /// Unlike the business partner editor, CardCode and ItemCode here only filter the search
        /// and never touch Key.
        /// </summary>
        public string CardCode { get; set; }

        public string ItemCode { get; set; }

        protected override void SetWhereClause()
        {
            m_whereClause = "";
            string where = "";
            StringBuilder bldr = new StringBuilder();
            if (OnlyOpenDocumentLines != null)
            {
                bldr.Append(where);
                bldr.Append(SqlCommandHelper.EscapeColumnName("LineStatus"));
                bldr.Append(" = ");
                // True filters on open lines (O), false on closed lines (C), and null adds no
                // status term.
                bldr.Append(SqlCommandHelper.FormatAndEscapeColumnValue(OnlyOpenDocumentLines.Value ? "O" : "C", CultureInfo.InvariantCulture));
                where = " AND ";
            }
            if (!String.IsNullOrEmpty(CardCode))
            {
                bldr.Append(where);
                bldr.Append(SqlCommandHelper.EscapeColumnName("CardCode"));
                bldr.Append(" = ");
                bldr.Append(SqlCommandHelper.FormatAndEscapeColumnValue(CardCode, CultureInfo.InvariantCulture));
                where = " AND ";
            }
            if (!String.IsNullOrEmpty(ItemCode))
            {
                bldr.Append(where);
                bldr.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
                bldr.Append(" = ");
                bldr.Append(SqlCommandHelper.FormatAndEscapeColumnValue(ItemCode, CultureInfo.InvariantCulture));
                where = " AND ";
            }
            // OnlyOpenDocumentLines true plus an ItemCode give LineStatus = O AND ItemCode =
            // value, while empty codes are skipped. The unwrapped AND terms are put in parentheses
            // by the base class only when ExtendedWhereClause is added.
            m_whereClause = bldr.ToString();
        }
    }
}
