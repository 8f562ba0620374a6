/*
 * Tags a form class with its load type, its form type string and optional menu UIDs. The three
 * constructors each fill a longer leading run of LoadType, FormType, SubscribedMenuUID and
 * InternalFormCreationMenuUID, and leave the rest null. SBOResourceFileName and
 * ExtraSubscribedMenuUID have no constructor parameter, so they can only be given as named
 * arguments where the attribute is applied. Each value is read back through its property as
 * stored, and nothing here checks or combines them.
 */
using System;

namespace Fensanix.Foundation.SboGui.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SboFormAttribute : Attribute
    {
        private SboFormLoadType m_loadType;
        private string m_formType;
        private string m_subscribedMenuUID;
        private string m_internalFormCreationMenuUID;
        private string m_srfFileName;
        private string m_extraSubscribedMenuUID;

        public SboFormAttribute(SboFormLoadType loadType, string formType)
        {
            m_loadType = loadType;
            m_formType = formType;
        }

        /// <summary>
        /// Leaves InternalFormCreationMenuUID null.
        /// </summary>
        public SboFormAttribute(SboFormLoadType loadType, string formType, string subscribedMenuUID)
        {
            m_loadType = loadType;
            m_formType = formType;
            m_subscribedMenuUID = subscribedMenuUID;
        }

        public SboFormAttribute(SboFormLoadType loadType, string formType, string subscribedMenuUID, string internalFormCreationMenuUID)
        {
            m_loadType = loadType;
            m_formType = formType;
            m_subscribedMenuUID = subscribedMenuUID;
            m_internalFormCreationMenuUID = internalFormCreationMenuUID;
        }

        public SboFormLoadType LoadType
        {
            get
            {
                return m_loadType;
            }
        }

        public string FormType
        {
            get
            {
                return m_formType;
            }
        }

        public string SubscribedMenuUID
        {
            get
            {
                return m_subscribedMenuUID;
            }
        }

        public string InternalFormCreationMenuUID
        {
            get
            {
                return m_internalFormCreationMenuUID;
            }
        }

        /// <summary>
        /// It has a setter so it can be given as a named argument, for example
        /// [SboFormAttribute(SboFormLoadType.XmlFile, "X", SBOResourceFileName = "f.srf")]; it
        /// stays null when left out.
        /// </summary>
        public string SBOResourceFileName
        {
            get { return m_srfFileName; }
            set { m_srfFileName = value; }
        }

        public string ExtraSubscribedMenuUID
        {
            get { return m_extraSubscribedMenuUID; }
            set { m_extraSubscribedMenuUID = value; }
        }
    }
}
