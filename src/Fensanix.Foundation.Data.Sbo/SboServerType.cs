/*
 * Server types numbered like BoDataServerTypes, so a cast between the two keeps the server; value
 * 5 has no member here.
 */
namespace Fensanix.Foundation.Data.Sbo
{
    public enum SboServerType
    {
        MSSQL = 1,
        DB_2 = 2,
        SYBASE = 3,
        MSSQL2005 = 4,
        MSSQL2008 = 6,
        MSSQL2012 = 7,
        MSSQL2014 = 8,
        MSSQL2016 = 10,
        MSSQL2017 = 11,
        MSSQL2019 = 15,
        MSSQL2022 = 17,
        HANA = 9,        
    }
}
