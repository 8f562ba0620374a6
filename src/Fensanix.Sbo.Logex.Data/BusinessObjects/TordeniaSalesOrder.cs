/*
 * Extends the standard sales order with user-defined U_TORDENIA_* header fields, with its lines
 * typed as TordeniaSalesOrderLine. Each property reads and writes its column through the inherited
 * indexer, keyed by column name, instead of using a backing field. Boolean flags are stored as
 * SboBooleanType Y or N, and the due time is split over three columns: hour, minute and an AM/PM
 * code.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using System;
    using Foundation.Data.Sbo.Attributes;
    using Foundation.Data.Sbo.BusinessObjects;
    using Foundation.Data.Sbo.BusinessObjects.Convertors;
    using Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Foundation.Data.Sbo.BusinessObjects.Generics;
    using Foundation.Utilities;
    using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
    using Providers;

    /// <summary>
    /// Overrides default sales order
    /// </summary>
    [SboBusinessObject(typeof(TordeniaSalesOrderProvider))]
    public class TordeniaSalesOrder : SboSalesOrder<TordeniaSalesOrderLine>
    {
        #region properties

        /// <summary>
        /// Gets or sets is interfaced flag
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_INFC", "Is the order interfaced?", SboFieldType.Alpha, 1,
                    DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsInterfaced
        {
            get
            {
                // Only a stored value equal to SboBooleanType.Y reads as true; N, null or any
                // other stored value reads as false.
                return SboBooleanType.Y.Equals(this["U_TORDENIA_INFC"]);
            }
            set
            {
                this["U_TORDENIA_INFC"] = value ? SboBooleanType.Y : SboBooleanType.N;
            }
        }

        /// <summary>
        /// Gets or sets return date
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_REDA", "Return date", SboFieldType.Date, CanBeNull = true)]
        public DateTime? ReturnDate
        {
            get
            {
                // The type test makes an empty or non-date column read as null, rather than as
                // DateTime.MinValue, which Convert.ToDateTime returns for null.
                if (this["U_TORDENIA_REDA"] is DateTime)
                {
                    return Convert.ToDateTime(this["U_TORDENIA_REDA"]);
                }
                return null;
            }

            set
            {
                // A null value is stored as is, matching CanBeNull = true on the column.
                this["U_TORDENIA_REDA"] = value;
            }
        }

        /// <summary>
        /// Gets or sets flag Is sample order
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_ISMP", "Is sample order?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsSampleOrder
        {
            get
            {
                return SboBooleanType.Y.Equals(this["U_TORDENIA_ISMP"]);
            }
            set
            {
                this["U_TORDENIA_ISMP"] = value ? SboBooleanType.Y : SboBooleanType.N;
            }
        }

        /// <summary>
        /// Gets or sets the pick list type
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_PLTY", "Tordenia pick list type", SboFieldType.Alpha, 50, LinkedTable = "@TORDENIA_PLTY")]
        public string PickListType
        {
            get
            {
                // Convert.ToString turns an unset (null) column into an empty string, so this
                // getter never returns null.
                return Convert.ToString(this["U_TORDENIA_PLTY"]);
            }

            set
            {
                this["U_TORDENIA_PLTY"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the due date hour
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_DDTH", "Due date - hour", SboFieldType.Numeric, 11)]
        public int DocDueDateHour
        {
            get
            {
                // An unset column reads as 0, since Convert.ToInt32 returns 0 for null; a
                // non-numeric stored value makes it throw.
                return Convert.ToInt32(this["U_TORDENIA_DDTH"]);
            }

            set
            {
                this["U_TORDENIA_DDTH"] = value;
            }
        }


        /// <summary>
        /// Gets or sets the due date minute
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_DDTM", "Due date - minute", SboFieldType.Numeric, 11)]
        public int DocDueDateMinute
        {
            get
            {
                return Convert.ToInt32(this["U_TORDENIA_DDTM"]);
            }

            set
            {
                this["U_TORDENIA_DDTM"] = value;
            }
        }


        /// <summary>
        /// Gets or sets the due date AM/PM
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_DDTA", "Due date - AM/PM", SboFieldType.Alpha, 2, SboBOColumnConverterType = typeof(TordeniaAMPMConvertor))]
        public AMPMTypes DocDueDateAMPM
        {
            get
            {
                // The same TordeniaAMPMConvertor named on the column attribute is used here; the
                // cast requires the convertor to return an AMPMTypes value for the stored code, or
                // the getter throws.
                return (AMPMTypes)new TordeniaAMPMConvertor().ConvertColumnToBOProperty(this["U_TORDENIA_DDTA"]);
            }

            set
            {
                // A new convertor is created on each set, as in the getter; the result is stored
                // as a string because the column is Alpha with length 2.
                TordeniaAMPMConvertor convertor = new TordeniaAMPMConvertor();
                this["U_TORDENIA_DDTA"] = Convert.ToString(convertor.ConvertBOPropertyToColumn(value));
            }
        }
        #endregion
    }
}
