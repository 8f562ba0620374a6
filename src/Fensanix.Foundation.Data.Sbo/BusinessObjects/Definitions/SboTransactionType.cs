namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions
{
    /// <summary>
    /// Transaction that a transaction notification is run for.
    /// </summary>
    public enum SboTransactionType
    {
        Add,
        Update,
        Delete,
        Cancel,
        Close
    }
}
