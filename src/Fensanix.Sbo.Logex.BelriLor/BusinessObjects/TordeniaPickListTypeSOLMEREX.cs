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
      SboUserTableType.MasterData
  )]
    [SboUserDefinedObject("@TORDENIA_PLTY", "Fensanix PickList types.", CanCreateDefaultForm = true, CanFind = true)]
    public class TordeniaPickListTypeSOLMEREX : TordeniaPickListType
    {
        #region Monday

        /// <summary>
        /// Gets or sets the value of the Monday property.
        /// </summary>
        [SboColumnDefinition(
            "U_TORDENIA_SOLMEREX_MON",
            "Monday",
            SboFieldType.Alpha,
            1,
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
            "U_TORDENIA_SOLMEREX_TUE",
            "Tuesday",
            SboFieldType.Alpha,
            1,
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
            "U_TORDENIA_SOLMEREX_WED",
            "Wednesday",
            SboFieldType.Alpha,
            1,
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
            "U_TORDENIA_SOLMEREX_THU",
            "Thursday",
            SboFieldType.Alpha,
            1,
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
            "U_TORDENIA_SOLMEREX_FRI",
            "Friday",
            SboFieldType.Alpha,
            1,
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
            "U_TORDENIA_SOLMEREX_SAT",
            "Saturday",
            SboFieldType.Alpha,
            1,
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
            "U_TORDENIA_SOLMEREX_SUN",
            "Sunday",
            SboFieldType.Alpha,
            1,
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
    "U_TORDENIA_SOLMEREX_APLC",
    "Auto pick list creation?",
    SboFieldType.Alpha,
    1,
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
            "U_TORDENIA_SOLMEREX_MWV",
            "Minimum wave value",
            SboFieldType.Float,
            11,
            SboFieldSubType.Price
             )]
        [SboUserDefinedObjectField]
        public Double MinimumWaveValue { get; set; }
        #endregion
        #region PriorityCodeOfLinkedTable

        /// <summary>
        /// Gets or sets the value of the  PriorityCodeOfLinkedTable property.
        /// </summary>
        [SboColumnDefinition(
    "U_TORDENIA_SOLMEREX_PRIO",
    "Priority",
    SboFieldType.Alpha,
    30,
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
   "U_TORDENIA_SOLMEREX_DCSS",
   "Double check SSCC?",
   SboFieldType.Alpha,
   1,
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
            "U_TORDENIA_SOLMEREX_UFEZ",
            "Use for export zone?",
            SboFieldType.Alpha,
            1,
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
            "U_TORDENIA_SOLMEREX_UFSZ",
            "Use for special operations zone?",
            SboFieldType.Alpha,
            1,
            SboBOColumnConverterType = typeof(SboBooleanConvertor),
            IsMandatory = true,
            DefaultValue = "N"         
            )]
        [SboUserDefinedObjectField]
        public Boolean UseForSpecialOperationsZone { get; set; }
        #endregion

    
    }
}
