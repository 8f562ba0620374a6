/*
 * Groups the LIFSNO object's name with its header and child table names; UDOChildName is
 * ChildTable without the leading @.
 */
namespace Fensanix.Sbo.Logex.GARRITIX.Data.BusinessObjects.Definitions
{
    public static class TordeniaGarritixSerialNumberUDO
    {
        public const string NAME = "LIFSNO";
        public const string UDOChildName = "SERIALNOLINES";

        public const string HeaderTable = "@SERIALNO";
        public const string ChildTable = "@SERIALNOLINES";
    }
}
