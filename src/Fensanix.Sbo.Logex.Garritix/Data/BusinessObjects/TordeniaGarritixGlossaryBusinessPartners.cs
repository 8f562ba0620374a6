/*
 * Maps one link row of TORDENIA_W_GLBP between a business partner and a glossary, adding CardCode
 * and GlossaryCode to the internal-key base. The business object attribute sets style version 2,
 * in step with the V2 key columns that the table XML inherits.
 */
namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions.Tables;

    [SboObjectTypeAttribute(TordeniaGarritixGlossaryBusinessPartnersTable.NAME)]
    [SboTableDefinition(TordeniaGarritixGlossaryBusinessPartnersTable.NAME)]
    [SboBusinessObject(typeof(TordeniaGarritixGlossaryBusinessPartnerLinksProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaGarritixGlossaryBusinessPartners : TordeniaDataInternalKey
    {
        private string m_cardCode;
        private string m_glossaryCode;

        /// <summary>
        /// CardCode is declared with CanBeUpdated = false and CanBeNull = false; GlossaryCode below
        /// is declared not null but leaves updates allowed.
        /// </summary>
        [SboColumnDefinition(TordeniaGarritixGlossaryBusinessPartnersTable.Columns.CardCode.NAME, CanBeUpdated = false, CanBeNull = false)]
        public string CardCode
        {
            get
            {
                return this.m_cardCode;
            }

            set
            {
                this.m_cardCode = value;
            }
        }

        [SboColumnDefinition(TordeniaGarritixGlossaryBusinessPartnersTable.Columns.GlossaryCode.NAME, CanBeNull = false)]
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
