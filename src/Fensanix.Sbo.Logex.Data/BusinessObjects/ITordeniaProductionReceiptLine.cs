namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// A production receipt line as seen by code that only needs its quantity.
    /// </summary>
    public interface ITordeniaProductionReceiptLine
    {
        double Quantity { get; set; }
    }
}
