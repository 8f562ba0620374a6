/*
 * Declares, through attributes alone, a master-data user table and a matching user-defined object
 * whose rows link a bin location code to an address text. The class holds no logic: each of its
 * four auto-properties maps to one column of that table, and reading and writing rows is left to
 * whatever code consumes these attributes.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects
{
    [Foundation.Data.Sbo.Attributes.SboTableDefinition("@TORDENIA_BDAD", "Fensanix bin location's delivery address.", Foundation.Data.Sbo.BusinessObjects.Definitions.SboUserTableType.MasterData)]
    [Foundation.Data.Sbo.Attributes.SboUserDefinedObject("@TORDENIA_BDAD", "Fensanix bin location's delivery address.", CanCreateDefaultForm = true, CanFind = true)]
    public class TordeniaGarritixBinDeliveryAddress
    {
        #region  Fields
        /// <summary>
        /// Code is the primary key and, like Name, is marked IsUserField = false, so both are
        /// built-in columns and keep their plain names without the U_ prefix of the user fields
        /// below.
        /// </summary>
        [Foundation.Data.Sbo.Attributes.SboColumnDefinition("Code", "Code", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, IsPrimaryKey = true, IsUserField = false)]
        [Foundation.Data.Sbo.Attributes.SboUserDefinedObjectField(true, true)]
        public string Code
        {
            get;
            set;
        }

        [Foundation.Data.Sbo.Attributes.SboColumnDefinition("Name", "Name", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, IsUserField = false)]
        [Foundation.Data.Sbo.Attributes.SboUserDefinedObjectField(true, true)]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// The bin location code column is an alpha field limited to 50 characters with no sub
        /// type.
        /// </summary>
        [Foundation.Data.Sbo.Attributes.SboColumnDefinition("U_TORDENIA_BLOC", "Bin location code", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, 50, Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None)]
        [Foundation.Data.Sbo.Attributes.SboUserDefinedObjectField(true, true)]
        public string BinLocationCode
        {
            get;
            set;
        }

        /// <summary>
        /// The address column is declared with length 0 and the Address sub type, unlike the fixed
        /// 50 characters given to the bin location code.
        /// </summary>
        [Foundation.Data.Sbo.Attributes.SboColumnDefinition("U_TORDENIA_ADDR", "Address", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, 0, Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.Address)]
        [Foundation.Data.Sbo.Attributes.SboUserDefinedObjectField(true, true)]
        public string Address
        {
            get;
            set;
        }
        #endregion
    }
}
