/*
 * Database server kinds with fixed numeric values. The numbering has gaps, jumping from 11 to 15
 * and then 17, so integer ranges do not map to members.
 */
namespace Fensanix.Foundation.Data.Sbo
{
    public enum BoDataServerTypes
    {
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
