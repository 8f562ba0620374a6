namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Issue method to BoM.
    /// </summary>
    public enum SboIssueMethod
    {
        /// <summary>
        /// Indicating that the Issue method is Manual.
        /// </summary>
        Manual = BoIssueMethod.im_Manual,
        /// <summary>
        /// Indicating that the Issue method is Backflush.
        /// </summary>
        Backflush = BoIssueMethod.im_Backflush,
    }

    /// <summary>
    /// Manage method on item level.
    /// </summary>
    public enum SboItemManageMethod
    {
        /// <summary>
        /// Tied to BoManageMethod values, so changing either enum changes the other.
        /// </summary>
        OnEveryTransaction = BoManageMethod.bomm_OnEveryTransaction,
        OnReleaseOnly = BoManageMethod.bomm_OnReleaseOnly
    }        
}
