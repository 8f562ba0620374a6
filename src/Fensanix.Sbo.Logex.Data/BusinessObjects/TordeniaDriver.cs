namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using System;

    // Driver.
    [SboTableDefinition("@TORDENIA_DRIV"
                        , "List of selectable drivers."
                        , SboUserTableType.MasterData
                        )]
    [SboUserDefinedObject("@TORDENIA_DRIV"
                            , "List of selectable drivers."
                            , CanCreateDefaultForm = true
                            , CanCancel = true
                            )]
    public class TordeniaDriver
    {
        /// <summary>
        ///  Gets or sets the driver code.
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public String Code { get; set; }

        /// <summary>
        /// Represents the description.
        /// </summary>
        [SboColumnDefinition("Name", "The name of the driver", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public String Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the driver is canceled.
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
