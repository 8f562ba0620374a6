/*
 * Describes a header record and its child lines as attribute-mapped table classes. The header
 * carries workflow, screen and control identifiers. Each line carries settings for a user group or
 * a user: visibility, a default button, a timeout, a user query and an active flag. The header
 * owns one line collection, created in its constructor, and its identifier columns are declared
 * not updatable and nullable.
 */
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboTableDefinition("TORDENIA_CUHE")]
    [SboObjectType("TORDENIA_CUHE")]
    [SboBusinessObject(typeof(TordeniaCustomizationProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaCustomization : TordeniaDataInternalKey
    {
        /// <summary>
        /// Assigned only in the constructor and exposed without a setter, so Lines is never null
        /// and callers add or remove lines on this one instance instead of replacing it.
        /// </summary>
        private CollectionWithDispose<TordeniaCustomizationLine> m_lines;
        
        public TordeniaCustomization()
        {
            m_lines = new CollectionWithDispose<TordeniaCustomizationLine>();
        }

        [TordeniaLines]
        public CollectionWithDispose<TordeniaCustomizationLine> Lines
        {
            get
            {
                return m_lines;
            }
        }

        /// <summary>
        /// CanBeUpdated = false on this column and the next two declares them fixed once the record
        /// is written, while CanBeNull = true lets any of them stay empty.
        /// </summary>
        [SboColumnDefinition("WorkflowID", CanBeUpdated = false, CanBeNull = true)]
        public string WorkflowID { get; set; }

        [SboColumnDefinition("ScreenID", CanBeUpdated = false, CanBeNull = true)]
        public string ScreenID { get; set; }

        [SboColumnDefinition("ControlID", CanBeUpdated = false, CanBeNull = true)]
        public string ControlID { get; set; }
    }

    
    [SboTableDefinition("TORDENIA_CULI")]
    public class TordeniaCustomizationLine : TordeniaDataLineInternalKey
    {
        [SboColumnDefinition("LineNum", CanBeNull = false)]
        public int LineNum { get; set; }

        [SboColumnDefinition("UserGroupId", CanBeNull = true)]
        public int? UserGroupId { get; set; }
        
        [SboColumnDefinition("UserId", CanBeNull = true)]
        public int? UserId { get; set; }

        /// <summary>
        /// A bool in code, stored through SboBooleanConvertor; the Active column below uses the
        /// same converter.
        /// </summary>
        [SboColumnDefinition("Visible", CanBeNull = true, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Visible { get; set; }

        [SboColumnDefinition("DefaultButtonID", CanBeNull = true)]
        public string DefaultButtonID { get; set; }

        [SboColumnDefinition("Timeout", CanBeNull = false)]
        public int? Timeout { get; set; }

        [SboColumnDefinition("UserQueryEventType", CanBeNull = true)]
        public string UserQueryEventType { get; set; }

        [SboColumnDefinition("UserQueryId", CanBeNull = true)]
        public int? UserQueryId { get; set; }

        [SboColumnDefinition("Active", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Active { get; set; }
    }
}
