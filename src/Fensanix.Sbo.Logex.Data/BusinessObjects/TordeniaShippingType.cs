namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using System;
    using System.ComponentModel;
    using Fensanix.Sbo.Logex.Data.Providers;

    /// <summary>
    /// Defines shipping types.
    /// </summary>
    [SboBusinessObject(typeof(TordeniaShippingTypeProvider), false)]
    public class TordeniaShippingType : SboShippingType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaShippingType"/> class.
        /// </summary>
        [CLSCompliant(false)]
        protected internal TordeniaShippingType(SAPbobsCOM.IShippingTypes st)
            : base(st) { }
        
        /// <summary>
        /// Gets or sets a value indicating whether automatic shipping is allowed or not.
        /// </summary>
        [Description("Indicates whether this shipping type is for automatic shipping.")]
        [SboColumnDefinition("U_TORDENIA_AUSH"
                            , "Automatic shipping?"
                            , SboFieldType.Alpha
                            , 1
                            , DefaultValue = "N"
                            , SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AutomaticShipping
        {
            // Like every flag in this class, only an exact "Y" reads as true; anything else,
            // including null, reads as false.
            get { return "Y".Equals(this["U_TORDENIA_AUSH"]) ? true : false; }
            set { this["U_TORDENIA_AUSH"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to mail a report on document add.
        /// </summary>
        [Description("Indicates whether to mail a report on document add.")]
        [SboColumnDefinition("U_TORDENIA_MailReportOD"
                            , "Mail report on document add"
                            , SboFieldType.Alpha
                            , 1
                            , DefaultValue = "N"
                            , SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool MailReportOnDoc
        {
            // The column name is longer than the other flags' four-letter codes, so it must be
            // kept exactly in sync with the getter and setter.
            get { return "Y".Equals(this["U_TORDENIA_MailReportOD"]) ? true : false; }
            set { this["U_TORDENIA_MailReportOD"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether customer will come to collect his items.
        /// </summary>
        [Description("Indicates whether this shipping type indicates the customer is coming to collect the goods.")]
        [SboColumnDefinition("U_TORDENIA_CUCO"
                            , "Is the customer coming to collect goods?"
                            , SboFieldType.Alpha
                            , 1
                            , DefaultValue = "N"
                            , SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool CustomerCollect
        {
            get { return "Y".Equals(this["U_TORDENIA_CUCO"]) ? true : false; }
            set { this["U_TORDENIA_CUCO"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether invoicing is done automatic or not.
        /// </summary>
        [Description("Indicates whether this shipping type is for automatic invoicing.")]
        [SboColumnDefinition("U_TORDENIA_AUIN"
                            , "Automatic invoicing?"
                            , SboFieldType.Alpha
                            , 1
                            , DefaultValue = "N"
                            , SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AutomaticInvoicing
        {
            get { return "Y".Equals(this["U_TORDENIA_AUIN"]) ? true : false; }
            set { this["U_TORDENIA_AUIN"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether license plate should be asked during shipping.
        /// </summary>
        [Description("Indicates when using this shipping type a license plate should be asked during shipping.")]
        [SboColumnDefinition("U_TORDENIA_ALIP"
                            , "Ask license plate during shipping?"
                            , SboFieldType.Alpha
                            , 1
                            , DefaultValue = "N"
                            , SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AskLicensePlateDuringShipping
        {
            get { return "Y".Equals(this["U_TORDENIA_ALIP"]) ? true : false; }
            set { this["U_TORDENIA_ALIP"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether driver name should be asked during shipping.
        /// </summary>
        [Description("Indicates when using this shipping type a driver name should be asked during shipping.")]
        [SboColumnDefinition("U_TORDENIA_ADRN"
                            , "Ask driver name during shipping?"
                            , SboFieldType.Alpha
                            , 1
                            , DefaultValue = "N"
                            , SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AskDriverNameDuringShipping
        {
            get { return "Y".Equals(this["U_TORDENIA_ADRN"]) ? true : false; }
            set { this["U_TORDENIA_ADRN"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether trailer number should be asked during shipping.
        /// </summary>
        [Description("Indicates when using this shipping type a trailer number should be asked during shipping.")]
        [SboColumnDefinition("U_TORDENIA_ATLN"
                            , "Ask trailer number during shipping?"
                            , SboFieldType.Alpha
                            , 1
                            , DefaultValue = "N"
                            , SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AskTrailerNumberDuringShipping
        {
            get { return "Y".Equals(this["U_TORDENIA_ATLN"]) ? true : false; }
            set { this["U_TORDENIA_ATLN"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether track number should be asked during shipping.
        /// </summary>
        [Description("Indicates when using this shipping type a tracknumber should be asked during shipping.")]
        [SboColumnDefinition("U_TORDENIA_ATNR"
                            , "Ask tracking number during shipping?"
                            , SboFieldType.Alpha
                            , 1
                            , DefaultValue = "N"
                            , SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AskTrackNumberDuringShipping
        {
            get { return "Y".Equals(this["U_TORDENIA_ATNR"]) ? true : false; }
            set { this["U_TORDENIA_ATNR"] = value ? "Y" : "N"; }
        }

    }

}
