using System;
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	/// <summary>
	/// Feedback settings kept in user table TORDENIA_FBCG. Both times may be null in the table,
	/// meaning not set. Both flags are mapped through SboBooleanConvertor.
	/// </summary>
	[SboObjectType("TORDENIA_FBCG")]
	[SboTableDefinition("TORDENIA_FBCG")]
	[SboBusinessObject(typeof(TordeniaFeedbackConfigurationProvider), true, TordeniaBoStyleVersion = 2)]
	public class TordeniaFeedbackConfiguration : TordeniaUserTableMasterData
	{
		/// <summary>
		/// Gets or sets ScheduledTimeToSendData
		/// </summary>
		[SboColumnDefinition("ScheduledTimeToSendData", CanBeNull = true)]
		public DateTime? ScheduledTimeToSendData { get; set; }
		/// <summary>
		/// Gets or sets SendErrorsOnly
		/// </summary>
		[SboColumnDefinition("SendErrorsOnly", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool SendErrorsOnly { get; set; }
		/// <summary>
		/// Gets or sets LastTimeDataWasSent
		/// </summary>
		[SboColumnDefinition("LastTimeDataWasSent", CanBeNull = true)]
		public DateTime? LastTimeDataWasSent { get; set; }
		/// <summary>
		/// Gets or sets UsabilityImprovementProgram
		/// </summary>
		[SboColumnDefinition("UsabilityImprovementProgram", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool UsabilityImprovementProgram { get; set; }
	}
}
