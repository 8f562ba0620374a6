/*
 * Gives typed access to the code, name, type and extension type code of each extension row in a
 * recordset. The column keys are literal strings that must equal the column names the selecting
 * query returns.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.ViewObjects
{
    /// <summary>
    /// The extensions of one extension type (TORDENIA_EXTE), as SboCommands.GetQueryGetAllExtensionsOfTypeLocalized selects them.
    /// </summary>
    public class TordeniaExtensionView
        : SboRecordsetWrapper
    {
        public TordeniaExtensionView() { }

        public string Code
        {
            // A null value reads as an empty string, and the key must match the query's column
            // exactly.
            get { return Convert.ToString(this["Code"], CultureInfo.InvariantCulture); }
        }

        public string Name
        {
            get { return Convert.ToString(this["Name"], CultureInfo.InvariantCulture); }
        }

        public string Type
        {
            get { return Convert.ToString(this["Type"], CultureInfo.InvariantCulture); }
        }

        public string ExtensionTypeCode
        {
            get { return Convert.ToString(this["ExtensionTypeCode"], CultureInfo.InvariantCulture); }
        }
    }
}
