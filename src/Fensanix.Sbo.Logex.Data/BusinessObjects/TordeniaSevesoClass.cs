/*
 * Declares the Seveso class master-data table and its user-defined object through attributes
 * alone, with no logic. Code and Name are marked as system columns (IsUserField = false), and
 * MaximumQuantity is a float user field of size 11 with the quantity subtype.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Seveso class table.
    /// </summary>
    [SboTableDefinition("@TORDENIA_SEVE",
                        "Seveso classes.",
                        SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_SEVE",
                          "Seveso classes.",
                          CanCreateDefaultForm = true,
                          CanFind = true)]
    public class TordeniaSevesoClass
    {
        ///<summary>
        /// the code of the seveso class
        ///</summary>
        #region Code
        [SboColumnDefinition("Code", "Seveso class code", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public string Code { get; set; }
        #endregion

        ///<summary>
        /// the name of the seveso class
        ///</summary>
        #region Name
        [SboColumnDefinition("Name", "Seveso class name", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }
        #endregion

        ///<summary>
        /// the maximum quantity per seveso class allowed
        ///</summary>
        #region MaximumQuantity
        [SboColumnDefinition("U_TORDENIA_MQTY", "Max. Quantity", SboFieldType.Float, 11, fieldSubType: SboFieldSubType.Quantity)]
        [SboUserDefinedObjectField(true)]
        public double MaximumQuantity
        {
            get { return m_maximumQuantity; }
            set { m_maximumQuantity = value; }
        }

        /// <summary>
        /// Starts at 0 and takes any double, negative included; nothing here enforces the maximum
        /// against stored quantities.
        /// </summary>
        private double m_maximumQuantity;
        #endregion
    }
}
