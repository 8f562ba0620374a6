namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions
{
    /// <summary>
    /// Sub type of a user field; each value is the DI API field sub type it is written as.
    /// </summary>
    public enum SboFieldSubType
    {
        None = (int)SAPbobsCOM.BoFldSubTypes.st_None,
        Address = (int)SAPbobsCOM.BoFldSubTypes.st_Address,
        Time = (int)SAPbobsCOM.BoFldSubTypes.st_Time,
        Rate = (int)SAPbobsCOM.BoFldSubTypes.st_Rate,
        Sum = (int)SAPbobsCOM.BoFldSubTypes.st_Sum,
        Price = (int)SAPbobsCOM.BoFldSubTypes.st_Price,
        Quantity = (int)SAPbobsCOM.BoFldSubTypes.st_Quantity,
        Percentage = (int)SAPbobsCOM.BoFldSubTypes.st_Percentage,
        Measurement = (int)SAPbobsCOM.BoFldSubTypes.st_Measurement,
        Link = (int)SAPbobsCOM.BoFldSubTypes.st_Link,
        Image = (int)SAPbobsCOM.BoFldSubTypes.st_Image
    }
}
