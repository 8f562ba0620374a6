using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// A parameter value record stored in TORDENIA_PAVH, with the same fields and constructors as
    /// TordeniaParameterValue.
    /// </summary>
    [Serializable]
	[SboObjectType("TORDENIA_PAVH")]
	[SboTableDefinition("TORDENIA_PAVH")]
	[SboBusinessObject(typeof(TordeniaParameterValueHistoryProvider), true, TordeniaBoStyleVersion = 2)]
	public class TordeniaParameterValueHistory : TordeniaParameterValue
	{
        //..Log
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        #region Constructors

        /// <summary>
        /// Ctor for Business Object instantiation
        /// </summary>
        public TordeniaParameterValueHistory()
        {
        }

        /// <summary>
        /// All values are passed to the base constructor; the parameter set is optional and
        /// defaults to null.
        /// </summary>
        public TordeniaParameterValueHistory(string parameterCode, string generalParameterCode, object value, string parameterSet = null) : base(parameterCode, generalParameterCode, value, parameterSet)
        {
        }
        #endregion
	}
}
