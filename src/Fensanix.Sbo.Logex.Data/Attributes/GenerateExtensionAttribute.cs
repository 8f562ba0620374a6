using System;

namespace Fensanix.Sbo.Logex.Data.Attributes
{
    /// <summary>
    /// Names the extension a generator or controller class is configured by, and the codes of
    /// the extension parameters it reads (as "EXTCODE.PARAMCODE").
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class GenerateExtensionAttribute : Attribute
    {
        public GenerateExtensionAttribute(string extensionCode)
        {
            m_extensionCode = extensionCode;
        }

        public string ExtensionCode { get { return m_extensionCode; } }

        /// <summary>
        /// The extension parameter codes the class reads.
        /// </summary>
        public string[] ConfigParams { get; set; }

        private string m_extensionCode;
    }
}
