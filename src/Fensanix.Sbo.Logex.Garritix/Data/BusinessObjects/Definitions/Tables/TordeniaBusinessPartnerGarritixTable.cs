namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions.Tables
{
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
    /// <summary>
    /// Provides SAP table OCRD mapping
    /// </summary>
    public class TordeniaBusinessPartnerGarritixTable : TordeniaBusinessPartnerTable
    {
        /// <summary>
        /// Provides SAP table OCRD column names, descriptions, types, sizes and subtypes
        /// </summary>
        public new class Columns : TordeniaBusinessPartnerTable.Columns
        {
            public static class IsIntegratedPartner
            {
                public const string NAME = "U_IntegPar";

                public const string DESCR = "Integrated partner";

                public const SboFieldType TYPE = SboFieldType.Alpha;

                public const int SIZE = 50;

                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                /// <summary>
                /// An empty default, so partners created without this field hold an empty string
                /// and not a flag value.
                /// </summary>
                public const string DEFAULT_VALUE = "";
            }
        }
    }
}
