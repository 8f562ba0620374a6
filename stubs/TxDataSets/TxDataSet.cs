// Stand-in for the typed data set TxDataSets.TxDataSet of the outside licence-tooling library
// TxDataSets (no registry serves it): its LicenseSets table with the columns the licence file
// helper reads and writes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace TxDataSets
{
    public class TxDataSet : DataSet
    {
        private static TxDataSet s_me;

        public static TxDataSet Me
        {
            get
            {
                if (s_me == null)
                {
                    s_me = new TxDataSet();
                }
                return s_me;
            }
        }

        public TxDataSet()
        {
            DataSetName = "TxDataSet";
            LicenseSets = new LicenseSetsDataTable();
            Tables.Add(LicenseSets);
        }

        public LicenseSetsDataTable LicenseSets { get; private set; }

        public LicenseSetsDataTable NewLicenseSetsDataTable()
        {
            return new LicenseSetsDataTable();
        }

        public class LicenseSetsDataTable : DataTable, IEnumerable<LicenseSetsRow>
        {
            public LicenseSetsDataTable()
                : base("LicenseSets")
            {
                Columns.Add("Code", typeof(string));
                NameColumn = Columns.Add("Name", typeof(string));
                Columns.Add("Description", typeof(string));
                Columns.Add("ModuleTokenList", typeof(string));
                Columns.Add("HardwareAndOtherKeys", typeof(string));
                Columns.Add("Signature", typeof(string));
                Columns.Add("SignatureKeyID", typeof(string));
                Columns.Add("NumberOfUsers", typeof(int));
                Columns.Add("NumberOfEmployees", typeof(int));
                Columns.Add("NumberOfTerminals", typeof(int));
                Columns.Add("Version", typeof(int));
                Columns.Add("LicenseFormatVersion", typeof(int));
                Columns.Add("StartDate", typeof(DateTime));
                Columns.Add("ExpirationDate", typeof(DateTime));
                // transient fields: not part of the stored licence set
                Columns.Add("LicensedHardwareKeyTrans", typeof(string));
                Columns.Add("LicensedInstallationIDTrans", typeof(string));
                Columns.Add("LicensedSystemTrans", typeof(string));
            }

            public DataColumn NameColumn { get; private set; }

            public int Count
            {
                get { return Rows.Count; }
            }

            public LicenseSetsRow NewLicenseSetsRow()
            {
                return (LicenseSetsRow)NewRow();
            }

            protected override Type GetRowType()
            {
                return typeof(LicenseSetsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new LicenseSetsRow(builder);
            }

            public IEnumerator<LicenseSetsRow> GetEnumerator()
            {
                foreach (DataRow row in Rows)
                {
                    yield return (LicenseSetsRow)row;
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        public class LicenseSetsRow : DataRow
        {
            internal LicenseSetsRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>
            /// Like a generated typed row, this throws StrongTypingException when a column holds
            /// DBNull, but the stub has no IsCodeNull or SetCodeNull style methods, so a caller can
            /// only test for DBNull through DataRow.IsNull or the indexer.
            /// </summary>
            private T Get<T>(string column)
            {
                object value = this[column];
                if (value == DBNull.Value)
                {
                    throw new StrongTypingException("The value for column '" + column + "' in table 'LicenseSets' is DBNull.");
                }
                return (T)value;
            }

            public string Code { get { return Get<string>("Code"); } set { this["Code"] = value; } }
            public string Name { get { return Get<string>("Name"); } set { this["Name"] = value; } }
            public string Description { get { return Get<string>("Description"); } set { this["Description"] = value; } }
            public string ModuleTokenList { get { return Get<string>("ModuleTokenList"); } set { this["ModuleTokenList"] = value; } }
            public string HardwareAndOtherKeys { get { return Get<string>("HardwareAndOtherKeys"); } set { this["HardwareAndOtherKeys"] = value; } }
            public string Signature { get { return Get<string>("Signature"); } set { this["Signature"] = value; } }
            public string SignatureKeyID { get { return Get<string>("SignatureKeyID"); } set { this["SignatureKeyID"] = value; } }
            public int NumberOfUsers { get { return Get<int>("NumberOfUsers"); } set { this["NumberOfUsers"] = value; } }
            public int NumberOfEmployees { get { return Get<int>("NumberOfEmployees"); } set { this["NumberOfEmployees"] = value; } }
            public int NumberOfTerminals { get { return Get<int>("NumberOfTerminals"); } set { this["NumberOfTerminals"] = value; } }
            public int Version { get { return Get<int>("Version"); } set { this["Version"] = value; } }
            public int LicenseFormatVersion { get { return Get<int>("LicenseFormatVersion"); } set { this["LicenseFormatVersion"] = value; } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { this["StartDate"] = value; } }
            public DateTime ExpirationDate { get { return Get<DateTime>("ExpirationDate"); } set { this["ExpirationDate"] = value; } }
            public string LicensedHardwareKeyTrans { get { return Get<string>("LicensedHardwareKeyTrans"); } set { this["LicensedHardwareKeyTrans"] = value; } }
            public string LicensedInstallationIDTrans { get { return Get<string>("LicensedInstallationIDTrans"); } set { this["LicensedInstallationIDTrans"] = value; } }
            public string LicensedSystemTrans { get { return Get<string>("LicensedSystemTrans"); } set { this["LicensedSystemTrans"] = value; } }
        }
    }
}
