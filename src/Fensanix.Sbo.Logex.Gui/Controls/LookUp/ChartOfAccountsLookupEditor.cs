/*
 * Restricts the shared lookup editor to general ledger accounts, using the SAPbobsCOM
 * chart-of-accounts object type, AcctCode as the key and AcctName as the description.
 * SetWhereClause turns the nullable Postable and Frozen flags into an AND-joined filter. The base
 * class combines that filter with ExtendedWhereClause before each lookup.
 */
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.SqlClient;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;

namespace Fensanix.Sbo.Logex.Gui.Controls.LookUp
{
    /// <summary>
    /// LookupEditor for the standard SAP Chart of accounts table OACT
    /// </summary>
    public partial class ChartOfAccountsLookupEditor : BaseLookUpEditor
    {
        /// <summary>
        /// Constructor for the OACT lookup edit field
        /// </summary>
        public ChartOfAccountsLookupEditor()
        {
            InitializeComponent();
            ObjType = ((int)SAPbobsCOM.BoObjectTypes.oChartOfAccounts).ToString();
            m_descriptionColumnName = "AcctName";
            m_keyColumnName = "AcctCode";

            SearchColumnDefinitions = new Collection<ColumnDefinition>();
            SearchColumnDefinitions.Add(new ColumnDefinition("AcctCode", typeof(string)));
            SearchColumnDefinitions.Add(new ColumnDefinition("AcctName", typeof(string)));
            // The search screen receives these three columns through SearchColumnDefinitions on
            // every lookup. Segment_0 is searchable, but the text box only shows
            // AcctName(AcctCode).
            SearchColumnDefinitions.Add(new ColumnDefinition("Segment_0", typeof(string)));
        }               

        public bool? Frozen { get; set; }

        public bool? Postable { get; set; }

        /// <summary>
        /// AccountCode and AccountName write through Key and Description, so each assignment
        /// rebuilds the displayed text.
        /// </summary>
        public string AccountCode { get { return Key; } set { Key = value; } }

        public string AccountName { get { return Description; } set { Description = value; } }

        protected override void SetWhereClause()
        {
            m_whereClause = "";
            string where = "";
            StringBuilder bldr = new StringBuilder();
            // Each flag is tri-state: null adds no term, true compares with Y and false with N.
            if (Postable != null)
            {
                bldr.Append(where);
                bldr.Append(SqlCommandHelper.EscapeColumnName("Postable"));
                bldr.Append(" = ");
                bldr.Append(SqlCommandHelper.FormatAndEscapeColumnValue(Postable.Value ? "Y" : "N", CultureInfo.InvariantCulture));
                where = " AND ";
            }
            if (Frozen != null)
            {
                bldr.Append(where);
                bldr.Append(SqlCommandHelper.EscapeColumnName("Frozen"));
                bldr.Append(" = ");
                bldr.Append(SqlCommandHelper.FormatAndEscapeColumnValue(Frozen.Value ? "Y" : "N", CultureInfo.InvariantCulture));
                where = " AND ";
            }
            // Postable true and Frozen false give Postable = Y AND Frozen = N, escaped by
            // SqlCommandHelper. With both flags null the clause is empty and only
            // ExtendedWhereClause applies. This assignment also replaces the combined clause from
            // the previous lookup.
            m_whereClause = bldr.ToString();
        }
    }
}
