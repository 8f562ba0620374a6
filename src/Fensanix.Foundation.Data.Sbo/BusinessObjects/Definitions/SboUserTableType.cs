namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions
{
    /// <summary>
    /// Type of a user table; each value is the DI API table type it is written as.
    /// </summary>
    public enum SboUserTableType
    {
        NoObject = (int)SAPbobsCOM.BoUTBTableType.bott_NoObject,
        MasterData = (int)SAPbobsCOM.BoUTBTableType.bott_MasterData,
        Document = (int)SAPbobsCOM.BoUTBTableType.bott_Document
    }
}
