/*
 * Adds to the base picklist type a mandatory numeric field, U_NumOfPlPerWave, width 10 and default
 * 0, exposed as an int counting picklists per wave.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.Definitions
{
    public class TordeniaPickListTypePL : TordeniaPickListType
    {
        [SboColumnDefinition("U_NumOfPlPerWave", "Num of PL per Wave", SboFieldType.Numeric, 10, SboFieldSubType.None, DefaultValue = "0", IsMandatory = true)]
        [SboUserDefinedObjectField(true, true)]
        public int WaveSplittingCount {
            get;
            set;
        }
    }
}
