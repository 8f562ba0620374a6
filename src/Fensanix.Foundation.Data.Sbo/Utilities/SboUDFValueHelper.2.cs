/*
 * Converts user-defined field values: it maps the fixed date 1899-12-30 to null, and it rebuilds a
 * name-to-value dictionary from an XML list of fields, turning each value back into an object with
 * a converter chosen by its stored type name.
 */
#region Using

using System;
using System.Xml;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;

#endregion

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    public class SboUDFValueHelper
    {
        /// <summary>
        /// The date treated as "no date". Only an exact match counts, midnight included, so
        /// 1899-12-30 10:00 is returned as a value.
        /// </summary>
        public static readonly DateTime SboNullDateTime = new DateTime(1899, 12, 30);

        public static DateTime? ToDateTimeNullable(object udfVal)
        {
            if (udfVal == null)
            {
                return null;
            }

            DateTime udfValueConverted = Convert.ToDateTime(udfVal);
            if (udfValueConverted == SboUDFValueHelper.SboNullDateTime)
            {
                return null;
            }

            return udfValueConverted;
        }

        #region Helper methods

        public static TordeniaDictionary<string, object> GetUdfValues(XmlNode lineNode, SboConnection conn)
        {
            TordeniaConvertorProvider convProv = new TordeniaConvertorProvider(conn);
            TordeniaDictionary<string, object> objectValue = new TordeniaDictionary<string, object>();
            // Each child of lineNode must have Name, Value and Type child elements; if one is
            // missing, the indexer returns null and reading InnerText throws.
            for (XmlNode fieldNode = lineNode.FirstChild; fieldNode != null; fieldNode = fieldNode.NextSibling)
            {
                string name = fieldNode[Definitions.NAME].InnerText;
                string value = fieldNode[Definitions.VALUE].InnerText;
                string type = fieldNode[Definitions.TYPE].InnerText;

                // For a repeated name, the first occurrence is kept and later ones are skipped.
                if (!objectValue.ContainsKey(name))
                {
                    //deserialize
                    objectValue.Add(name, convProv.GetConvertor(type).ConvertStringToObject(value));
                }
            }

            return objectValue;
        }

        #endregion

        #region Private Definitions

        private static class Definitions
        {
            //<UDFs>
            public const string NAME = "Name";
            public const string VALUE = "Value";
            public const string TYPE = "Type";
        }

        #endregion
    }
}
