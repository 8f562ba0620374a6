/*
 * Wraps an SAP Business One SDK user language record. Code is read-only, while the full and short
 * names and named user-defined fields read and write straight through to the COM object, so
 * nothing is cached on the managed side. Attributes bind the type to the language object type, the
 * OLNG table and SboUserLanguageProvider. Dispose releases the COM reference once and then calls
 * the base implementation.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    using System;

    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Foundation.Data.Sbo.Providers;

    using SapBusinessObjects = SAPbobsCOM;

    /// <summary>
    /// This class is a wrapper around SAPbobsCOM.IUserLanguages interface
    /// </summary>
    [SboObjectType(SboObjectType.LanguageType)]
    [SboTableDefinition("OLNG")]
    [SboBusinessObject(typeof(SboUserLanguageProvider), false)]
    public class SboUserLanguage : SboBusinessObject
    {
        /// <summary>
        /// Held until Dispose sets it to null; after that every property throws
        /// NullReferenceException and SboObject returns null.
        /// </summary>
        private SapBusinessObjects.IUserLanguages m_userLanguage;

        [CLSCompliant(false)]
        protected internal SboUserLanguage(SapBusinessObjects.IUserLanguages userLanguage)
        {
            this.m_userLanguage = userLanguage;
        }

        [CLSCompliant(false)]
        protected internal SapBusinessObjects.IUserLanguages SboObject
        {
            get { return this.m_userLanguage; }
        }

        /// <summary>
        /// Gets the code.
        /// </summary>
        public int Code
        {
            get { return this.m_userLanguage.Code; }
        }

        /// <summary>
        /// Gets or sets the name of the language full
        /// </summary>
        public string LanguageFullName
        {
            get { return this.m_userLanguage.LanguageFullName; }
            set { this.m_userLanguage.LanguageFullName = value; }
        }

        /// <summary>
        /// Gets or sets the name of the language short
        /// </summary>
        public string LanguageShortName
        {
            get { return this.m_userLanguage.LanguageShortName; }
            set { this.m_userLanguage.LanguageShortName = value; }
        }

        /// <summary>
        /// Looks up the user-defined field by name on every access, so each get or set goes to the
        /// COM object rather than a local copy.
        /// </summary>
        public object this[string name]
        {
            get { return this.m_userLanguage.UserFields.Fields.Item(name).Value; }
            set { this.m_userLanguage.UserFields.Fields.Item(name).Value = value; }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (this.m_userLanguage != null)
                {
                    // The null check plus clearing the field below means a second Dispose call
                    // skips the release.
                    Marshal.ReleaseComObject(this.m_userLanguage);
                    this.m_userLanguage = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
