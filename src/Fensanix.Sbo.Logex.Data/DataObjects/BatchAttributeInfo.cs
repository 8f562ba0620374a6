/*
 * Holds one batch attribute's code, name, convertor code, optional translation and allowed values,
 * and gives a display name that prefers the translation.
 */
using System;
using System.Collections.ObjectModel;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class BatchAttributeInfo
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string ConvertorCode { get; set; }
        public string Translation { get; set; }
        /// <summary>
        /// Starts as an empty collection, so values can be added without a null check.
        /// </summary>
        public Collection<String> ValidValues { get; set; } = new Collection<String>();

        public string TranslatedName
        {
            get
            {
                // Null or empty Translation falls back to Name, e.g. Translation "" with Name
                // "Size" yields "Size".
                if(!String.IsNullOrEmpty(Translation))
                {
                    return Translation;
                }
                return Name;
            }
        }
    }
}
