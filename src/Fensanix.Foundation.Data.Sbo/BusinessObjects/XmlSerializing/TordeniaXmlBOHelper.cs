/*
 * Prepares values for XML. It formats dates as eight-digit strings and strips characters that XML
 * cannot hold, both from single strings and from the string properties of whole object graphs. It
 * also writes a dictionary of values into an XElement, running every non-date value through the
 * same string stripping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;

using System.Xml.Linq;

using Fensanix.Foundation.Collections;
using System.Collections;


namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    public static class TordeniaXmlBOHelper
    {
        /// <summary>
        /// Keeps only the date part, as year, month and day with no separators; the time of day is
        /// dropped.
        /// </summary>
        public static string DateAsString(DateTime date)
        {
            return date.ToString("yyyyMMdd");
        }
        

        /// <summary>
        /// Removes invalid XML chars
        /// </summary>
        /// <remarks>
        /// http://www.w3.org/TR/xml/#char
        /// #x9 | #xA | #xD | [#x20-#xD7FF] | [#xE000-#xFFFD] | [#x10000-#x10FFFF]
        /// </remarks>
        public static void RemoveInvalidXmlCharactersInProperties(object obj)
        {
            if (obj == null)
                return;

            // Walks every public property by reflection and recurses into lists and into
            // properties whose type comes from the same assembly as obj's type; only writable
            // string properties are rewritten in place. Example: Notes holding "a", U+0001, "b"
            // ends as "ab".
            Type type = obj.GetType();
            foreach (PropertyInfo propertyInfo in type.GetProperties())
            {
                if (propertyInfo.PropertyType == typeof(object))
                    continue;

                object propertyValue = propertyInfo.GetValue(obj);

                // A list property is never replaced itself; each item is cleaned in turn, and a
                // null item stops at the null check at the top.
                IList listProperty = propertyValue as IList;
                if (listProperty != null)
                {
                    foreach (object item in listProperty)
                        RemoveInvalidXmlCharactersInProperties(item);
                }
                else if (propertyInfo.PropertyType.Assembly == type.Assembly)
                {
                    RemoveInvalidXmlCharactersInProperties(propertyValue);
                }
                else if (propertyInfo.PropertyType == typeof(String) && propertyValue != null && propertyInfo.CanWrite)
                {
                    propertyInfo.SetValue(obj, RemoveInvalidXmlCharactersInString(propertyValue.ToString()));
                }
            }
        }

        /// <summary>
        /// Removes invalid XML chars
        /// </summary>
        /// <remarks>
        /// http://www.w3.org/TR/xml/#char
        /// #x9 | #xA | #xD | [#x20-#xD7FF] | [#xE000-#xFFFD] | [#x10000-#x10FFFF]
        /// </remarks>
        public static string RemoveInvalidXmlCharactersInString(string textIn)
        {
            StringBuilder sb = new StringBuilder();
            // Null or empty input gives "", never null.
            if (String.IsNullOrEmpty(textIn))
                return String.Empty;

            for (int i = 0; i < textIn.Length; i++)
            {
                char c = textIn[i];
                // A surrogate pair is copied as two chars at once, advancing i past the low half;
                // a lone surrogate falls outside every allowed range and is dropped. Example: "A",
                // U+0000, "B", tab gives "AB" followed by the tab.
                if (Char.IsHighSurrogate(c) && i + 1 < textIn.Length && Char.IsLowSurrogate(textIn[i + 1]))
                    sb.Append(c).Append(textIn[++i]);
                else if (c == '\t' || c == '\n' || c == '\r' ||
                    (c >= '\x20' && c <= '\xD7FF') ||
                    (c >= '\xE000' && c <= '\xFFFD') ||
                    (c >= 0x10000 && c <= 0x10FFFF))
                    sb.Append(c);
            }
            return sb.ToString();
        }
        

        /// <summary>
        /// Sets values in element
        /// </summary>
        /// <param name="fields">Tordenia dictionary with fields to add/set</param>
        /// <param name="element">element to add/change fields to</param>
        public static void SetFieldsInElement(TordeniaDictionary<string, object> fields, XElement element)
        {
            foreach (KeyValuePair<string, object> field in fields)
            {
                // Descendants searches at any depth and takes the first match, so a nested element
                // with the key name is the one updated; only when none exists is a new child added
                // directly under element.
                XElement elem = element.Descendants(field.Key).FirstOrDefault();
                if (elem == null)
                {
                    elem = new XElement(field.Key);
                    element.Add(elem);
                }

                // DateTime values become eight-digit dates; a null value leaves an existing
                // element's text as it is and a new element empty.
                if (field.Value is DateTime)
                    elem.Value = DateAsString((DateTime)field.Value);
                else if(field.Value != null)
                    elem.Value = RemoveInvalidXmlCharactersInString(field.Value.ToString());
            }
        }
    }
}
