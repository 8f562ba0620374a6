/*
 * Reads each company language row from a recordset: its integer code, name, short name and the
 * culture name it is displayed with. The column keys come from TordeniaUserLanguageViewDefinition
 * constants, which the class attribute also names, so a renamed column is changed in one place.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects.Definitions.Views;

namespace Fensanix.Foundation.Data.Sbo.ViewObjects
{
    /// <summary>
    /// Languages of the company (OLNG) with the culture each one is shown in.
    /// </summary>
    [SboTableDefinition(TordeniaUserLanguageViewDefinition.NAME)]
    public class TordeniaUserLanguageView
        : SboRecordsetWrapper
    {
        public TordeniaUserLanguageView() { }

        public int Code
        {
            // Converted with the invariant culture, so a null value gives 0.
            get { return Convert.ToInt32(this[TordeniaUserLanguageViewDefinition.Columns.Code.NAME], CultureInfo.InvariantCulture); }
        }

        public string Name
        {
            get { return Convert.ToString(this[TordeniaUserLanguageViewDefinition.Columns.Name.NAME], CultureInfo.InvariantCulture); }
        }

        public string ShortName
        {
            get { return Convert.ToString(this[TordeniaUserLanguageViewDefinition.Columns.ShortName.NAME], CultureInfo.InvariantCulture); }
        }

        public string CultureName
        {
            // Returned as stored text, and a null value gives an empty string.
            get { return Convert.ToString(this[TordeniaUserLanguageViewDefinition.Columns.CultureName.NAME], CultureInfo.InvariantCulture); }
        }
    }
}
