namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Quality log operation types
    /// </summary>
    internal class TordeniaQualityLogOperationTypeColumnValues
    {
    }
}
