using System;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.ViewObjects
{
    /// <summary>
    /// The keys of all history configurations (TORDENIA_HCOH), as SboCommands.GetQueryGetAllHistoryConfigs selects them.
    /// </summary>
    public class TordeniaGetAllHistoryConfigsView
        : SboRecordsetWrapper
    {
        public TordeniaGetAllHistoryConfigsView() { }

        public int InternalKey
        {
            get { return Convert.ToInt32(this["InternalKey"], CultureInfo.InvariantCulture); }
        }
    }
}
