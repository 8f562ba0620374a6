using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;


namespace Fensanix.Sbo.Logex.Data.BusinessObjects{
    /// <summary>
    /// Class representing an instance of @TORDENIA_CSSL table - Shelf life per country and business partner.
    /// </summary>
    [SboTableDefinitionAttribute("@TORDENIA_CSSL", "Shelf life per country and business partner.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_CSSL", "Shelf life per country and business partner.", CanCreateDefaultForm = true)]
    public class TordeniaShelfLifeBusinessPartner
    {
        /// <summary>
        /// Code
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public String Code { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [SboColumnDefinition("Name", "The name of the row", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(showInDefaultForm: true)]
        public String Name { get; set; }

        /// <summary>
        /// Country code
        /// </summary>
        [SboColumnDefinition("U_Country", "Country code", SboFieldType.Alpha, 3, IsUserField = true)]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public String CountryCode { get; set; }

        /// <summary>
        /// Card Code
        /// </summary>
        [SboColumnDefinition("U_CardCode", "Card Code", SboFieldType.Alpha, 15, IsUserField = true)]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public String CardCode { get; set; }

        /// <summary>
        /// Shelf Life
        /// </summary>
        [SboColumnDefinition("U_ShelfLf", "Shelf Life", SboFieldType.Numeric, 11, IsUserField = true)]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public Int32 ShelfLife { get; set; }

    }
}
