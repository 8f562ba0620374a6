/*
 * Helps read user-defined field values. It maps a sentinel date to null, and it turns an XML node
 * whose children each hold a name, a value and a type into a dictionary of typed values. The
 * dictionary is keyed by name, and each value is converted by the convertor that
 * TordeniaConvertorProvider returns for its type string.
 */
#region UsedNamespaces

using System;
using Fensanix.Foundation.Collections;
using System.Xml;
using SAPbobsCOM;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;

#endregion

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    public class SboUDFValueHelper
    {
        /// <summary>
        /// This date stands for an empty date value, and ToDateTimeNullable reports it as null.
        /// </summary>
        public static readonly DateTime SboNullDateTime = new DateTime(1899, 12, 30);
        private static class Definitions
        {
            public const string NAME = "Name";
            public const string VALUE = "Value";
            public const string TYPE = "Type";
        }

        public static DateTime? ToDateTimeNullable(object udfVal)
        {
            // A null input gives null. Any other input goes through Convert.ToDateTime, which
            // throws for values it cannot convert.
            if (udfVal == null)
                return null;
            DateTime valToDt = Convert.ToDateTime(udfVal);
            if (valToDt == SboNullDateTime)
                return null;
            return valToDt;
        }

        public static TordeniaDictionary<string, object> GetUdfValues(XmlNode lineNode, Foundation.Data.Sbo.SboConnection conn)
        {
            TordeniaConvertorProvider convertorProvider = new TordeniaConvertorProvider(conn);
            TordeniaDictionary<string, object> convertedValues = new TordeniaDictionary<string, object>();
            XmlNode child = lineNode.FirstChild;
            while (child != null)
            {
                // Every child must have Name, Value and Type elements. A missing one makes the
                // indexer return null, and reading InnerText then throws.
                string udfName = child[Definitions.NAME].InnerText;
                string udfValue = child[Definitions.VALUE].InnerText;
                string udfType = child[Definitions.TYPE].InnerText;

                // When a name repeats, the first value is kept and the later ones are skipped.
                if (!convertedValues.ContainsKey(udfName))
                {
                    convertedValues.Add(udfName, convertorProvider.GetConvertor(udfType).ConvertStringToObject(udfValue));
                }
                child = child.NextSibling;
            }
            return convertedValues;
        }

    }
}
