using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	/// <summary>
	/// Stored feedback data, kept as XML text in user table TORDENIA_FEBA under an internal key
	/// instead of a code.
	/// </summary>
	[SboObjectType("TORDENIA_FEBA")]
	[SboTableDefinition("TORDENIA_FEBA")]
	[SboBusinessObject(typeof(TordeniaFeedbackProvider), true, TordeniaBoStyleVersion=2)]
	public class TordeniaFeedback : TordeniaDataInternalKey
	{
		/// <summary>
		/// Gets or sets XmlData
		/// </summary>
		[SboColumnDefinition("XmlData", FieldSize = -1)]
		public string XmlData { get; set; }
	}
}
