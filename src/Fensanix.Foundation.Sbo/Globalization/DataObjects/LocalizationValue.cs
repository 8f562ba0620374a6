/*
 * Holds one localized entry: the raw text and convertor code set at load time, plus the object
 * produced by conversion.
 */
namespace Fensanix.Foundation.Sbo.Globalization.DataObjects
{

    /// <summary>
    /// Describe the localization value
    /// </summary>
    public class LocalizationValue
    {

        /// <summary>
        /// Looked up in the store's extension data; an unknown code makes GetConvertor throw
        /// ConvertorWithSboCodeNotFound.
        /// </summary>
        public string ConvertorCode
        {
            get { return this.m_convertorCode; }
            set { this.m_convertorCode = value; }
        }


        public object ConvertedValue
        {
            get { return m_convertedValue; }
            set { m_convertedValue = value; }
        }


        /// <remarks/>
        public string NotConvertedValueAsString
        {
            get { return this.m_notConvertedValueAsString; }
            set { this.m_notConvertedValueAsString = value; }
        }


        /// <remarks/>
        public bool ValueConverted
        {
            // While false, the store's GetValue converts NotConvertedValueAsString with the
            // convertor for ConvertorCode and writes ConvertedValue; when true, ConvertedValue is
            // returned as is.
            get { return this.m_valueConverted; }
            set { this.m_valueConverted = value; }
        }


        private string m_notConvertedValueAsString;
        private object m_convertedValue;
        private string m_convertorCode;
        private bool m_valueConverted;

    }

}
