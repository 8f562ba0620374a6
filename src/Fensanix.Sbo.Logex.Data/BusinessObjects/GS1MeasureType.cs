/*
 * Declares an empty class whose attribute marks it as a master-data user table for GS1 measure
 * types; it defines no columns.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Sbo.Logex.Data.Providers;

    [SboTableDefinition("@TORDENIA_GSMT"
                        , "GS1 Measure types."
                        , SboUserTableType.MasterData
                        )]
    public class GS1MeasureType
    {

    }
}
