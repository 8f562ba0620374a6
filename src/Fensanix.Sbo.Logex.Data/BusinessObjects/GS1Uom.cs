/*
 * Maps the GS1 unit-of-measure master table and its user-defined object onto a plain class through
 * attributes. The object gets a default form but cannot delete rows. Each row pairs a GS1 code
 * with a Fensanix unit, which may be left empty.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

    [SboTableDefinition("@TORDENIA_GSUM"
                        , "GS1 units of measurement."
                        , SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_GSUM"
                            , "GS1 units of measurement."
                            , CanCreateDefaultForm = true
                            , CanDelete = false)]
    public class GS1Uom
    {
        /// <summary>
        /// Code is a system column, since IsUserField is false; both flags are true, so it shows on
        /// the default form and the find form, while FensanixUom shows on the default form only.
        /// </summary>
        [SboColumnDefinition("Code"
                                , "GS1 UOM code"
                                , SboFieldType.Alpha
                                , IsUserField = false)]
        [SboUserDefinedObjectField(true, true)]
        public string Code
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so a GS1 unit may exist without a mapped unit; the value is limited to 8
        /// characters.
        /// </summary>
        [SboColumnDefinition("U_FensanixUom"
                           , "Corresponding Fensanix UOM. Reference to OUOM.UomCode"
                           , SboFieldType.Alpha
                           , 8
                           , CanBeNull = true)]
        [SboUserDefinedObjectField(true)]
        public string FensanixUom
        {
            get
            {
                return this.m_fensanixUom;
            }
            set
            {
                this.m_fensanixUom = value;
            }
        }
        string m_fensanixUom;      
    }
}
