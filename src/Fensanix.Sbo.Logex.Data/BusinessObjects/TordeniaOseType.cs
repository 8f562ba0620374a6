/*
 * Master-data record for an ose type, mapped to the TORDENIA_OSET table and loaded through
 * TordeniaOseTypeProvider. It holds three string columns: a designer type, an icon type and a
 * business object type. The setters are plain assignments with no checks.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboObjectType("TORDENIA_OSET")]
    [SboTableDefinition("TORDENIA_OSET")]
    [SboBusinessObject(typeof(TordeniaOseTypeProvider), true)]
    public class TordeniaOseType : TordeniaUserTableMasterData
    {
        private string m_designerType;
        private string m_businessObjectType;
        private string m_iconType;

        public TordeniaOseType()
        {
        }

        #region public properties

        [SboColumnDefinition("DesignerType")]
        public string DesignerType
        {
            get { return m_designerType; }
            set { m_designerType = value; }
        }

        [SboColumnDefinition("IconType")]
        public string IconType
        {
            get { return m_iconType; }
            set { m_iconType = value; }
        }
        
        /// <summary>
        /// Only this column sets CanBeNull = false; DesignerType and IconType leave that attribute
        /// setting at its default.
        /// </summary>
        [SboColumnDefinition("BusinessObjectType", CanBeNull = false)]
        public string BusinessObjectType
        {
            get { return m_businessObjectType; }
            set { m_businessObjectType = value; }
        }
        #endregion       
    }
}
