namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

    /// <summary>
    /// Business Object class for Fensanix trailer numbers.
    /// </summary>    
    [SboTableDefinition("@TORDENIA_TRNR", "List of selectable trailer numbers.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_TRNR", "List of selectable trailer numbers.", CanCreateDefaultForm = true, CanCancel = true)]
    public class TordeniaTrailerNumber
    {
        /// <summary>
        /// The code of the row.
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true, true)]
        public string Code { get; set; }

        /// <summary>
        /// The trailer number.
        /// </summary>
        [SboColumnDefinition("Name", "The trailer number", SboFieldType.Alpha, IsUserField = false)]     
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }

        /// <summary>
        /// Is the record canceled?
        /// N - Not canceled, Y - Canceled
        /// </summary>
        [SboColumnDefinition("Canceled", "Is the record canceled? N - Not canceled, Y - Canceled", SboFieldType.Alpha, IsUserField = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField(true, true)]
        public string Canceled { get; set; }
    }
}
