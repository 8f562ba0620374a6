/*
 * Business object for one row of the revision numbers table, which records a diversion number for
 * an item code on a pick list document entry. Its attributes tie it to
 * TordeniaRevisionNumbersProvider for persistence and to TordeniaRevisionNumbersTable for its
 * schema. The object type uses the same name as the table.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.QualaRex.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.QualaRex.Providers;

namespace Fensanix.Sbo.Logex.QualaRex.BusinessObjects
{
    /// <summary>
    /// Links this object to its provider and to the TORDENIA_RENU_RS table definition; the table and
    /// object type names share the same constant.
    /// </summary>
    [SboBusinessObject(typeof(TordeniaRevisionNumbersProvider), isMasterData: true, TordeniaBoStyleVersion = 2)]
    [SboTableDefinition(TordeniaRevisionNumbersTable.NAME, TableDefType = typeof(TordeniaRevisionNumbersTable))]
    [SboObjectType(TordeniaRevisionNumbersTable.NAME)]
    public class TordeniaRevisionNumbers : TordeniaUserTableMasterData
    {
        public TordeniaRevisionNumbers()
        {
        }

        /// <summary>
        /// All three columns are declared non-nullable, yet the two string properties start as null
        /// until they are set; the column names come from the table constants, so renaming a column
        /// means changing only those constants.
        /// </summary>
        [SboColumnDefinition(TordeniaRevisionNumbersTable.Columns.PickListDocEntry.NAME, CanBeNull = false)]
        public int PickListDocEntry { get; set; }

        [SboColumnDefinition(TordeniaRevisionNumbersTable.Columns.ItemCode.NAME, CanBeNull = false)]
        public string ItemCode { get; set; }

        [SboColumnDefinition(TordeniaRevisionNumbersTable.Columns.DiversionNumber.NAME, CanBeNull = false)]
        public string DiversionNumber { get; set; }
    }
}
