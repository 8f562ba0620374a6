/*
 * Maps rows of the glossary master table to objects: the attributes bind the class to
 * TORDENIA_W_GLOS and name its provider type, and each property binds one column through its
 * column definition. Only Text, ValidFrom and ValidTo are declared here, each marked nullable as
 * in the table XML.
 */
namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects
{
    using System;
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions.Tables;

    [SboObjectTypeAttribute(TordeniaGarritixGlossaryTable.NAME)]
    [SboTableDefinition(TordeniaGarritixGlossaryTable.NAME)]
    [SboBusinessObject(typeof(TordeniaGarritixGlossaryProvider), true)]
    public class TordeniaGarritixGlossary : TordeniaUserTableMasterData
    {
        private string m_text;

        /// <summary>
        /// Nullable DateTime matches the nullable TIMESTAMP columns, so a glossary with no validity
        /// bound holds null instead of a date.
        /// </summary>
        private DateTime? m_validfrom;

        private DateTime? m_validto;

        public TordeniaGarritixGlossary()
        {
        }

        /// <summary>
        /// Gets or sets the Text column
        /// </summary>
        [SboColumnDefinition(TordeniaGarritixGlossaryTable.Columns.Text.NAME, CanBeNull = true)]
        public string Text
        {
            get
            {
                return this.m_text;
            }

            set
            {
                this.m_text = value;
            }
        }

        /// <summary>
        /// Gets or sets the ValidFrom column
        /// </summary>
        [SboColumnDefinition(TordeniaGarritixGlossaryTable.Columns.ValidFrom.NAME, CanBeNull = true)]
        public DateTime? ValidFrom
        {
            get
            {
                return this.m_validfrom;
            }

            // The setter stores the value as given; nothing here compares it with ValidTo.
            set
            {
                this.m_validfrom = value;
            }
        }

        /// <summary>
        /// Gets or sets the ValidTo column
        /// </summary>
        [SboColumnDefinition(TordeniaGarritixGlossaryTable.Columns.ValidTo.NAME, CanBeNull = true)]
        public DateTime? ValidTo
        {
            get
            {
                return this.m_validto;
            }

            set
            {
                this.m_validto = value;
            }
        }
    }
}
