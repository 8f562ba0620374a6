/*
 * Shared data-contract header for external integration messages, giving each derived message a
 * window handle and message type.
 */
using System.Runtime.Serialization;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Externalntegration
{
	[DataContract]
	public class ExternalMessageBase
	{
		[DataMember]
		public int WindowHandle;
		[DataMember]
		public ExternalMessageTypes MessageType;

		public ExternalMessageBase()
		{
		}
	}
}
