/*
 * Data contract reply that adds a status, a list of proposal entry numbers and an error message to
 * CreatePicklistProposalRequest, each marked as a data member.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.BeasIntegration
{
	[System.Runtime.Serialization.DataContractAttribute]
	public class CreatePicklistProposalReply : CreatePicklistProposalRequest
	{
		[System.Runtime.Serialization.DataMemberAttribute]
		public BeasReplyStatus Status;

		[System.Runtime.Serialization.DataMemberAttribute]
		public System.Collections.Generic.List<int> ProposalEntries;

		[System.Runtime.Serialization.DataMemberAttribute]
		public string ErrorMessage;
	}
}
