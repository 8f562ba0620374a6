/*
 * Restricts the shared lookup editor to business partners, with CardCode as the key, CardName as
 * the description and those two columns on the search screen. SetWhereClause turns the IsCustomers
 * and IsSupplier flags into a CardType filter. The base class runs it before each lookup and then
 * combines it with ExtendedWhereClause.
 */
using System.Text;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.SqlClient;
using System.Globalization;

namespace Fensanix.Sbo.Logex.Gui.Controls.LookUp
{
    /// <summary>
    /// LookupEditor for the standard SAP Business partner table OCRD
    /// </summary>
    public partial class BusinessPartnerLookupEditor : BaseLookUpEditor
    {
        /// <summary>
        /// Constructor for a OCRD lookup edit control
        /// </summary>
        public BusinessPartnerLookupEditor()
        {
            InitializeComponent();
            // The base ObjType setter clears Key and Description whenever the type changes, so the
            // type is fixed here before any value is assigned.
            base.ObjType = ((int)SboObjectType.BusinessPartner).ToString();
            this.m_descriptionColumnName = "CardName";
            this.m_keyColumnName = "CardCode";

            SearchColumnDefinitions = new Collection<ColumnDefinition>();
            SearchColumnDefinitions.Add(new ColumnDefinition("CardCode", typeof(string)));
            SearchColumnDefinitions.Add(new ColumnDefinition("CardName", typeof(string)));
        }

        public bool? IsCustomers { get; set; }

        public bool? IsSupplier { get; set; }

        /// <summary>
        /// CardCode and CardName write through Key and Description, so setting them redraws the
        /// text box as Name(Code). A non-empty code also shows the arrow that opens the system
        /// form.
        /// </summary>
        public string CardCode { get { return Key; } set { Key = value; } }

        public string CardName { get { return Description; } set { Description = value; } }

        protected override void SetWhereClause()
        {
            // Each flag set to true adds its card type, joined with " OR ". If none is true the
            // clause stays empty and only ExtendedWhereClause applies.
            m_whereClause = "";
            string where = "";
            StringBuilder bldr = new StringBuilder();
            if (IsCustomers == true)
            {
                bldr.Append(where);
                bldr.Append(SqlCommandHelper.EscapeColumnName("CardType"));
                bldr.Append(" = ");
                bldr.Append(SqlCommandHelper.FormatAndEscapeColumnValue("C", CultureInfo.InvariantCulture));
                where = " OR ";
            }
            if (IsSupplier == true)
            {
                bldr.Append(where);
                bldr.Append(SqlCommandHelper.EscapeColumnName("CardType"));
                bldr.Append(" = ");
                bldr.Append(SqlCommandHelper.FormatAndEscapeColumnValue("S", CultureInfo.InvariantCulture));
                where = " AND ";
            }
            // With both flags true the result has the form (CardType = C OR CardType = S), with
            // names and values escaped by SqlCommandHelper. The outer parentheses keep the OR
            // terms together. Assigning m_whereClause here also replaces the combined clause left
            // from the previous lookup.
            m_whereClause = bldr.Length > 0 ? "(" + bldr.ToString() + ")" : "";
        }
    }
}
