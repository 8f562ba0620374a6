/*
 * Extends the pick list type business object with volume, dimension, cart-place and grouping
 * fields, and registers it as a master-data user table and user-defined object. AddUpdateData's
 * Main passes this type to AddUpdateUserDefinedTable and then AddUpdateUserDefinedObject. These
 * read the class attributes for the table and object and the property attributes for each column.
 * Column names, descriptions and sizes come from TordeniaPickListTypeTableFQ.Columns.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.MiviRex.BusinessObjects.Definitions.Tables;


namespace Fensanix.Sbo.Logex.MiviRex.BusinessObjects
{


    /// <summary>
    /// TORDENIA_PLTY UFD extension
    /// </summary>
    // UDT
    [SboTableDefinition(TordeniaPickListTypeTableFQ.NAME, "Fensanix PickList types.", SboUserTableType.MasterData)]
    // User Defined Object
    [SboUserDefinedObject(TordeniaPickListTypeTableFQ.NAME, "Fensanix PickList types.", CanCreateDefaultForm = true, CanFind = true)]
    public class TordeniaPickListTypeFQ : TordeniaPickListType
    {
        /// <summary>
        /// The field type and subtype here are literals and must agree with TYPE and SUB_TYPE in
        /// TordeniaPickListTypeTableFQ.Columns; the same holds for the next three float properties.
        /// </summary>
        [SboColumnDefinition(TordeniaPickListTypeTableFQ.Columns.MaxVolume.NAME, TordeniaPickListTypeTableFQ.Columns.MaxVolume.DESCR, SboFieldType.Float, TordeniaPickListTypeTableFQ.Columns.MaxVolume.SIZE, SboFieldSubType.Measurement)]
        [SboUserDefinedObjectField(true)]
        public double MaxVolume { get; set; }

        [SboColumnDefinition(TordeniaPickListTypeTableFQ.Columns.WidthInMeter.NAME, TordeniaPickListTypeTableFQ.Columns.WidthInMeter.DESCR, SboFieldType.Float, TordeniaPickListTypeTableFQ.Columns.WidthInMeter.SIZE, SboFieldSubType.Measurement)]
        [SboUserDefinedObjectField(true)]
        public double WidthInMeter { get; set; }

        [SboColumnDefinition(TordeniaPickListTypeTableFQ.Columns.HeightInMeter.NAME, TordeniaPickListTypeTableFQ.Columns.HeightInMeter.DESCR, SboFieldType.Float, TordeniaPickListTypeTableFQ.Columns.HeightInMeter.SIZE, SboFieldSubType.Measurement)]
        [SboUserDefinedObjectField(true)]
        public double HeightInMeter { get; set; }

        [SboColumnDefinition(TordeniaPickListTypeTableFQ.Columns.DepthInMeter.NAME, TordeniaPickListTypeTableFQ.Columns.DepthInMeter.DESCR, SboFieldType.Float, TordeniaPickListTypeTableFQ.Columns.DepthInMeter.SIZE, SboFieldSubType.Measurement)]
        [SboUserDefinedObjectField(true)]
        public double DepthInMeter { get; set; }

        /// <summary>
        /// Numeric column read into an int; like every property here it is marked
        /// SboUserDefinedObjectField(true).
        /// </summary>
        [SboColumnDefinition(TordeniaPickListTypeTableFQ.Columns.NumberOfPlacesInCart.NAME, TordeniaPickListTypeTableFQ.Columns.NumberOfPlacesInCart.DESCR, SboFieldType.Numeric, TordeniaPickListTypeTableFQ.Columns.NumberOfPlacesInCart.SIZE, SboFieldSubType.None)]
        [SboUserDefinedObjectField(true)]
        public int NumberOfPlacesInCart { get; set; }

        /// <summary>
        /// The column is mandatory, one character long, with default "Y". SboBooleanConvertor turns
        /// the stored character into the bool property, so code sees true/false while the table
        /// holds a character.
        /// </summary>
        [SboColumnDefinition(TordeniaPickListTypeTableFQ.Columns.AllowToGroup.NAME, TordeniaPickListTypeTableFQ.Columns.AllowToGroup.DESCR, SboFieldType.Alpha, 1, SboFieldSubType.None, IsMandatory = true, DefaultValue = "Y", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField(true)]
        public bool AllowToGroup { get; set; }

    }
}
