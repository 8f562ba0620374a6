/*
 * Extends the business partner table definition with constants for one user field, EDICustomer. A
 * nested Columns class hides the inherited one with new, so TordeniaBusinessPartnerVHTable.Columns
 * exposes both the base column names and the added field. Program builds the field's definition
 * from these constants.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.TalvaDex.BusinessObjects.Definitions.Tables
{
    public class TordeniaBusinessPartnerVHTable : TordeniaBusinessPartnerTable
    {
        #region Construction

        /// <summary>
        ///		 TordeniaBusinessPartnerVHTable Constructor
        /// </summary>
        public TordeniaBusinessPartnerVHTable()
        {
        }
        #endregion

        #region Public Columns Class
        /// <summary>
        /// Inherits from the base Columns, so its nested members and the new EDICustomer are both
        /// reachable through this one name.
        /// </summary>
        public new class Columns : TordeniaBusinessPartnerTable.Columns
        {
            #region Construction

            /// <summary>
            ///		 Columns Constructor
            /// </summary>
            public Columns()
            {
            }

            #endregion

            #region EDICustomer column static class

            public static class EDICustomer
            {
                /// <summary>
                /// Full column name with the "U_" prefix.
                /// </summary>
                public const String NAME = "U_TORDENIA_VH_EDI";
                /// <summary>
                /// The name without the prefix. Program passes this form to
                /// SboColumnDefinitionAttribute when defining the field.
                /// </summary>
                public const String NAME_WITHOUT_U_ = "TORDENIA_VH_EDI";
                public const String DESCR = "EDI klant?";
                /// <summary>
                /// Alpha with size 1 matches the values Program passes to the attribute.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const Int32 SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            #endregion

        }

        #endregion
    }
}
