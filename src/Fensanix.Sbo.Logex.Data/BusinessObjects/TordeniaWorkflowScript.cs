/*
 * Declares two workflow business objects on TordeniaWorkflowBase. Attributes bind each one to its
 * own object type, user table and provider: TordeniaWorkflowScriptProvider or
 * TordeniaWorkflowWwfProvider. TordeniaWorkflowScript adds nothing to the base, while
 * TordeniaWorkflowWwf adds TypeName.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	/// <summary>
	/// Workflow script.
	/// </summary>
	[SboObjectType("TORDENIA_WFSC")]
	[SboTableDefinition("TORDENIA_WFSC")]
	[SboBusinessObject(typeof(TordeniaWorkflowScriptProvider), true)]
	public class TordeniaWorkflowScript : TordeniaWorkflowBase
	{
		public TordeniaWorkflowScript()
        { }
    }

	/// <summary>
	/// Workflow window.
	/// </summary>
	[SboObjectType("TORDENIA_WFWW")]
	[SboTableDefinition("TORDENIA_WFWW")]
	[SboBusinessObject(typeof(TordeniaWorkflowWwfProvider), true)]
	public class TordeniaWorkflowWwf : TordeniaWorkflowBase
	{
		/// <summary>
		/// Holds TypeName directly in this object instead of going through a column indexer; the
		/// CanBeNull = false attribute applies to the property below.
		/// </summary>
		private string m_typeName;
		[SboColumnDefinition("TypeName", CanBeNull = false)]

		public string TypeName
		{
			get
			{
				return m_typeName;
			}
			set
			{
				m_typeName = value;
			}
		}

		/// <summary>
		/// Only TypeName is added to what TordeniaWorkflowBase holds.
		/// </summary>
		public TordeniaWorkflowWwf()
		{ }
	}
}
