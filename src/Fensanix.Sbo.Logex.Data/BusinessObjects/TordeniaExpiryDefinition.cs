namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using System;
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

    /// <summary>
    /// Represents an expiry definition.
    /// </summary>
    [SboTableDefinition("@TORDENIA_EXDE"
                        , "Expiry definitions."
                        , SboUserTableType.MasterData
                        )]
    [SboUserDefinedObject("@TORDENIA_EXDE"
                            , "Expiry definitions."
                            , CanCreateDefaultForm = true
                            , CanFind = true
                            )]
    public class TordeniaExpiryDefinition
    {
        /// <summary>
        /// Gets or sets the expiry definition code.
        /// </summary>
        [SboColumnDefinition("Code", "Expiry definition code", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public String Code
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        [SboColumnDefinition("Name", "Expiry definition name", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public String Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the number of days.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_DAYS", "Days", SboFieldType.Numeric)]
        [SboUserDefinedObjectField(true)]
        public Int32 Days
        {
            // Days, Months and Years are separate offsets; 0 in all three means no offset from
            // these fields.
            get
            { return this.m_days; }
            set
            { this.m_days = value; }
        }
        Int32 m_days;

        /// <summary>
        /// Gets or sets the number of months.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_MONT", "Months", SboFieldType.Numeric)]
        [SboUserDefinedObjectField(true)]
        public Int32 Months
        {
            get
            { return this.m_months; }
            set
            { this.m_months = value; }
        }
        Int32 m_months;

        /// <summary>
        /// Gets or sets the number of years.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_YEAR", "Years", SboFieldType.Numeric)]
        [SboUserDefinedObjectField(true)]
        public Int32 Years
        {
            get
            { return this.m_years; }
            set { this.m_years = value; }
        }
        Int32 m_years;

        /// <summary>
        /// Gets or sets whether or not expire at the end of the month.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_ENDM", "Expire at the end of the month", SboFieldType.Alpha, SboBOColumnConverterType = typeof(SboBooleanConvertor)
                            , DefaultValue = "N", FieldSize = 1)]
        [SboUserDefinedObjectField(true)]
        public Boolean ExpireAtEndOfMonth
        {
            get
            { return this.m_expireAtEndOfMonth; }
            set
            { this.m_expireAtEndOfMonth = value; }
        }
        Boolean m_expireAtEndOfMonth;
    }
}
