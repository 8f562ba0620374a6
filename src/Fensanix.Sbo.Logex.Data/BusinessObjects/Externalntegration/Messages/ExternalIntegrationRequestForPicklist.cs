/*
 * Data-contract request messages exchanged with the external integration, one class per kind of
 * request, each inheriting the window handle and message type from ExternalMessageBase. Every
 * field carries DataMember, so each one travels when a message is serialized. Filters arrive as
 * From/To string pairs, lists of item groups or warehouses, and nullable dates or keys. The
 * nullable fields let a request carry no value for that filter.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.Generators;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Externalntegration.Messages
{
	[DataContract]
	public class ExternalIntegrationRequestForPicklistProposalManager : ExternalMessageBase
	{
		/// <summary>
		/// DocumentType reuses the options type nested in PicklistProposalManagerController, so its
		/// serialized values follow that type's definition.
		/// </summary>
		[DataMember]
		public Fensanix.Sbo.Logex.Data.Generators.PicklistProposalManagerController.PicklistProposalManagerOptions DocumentType;
		[DataMember]
		public string CustomerFrom;
		[DataMember]
		public string CustomerTo;
		[DataMember]
		public string SboWarehouse;
		[DataMember]
		public string ItemCodeFrom;
		[DataMember]
		public string ItemCodeTo;
		[DataMember]
		public List<int> ItemGroups;
		[DataMember]
		public DateTime? DueDateTo;
	}

	/// <summary>
	/// The picklist and picklist proposal requests carry the same two fields, so they are told
	/// apart by their type rather than by their contents.
	/// </summary>
	[DataContract]
	public class ExternalIntegrationRequestForPicklist : ExternalMessageBase
	{
		[DataMember]
		public ArchiveUse? ArchiveUse;
		[DataMember]
		public int DocEntry;
	}

	[DataContract]
	public class ExternalIntegrationRequestForPicklistProposal : ExternalMessageBase
	{
		[DataMember]
		public ArchiveUse? ArchiveUse;
		[DataMember]
		public int DocEntry;
	}

	[DataContract]
	public class ExternalIntegrationRequestForLockedQuantity : ExternalMessageBase
	{
		[DataMember]
		public string ItemCode;
		/// <summary>
		/// DocEntry is nullable here, unlike in the picklist requests, so a request can be sent
		/// without a document entry.
		/// </summary>
		[DataMember]
		public int? DocEntry;
		[DataMember]
		public string ObjectType;
	}
	
	[DataContract]
	public class ExternalIntegrationRequestForGeneratedPicklistProposal : ExternalMessageBase
	{
		[DataMember]
		public bool IsForOverview;
		[DataMember]
		public ArchiveUse? ArchiveUse;
		[DataMember]
		public List<int> PicklistProposals;
		[DataMember]
		public List<int> Picklists;
	}

	[DataContract]
	public class ExternalIntegrationRequestForOse : ExternalMessageBase
	{
		[DataMember]
		public string StorageLocation;
	}

	[DataContract]
	public class ExternalIntegrationRequestForTraceability : ExternalMessageBase
	{
		[DataMember]
		public string ItemCode;
		[DataMember]
		public string Barcode;
		[DataMember]
		public string SerialNumber;
		[DataMember]
		public string BatchNumber;
		[DataMember]
		public string BatchNumber2;
		[DataMember]
		public string ProductionLineCode;
		[DataMember]
		public DateTime? DateFrom;
		[DataMember]
		public DateTime? DateTo;
		[DataMember]
		public bool IsBackwards;
		[DataMember]
		public List<int> ItemGroups;
		[DataMember]
		public List<string> SboWarehouses;
	}
}
