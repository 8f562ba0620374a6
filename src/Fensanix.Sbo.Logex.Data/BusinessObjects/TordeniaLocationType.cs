namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

    /// <summary>
    /// Business Object class for Fensanix location types.
    /// </summary>
    [SboTableDefinition("@TORDENIA_LOTY", "Fensanix location types.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_LOTY", "Fensanix location types.", CanCreateDefaultForm = true)]
    public class TordeniaLocationType
    {
        /// <summary>
        /// Code.
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true, true)]
        public string Code { get; set; }

        /// <summary>
        /// Name.        
        /// </summary>
        [SboColumnDefinition("Name", "The name of the row", SboFieldType.Alpha, IsUserField = false)]     
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }

        /// <summary>
        /// 3PL item code.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_3PIT", "3PL item code", SboFieldType.Alpha, 50, SboFieldSubType.None, IsUserField = true)]
        [SboUserDefinedObjectField(true, true)]
        public string ThreePLItemCode { get; set; }

        /// <summary>
        /// 3PL active.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_3PAC", "3PL active?", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField(true, true)]
        public bool ThreePLIsActive { get; set; }
    }
}
