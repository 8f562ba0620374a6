namespace Fensanix.Sbo.Logex.Shared.Enums
{
    /// <summary>
    /// The SAP Business One company database server types.
    /// </summary>
    public enum DataServerTypes
    {
        /// <summary>
        /// Microsoft SQL Server 2005
        /// </summary> 
        MSSQL2005 = 4,

        /// <summary>
        /// Microsoft SQL Server 2008
        /// </summary>
        MSSQL2008 = 6,

        /// <summary>
        /// Microsoft SQL Server 2012
        /// </summary>
        MSSQL2012 = 7,

        /// <summary>
        /// Microsoft SQL Server 2014
        /// </summary>
        MSSQL2014 = 8,

        /// <summary>
        /// Microsoft SQL Server 2016
        /// </summary>
        MSSQL2016 = 10,

        /// <summary>
        /// Microsoft SQL Server 2017
        /// </summary>
        MSSQL2017 = 11,

        /// <summary>
        /// Microsoft SQL Server 2019
        /// </summary>
        MSSQL2019 = 15,

        /// <summary>
        /// Microsoft SQL Server 2022
        /// </summary>
        MSSQL2022 = 17,

        /// <summary>
        /// HANA
        /// </summary> 
        HANADB = 9
    }
}
