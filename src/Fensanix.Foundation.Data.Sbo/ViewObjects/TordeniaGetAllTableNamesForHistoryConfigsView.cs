using System;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.ViewObjects
{
    /// <summary>
    /// The tables a history configuration can be made for, as SboCommands.GetQueryGetAllTableNamesForHistoryConfig selects them.
    /// </summary>
    public class TordeniaGetAllTableNamesForHistoryConfigsView
        : SboRecordsetWrapper
    {
        public TordeniaGetAllTableNamesForHistoryConfigsView() { }

        public string TableName
        {
            get { return Convert.ToString(this["TableName"], CultureInfo.InvariantCulture); }
        }

        public string TableDescription
        {
            get { return Convert.ToString(this["TableDescription"], CultureInfo.InvariantCulture); }
        }
    }
}
