/*
 * Describes one stored SSCC double-check record in the TORDENIA_SOLMEREX_DCSS table. Each record
 * links an SSCC to a base document through BaseType, BaseEntry, BaseDocNum and LUID, and flags
 * whether it was shipped. TordeniaDoubleCheckSSCCProvider creates and loads these records, and its
 * GetNewBO starts each new one with IsShipped false.
 */
namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects
{
    using Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Sbo.Logex.BelriLor.Providers;

    /// <summary>
    /// The object type and the table share the name TORDENIA_SOLMEREX_DCSS, and the business-object
    /// attribute names the provider class for this type.
    /// </summary>
    [SboObjectType("TORDENIA_SOLMEREX_DCSS")]
    [SboTableDefinition("TORDENIA_SOLMEREX_DCSS")]
    [SboBusinessObject(
        typeof(TordeniaDoubleCheckSSCCProvider),
        true,
        TordeniaBoStyleVersion = 2
        )]
    public class TordeniaDoubleCheckSSCC : TordeniaDataInternalKey
    {
        #region Fields

        private string m_sscc;

        private bool m_isShipped;

        #endregion

        #region Properties

        [SboColumnDefinition(
            "SSCC",
            CanBeNull = false
            )]
        public string SSCC
        {
            get { return m_sscc; }
            set { m_sscc = value; }
        }

        /// <summary>
        /// Names SboBooleanConvertor as the converter between the bool property and the stored
        /// column value.
        /// </summary>
        [SboColumnDefinition(
            "IsShipped",
            CanBeNull = false,
            SboBOColumnConverterType = typeof(SboBooleanConvertor)
            )]
        public bool IsShipped
        {
            get { return m_isShipped; }
            set { m_isShipped = value; }
        }

        /// <summary>
        /// BaseType is an auto-property that starts as null, so set it before saving because the
        /// column is declared not nullable.
        /// </summary>
        [SboColumnDefinition(
            "BaseType",
            CanBeNull = false
            )]
        public string BaseType { get; set; }

        [SboColumnDefinition(
            "BaseEntry",
            CanBeNull = false
            )]
        public int BaseEntry { get; set; }

        [SboColumnDefinition(
            "LUID",
            CanBeNull = false
            )]
        public int LUID { get; set; }

        [SboColumnDefinition(
            "BaseDocNum",
            CanBeNull = false
            )]
        public int BaseDocNum { get; set; }
        #endregion
    }
}
