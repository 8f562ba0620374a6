/*
 * Adds a culture name to a user language by reading and writing a user-defined column through the
 * base class indexer; the column is declared as alpha, 20 characters long.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Fensanix entity for User languages.
    /// </summary>
    public class TordeniaUserLanguage : SboUserLanguage
    {
        /// <summary>
        /// This name is both the column definition and the indexer key, so the two stay in step
        /// only while they share this constant.
        /// </summary>
        private const string CULTURE_NAME_COLUMN = "U_TORDENIA_CULT";

        [CLSCompliant(false)]
        protected internal TordeniaUserLanguage(SAPbobsCOM.IUserLanguages userLanguages)
            : base(userLanguages)
        {}

        /// <summary>
        /// Gets/sets the culture name of the current User language.
        /// </summary>
        [SboColumnDefinition(CULTURE_NAME_COLUMN, "Culture name", SboFieldType.Alpha, 20)]
        public string CultureName
        {
            get
            {
                return Convert.ToString(this[CULTURE_NAME_COLUMN]);
            }
            set
            {
                this[CULTURE_NAME_COLUMN] = value;
            }
        }
    }
}
