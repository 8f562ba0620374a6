using System;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using Fensanix.Sbo.Logex.Data.BusinessObjects;

    /// <summary>
    /// Extends pick list types with weekday, wave, priority and zone settings.
    /// </summary>
    [SboTableDefinition(
      "@TORDENIA_PLTY",
      "Fensanix PickList types.",
      SboUserTableType.BO_MasterData
  )]
    [SboUserDefinedObject("@TORDENIA_PLTY", "Fensanix PickList types.", CanCreateDefaultForm = true, CanFind = true)]
    public class TordeniaPickListTypeSOLMEREX : TordeniaPickListType
    {
        #region Monday

        /// <summary>
        /// Gets or sets the value of the Monday property.
        /// </summary>
        [SboColumnDefinition(
            Key = "U_TORDENIA_SOLMEREX_MON",
            Descr = "Monday",
            Type = SboFieldType.st_Alpha,
            Size = 1,
            SboBOColumnConverterType = typeof(SboBooleanConvertor)
            )]
        [SboUserDefinedObjectField]
        public Boolean Monday { get; set; }
        #endregion

        #region Tuesday

        /// <summary>
        /// Gets or sets the value of the Tuesday property.
        /// </summary>
        [SboColumnDefinition(
            Key = "U_TORDENIA_SOLMEREX_TUE",
            Descr = "Tuesday",
            Type = SboFieldType.st_Alpha,
            Size = 1,
            SboBOColumnConverterType = typeof(SboBooleanConvertor)
            )]
        [SboUserDefinedObjectField]
        public Boolean Tuesday { get; set; }

        #endregion

        #region Wednesday
        /// <summary>
        /// Gets or sets the value of the Wednesday property.
        /// </summary>
        [SboColumnDefinition(
            Key = "U_TORDENIA_SOLMEREX_WED",
            Descr = "Wednesday",
            Type = SboFieldType.st_Alpha,
            Size = 1,
            SboBOColumnConverterType = typeof(SboBooleanConvertor)
            )]
        [SboUserDefinedObjectField]
        public Boolean Wednesday { get; set; }

        #endregion

        #region Thursday

        /// <summary>
        /// Gets or sets the value of the Thursday property.
        /// </summary>
        [SboColumnDefinition(
            Key = "U_TORDENIA_SOLMEREX_THU",
            Descr = "Thursday",
            Type = SboFieldType.st_Alpha,
            Size = 1,
            SboBOColumnConverterType = typeof(SboBooleanConvertor)
            )]
        [SboUserDefinedObjectField]
        public Boolean Thursday { get; set; }

        #endregion
        #region Friday

        /// <summary>
        /// Gets or sets the value of the Friday property.
        /// </summary>
        [SboColumnDefinition(
            Key = "U_TORDENIA_SOLMEREX_FRI",
            Descr = "Friday",
            Type = SboFieldType.st_Alpha,
            Size = 1,
            SboBOColumnConverterType = typeof(SboBooleanConvertor)
            )]
        [SboUserDefinedObjectField]
        public Boolean Friday { get; set; }

        #endregion

        #region Saturday

        /// <summary>
        /// Gets or sets the value of the Saturday property.
        /// </summary>
        [SboColumnDefinition(
            Key = "U_TORDENIA_SOLMEREX_SAT",
            Descr = "Saturday",
            Type = SboFieldType.st_Alpha,
            Size = 1,
            SboBOColumnConverterType = typeof(SboBooleanConvertor)
            )]
        [SboUserDefinedObjectField]
        public Boolean Saturday { get; set; }

        #endregion

        #region Sunday

        /// <summary>
        /// Gets or sets the value of the Sunday property.
        /// </summary>
        [SboColumnDefinition(
            Key = "U_TORDENIA_SOLMEREX_SUN",
            Descr = "Sunday",
            Type = SboFieldType.st_Alpha,
            Size = 1,
            SboBOColumnConverterType = typeof(SboBooleanConvertor)
            )]
        [SboUserDefinedObjectField]
        public Boolean Sunday { get; set; }

        #endregion
        #region AutoPickListCreation
        /// <summary>
        /// Gets or sets the value of the  AutoPickListCreation property.
        /// </summary>
        [SboColumnDefinition(
    Key = "U_TORDENIA_SOLMEREX_APLC",
    Descr = "Auto pick list creation?",
    Type = SboFieldType.st_Alpha,
    Size = 1,
    SboBOColumnConverterType = typeof(SboBooleanConvertor)
    )]
        [SboUserDefinedObjectField]
        public Boolean AutoPickListCreation { get; set; }
        #endregion
        #region Minimum Wave Value

        /// <summary>
        /// Gets or sets the value of the Minimum Wave Value property.
        /// </summary>
        [SboColumnDefinition(
            Key = "U_TORDENIA_SOLMEREX_MWV",
            Descr = "Minimum wave value",
            Type = SboFieldType.st_Float,
            Size = 11,
            SubType = SboFieldSubType.st_Price
             )]
        [SboUserDefinedObjectField]
        public Double MinimumWaveValue { get; set; }
        #endregion
        #region PriorityCodeOfLinkedTable

        /// <summary>
        /// Gets or sets the value of the  PriorityCodeOfLinkedTable property.
        /// </summary>
        [SboColumnDefinition(
    Key = "U_TORDENIA_SOLMEREX_PRIO",
    Descr = "Priority",
    Type = SboFieldType.st_Alpha,
    Size = 30,
    LinkedTable = "@TORDENIA_PRIO"
    )]
        [SboUserDefinedObjectField]
        public string Priority { get; set; }
        #endregion
        #region Double check sscc
        /// <summary>
        /// When this is set, shipments of this pick list type go through SSCC double-check records.
        /// </summary>
        [SboColumnDefinition(
   Key = "U_TORDENIA_SOLMEREX_DCSS",
   Descr = "Double check SSCC?",
   Type = SboFieldType.st_Alpha,
   Size = 1,
   SboBOColumnConverterType = typeof(SboBooleanConvertor)
   )]
        [SboUserDefinedObjectField]
        public Boolean DoubleCheckSSCC { get; set; }
        #endregion

        #region Easy WMS

        /// <summary>
        /// Gets or sets the value of the Use For Export Zone property.
        /// </summary>
        [SboColumnDefinition(
            Key = "U_TORDENIA_SOLMEREX_UFEZ",
            Descr = "Use for export zone?",
            Type = SboFieldType.st_Alpha,
            Size = 1,
            SboBOColumnConverterType = typeof(SboBooleanConvertor)
            )]
        [SboUserDefinedObjectField]
        public Boolean UseForExportZone { get; set; }
        #endregion

        #region Easy WMS

        /// <summary>
        /// Gets or sets the value of the Use For Special Operations Zone property.
        /// </summary>
        [SboColumnDefinition(
            Key = "U_TORDENIA_SOLMEREX_UFSZ",
            Descr = "Use for special operations zone?",
            Type = SboFieldType.st_Alpha,
            Size = 1,
            SboBOColumnConverterType = typeof(SboBooleanConvertor),
            IsMandatory = true,
            DefaultValue = "N"         
            )]
        [SboUserDefinedObjectField]
        public Boolean UseForSpecialOperationsZone { get; set; }
        #endregion

    
    }
}
