namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using System;
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

    // License plate. 
    [SboTableDefinition("@TORDENIA_LIPL"
                        , "List of selectable license plates."
                        , SboUserTableType.MasterData
                        )]
    [SboUserDefinedObject("@TORDENIA_LIPL"
                            , "List of selectable license plates."
                            , CanCreateDefaultForm = true
                            , CanCancel = true
                            )]
    public class TordeniaLicensePlate
    {
        /// <summary>
        ///  Gets or sets the license plate code.
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public String Code { get; set; }

        /// <summary>
        /// Represents the description.
        /// </summary>
        [SboColumnDefinition("Name", "The license plate", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public String Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the license plate is canceled.
        /// </summary>
        [SboColumnDefinition("Canceled"
                            , "Is the record canceled? N - Not canceled, Y - Canceled"
                            , SboFieldType.Alpha
                            , IsUserField = false
                            , SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField(true, true)]
        public String Canceled { get; set; }

    }
}
