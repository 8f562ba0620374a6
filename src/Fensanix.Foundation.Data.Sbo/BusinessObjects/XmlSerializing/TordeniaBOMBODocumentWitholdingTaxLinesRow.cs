namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    /// <summary>
    /// One row of the withholding tax lines of a document; the rows are kept only to write the
    /// document back as it was read.
    /// </summary>
    public class TordeniaBOMBODocumentWitholdingTaxLinesRow
    {
    }
}
