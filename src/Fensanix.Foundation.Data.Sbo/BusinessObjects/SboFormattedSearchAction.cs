namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Specify what the selected formatted search will do when triggered
    /// </summary>
    public enum SboFormattedSearchAction
    {
        /// <summary>
        ///  No special action is taken
        /// </summary>
        None,
        /// <summary>
        /// Show valid values of the column on which selected formatted search was started 
        /// </summary>
        ValidValues, 
        /// <summary>
        /// Run the query of the selected formatted search
        /// </summary>
        Query
    }
}
