namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions
{
    /// <summary>
    /// Role of a business object column that the providers fill in themselves (stamps, version,
    /// link to the parent) or that is not stored.
    /// </summary>
    public enum TordeniaFieldFunctionType
    {
        None,
        CreateDate,
        CreateTime,
        CreateDateTime,
        CreateBy,
        UpdateDate,
        UpdateTime,
        UpdateDateTime,
        UserSign,
        Version,
        LinkToParent,
        IsChanged,
        OnlyUpdateCountingLines
    }
}
