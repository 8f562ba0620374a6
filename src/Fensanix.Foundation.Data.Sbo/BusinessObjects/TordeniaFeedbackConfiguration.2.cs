/*
 * Maps the feedback settings row of the TORDENIA_FBCG user table, with
 * TordeniaFeedbackConfigurationProvider handling its storage. The two date columns may be null.
 * The two flags are read and written through SboBooleanConvertor rather than stored as plain
 * booleans.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Feedback settings stored in the TORDENIA_FBCG user table.
    /// </summary>
    [SboObjectType("TORDENIA_FBCG")]
    [SboTableDefinition("TORDENIA_FBCG")]
    [SboBusinessObject(typeof(TordeniaFeedbackConfigurationProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaFeedbackConfiguration : TordeniaUserTableMasterData
    {
        #region Constructors

        #endregion

        #region Class Members

        /// <summary>
        /// Declared CanBeNull, so a row with no scheduled send time loads as null rather than as a
        /// default date.
        /// </summary>
        [SboColumnDefinition("ScheduledTimeToSendData", CanBeNull = true)]
        public DateTime? ScheduledTimeToSendData { get; set; }

        /// <summary>
        /// The column value passes through SboBooleanConvertor in both directions, so the property
        /// stays a plain Boolean.
        /// </summary>
        [SboColumnDefinition("SendErrorsOnly", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public Boolean SendErrorsOnly { get; set; }

        /// <summary>
        /// Nullable like the scheduled time, so a row where nothing has been sent yet keeps null
        /// here.
        /// </summary>
        [SboColumnDefinition("LastTimeDataWasSent", CanBeNull = true)]
        public DateTime? LastTimeDataWasSent { get; set; }

        /// <summary>
        /// Uses the same SboBooleanConvertor mapping as SendErrorsOnly.
        /// </summary>
        [SboColumnDefinition("UsabilityImprovementProgram", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public Boolean UsabilityImprovementProgram { get; set; }
        #endregion
    }
}
