using System.ComponentModel;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// The data server types used by SAP Business One
    /// </summary>
    public enum BoDataServerTypes
    {
        /// <summary>
        /// Values are not contiguous; 12 to 14 and 16 are not defined, so code must not assume a
        /// dense range or iterate by incrementing.
        /// </summary>
        [Description("MSSQL Server 2000")]
        dst_MSSQL = 1,
        dst_DB_2 = 2,
        dst_SYBASE = 3,
        dst_MSSQL2005 = 4,
        dst_MAXDB = 5,
        dst_MSSQL2008 = 6,
        dst_MSSQL2012 = 7,
        dst_MSSQL2014 = 8,
        dst_HANADB = 9,
        dst_MSSQL2016 = 10,
        dst_MSSQL2017 = 11,
        dst_MSSQL2019 = 15,
        dst_MSSQL2022 = 17
    }
}
