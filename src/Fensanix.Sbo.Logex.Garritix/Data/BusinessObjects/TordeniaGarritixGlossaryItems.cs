/*
 * Maps one link row of TORDENIA_W_GLIT between an item and a glossary. It has the same shape as
 * the business-partner link, with ItemCode in place of CardCode and the same style version 2 on
 * the business object attribute.
 */
namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions.Tables;

    [SboObjectTypeAttribute(TordeniaGarritixGlossaryItemsTable.NAME)]
    [SboTableDefinition(TordeniaGarritixGlossaryItemsTable.NAME)]
    [SboBusinessObject(typeof(TordeniaGarritixGlossaryItemLinksProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaGarritixGlossaryItems : TordeniaDataInternalKey
    {
        private string m_itemCode;
        private string m_glossaryCode;

        /// <summary>
        /// ItemCode is declared with CanBeUpdated = false and CanBeNull = false, and its value must
        /// fit the 20 characters that the table XML gives the column.
        /// </summary>
        [SboColumnDefinition(TordeniaGarritixGlossaryItemsTable.Columns.ItemCode.NAME, CanBeUpdated = false, CanBeNull = false)]
        public string ItemCode
        {
            get
            {
                return this.m_itemCode;
            }

            set
            {
                this.m_itemCode = value;
            }
        }

        [SboColumnDefinition(TordeniaGarritixGlossaryItemsTable.Columns.GlossaryCode.NAME, CanBeNull = false)]
        public string GlossaryCode
        {
            get
            {
                return this.m_glossaryCode;
            }

            set
            {
                this.m_glossaryCode = value;
            }
        }
    }
}
