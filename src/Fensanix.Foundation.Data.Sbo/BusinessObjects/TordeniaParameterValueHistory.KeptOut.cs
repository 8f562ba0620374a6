using System;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Same columns, constructors and behaviour as TordeniaParameterValue, but mapped onto its own table
    /// and provider. The constructor arguments pass straight to the base constructor.
    /// </summary>
    [Serializable]
    [SboObjectType("TORDENIA_PAVH")]
    [SboTableDefinition("TORDENIA_PAVH")]
    [SboBusinessObject(typeof(TordeniaParameterValueHistoryProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaParameterValueHistory : TordeniaParameterValue
    {
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaParameterValueHistory() : base() { }
        public TordeniaParameterValueHistory(string parameterCode, string generalParameterCode, object value, string parameterSet = null) : base(parameterCode, generalParameterCode, value, parameterSet) { }
    }
}
