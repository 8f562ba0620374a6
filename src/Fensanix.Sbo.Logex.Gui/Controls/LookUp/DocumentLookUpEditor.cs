/*
 * Configures the shared lookup editor for document headers, keyed by DocEntry with DocNum shown as
 * the description. The search is filtered by document status and business partner. The base class
 * calls SetWhereClause before each lookup and combines its result with ExtendedWhereClause.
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
    /// LookupEditor for the standard SAP document headers
    /// </summary>
    public partial class DocumentLookUpEditor : BaseLookUpEditor
    {
        /// <summary>
        /// Constructor for a document lookup edit control
        /// </summary>
        public DocumentLookUpEditor()
        {
            InitializeComponent();
            // The object type defaults to sales orders. The base ObjType setter clears Key and
            // Description whenever a different type is assigned later.
            ObjType = ((int)SboObjectType.SalesOrder).ToString();
            this.m_descriptionColumnName = "DocNum";
            this.m_keyColumnName = "DocEntry";

            SearchColumnDefinitions = new Collection<ColumnDefinition>();
            SearchColumnDefinitions.Add(new ColumnDefinition("DocEntry", typeof(int)));
            SearchColumnDefinitions.Add(new ColumnDefinition("DocNum", typeof(int)));
            SearchColumnDefinitions.Add(new ColumnDefinition("CardCode", typeof(string)));
            SearchColumnDefinitions.Add(new ColumnDefinition("CardName", typeof(string)));            
        }

        /// <summary>
        /// Both getters parse the base text values and return -1 for null, empty or non-numeric
        /// text. For example, Key 15 gives DocEntry 15 and Key null gives -1.
        /// </summary>
        public int DocNum { get { int num = -1; if (int.TryParse(Description, out num)) { return num; } return -1; } set { Description = value.ToString(); } }

        public int DocEntry { get { int num = -1; if (int.TryParse(Key, out num)) { return num; } return -1; } set { Key = value.ToString(); } }        

        public bool? OnlyOpenDocuments { get; set; }

        /// <summary>
        /// CardCode only filters the search and is not the lookup key.
        /// </summary>
        public string CardCode { get; set; }

        protected override void SetWhereClause()
        {
            m_whereClause = "";
            string where = "";
            StringBuilder bldr = new StringBuilder();
            if (OnlyOpenDocuments != null)
            {
                bldr.Append(where);
                bldr.Append(SqlCommandHelper.EscapeColumnName("DocStatus"));
                bldr.Append(" = ");
                // True keeps open documents (O), false keeps closed ones (C), and null adds no
                // status term.
                bldr.Append(SqlCommandHelper.FormatAndEscapeColumnValue(OnlyOpenDocuments.Value ? "O" : "C", CultureInfo.InvariantCulture));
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
            // OnlyOpenDocuments true with CardCode set gives DocStatus = O AND CardCode = value,
            // escaped by SqlCommandHelper. This assignment also replaces the combined clause from
            // the previous lookup.
            m_whereClause = bldr.ToString();
        }
    }
}
