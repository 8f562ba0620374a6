namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions
{
    /// <summary>
    /// Type of a user field; each value is the DI API field type it is written as.
    /// </summary>
    public enum SboFieldType
    {
        Alpha = (int)SAPbobsCOM.BoFieldTypes.db_Alpha,
        Memo = (int)SAPbobsCOM.BoFieldTypes.db_Memo,
        Numeric = (int)SAPbobsCOM.BoFieldTypes.db_Numeric,
        Date = (int)SAPbobsCOM.BoFieldTypes.db_Date,
        Float = (int)SAPbobsCOM.BoFieldTypes.db_Float
    }
}
