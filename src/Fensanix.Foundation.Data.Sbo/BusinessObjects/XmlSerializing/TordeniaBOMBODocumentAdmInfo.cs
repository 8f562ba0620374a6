/*
 * Holds a document's Object and Version numbers for XmlSerializer, each with a private flag that
 * its setter raises and a ShouldSerialize method that reads it. Object is a plain long with no
 * Specified property, so only its ShouldSerialize method governs whether it is written. Version
 * uses the nullable-field pattern with VersionSpecified.
 */
using System;
using System.Xml.Serialization;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    public class TordeniaBOMBODocumentAdmInfo
    {
        bool _shouldSerializeVersion;
        bool _shouldSerializeObject;
        private long objectField;
        private long? versionField;

        public long Object
        {
            get
            {
                return this.objectField;
            }
            set
            {
                this.objectField = value;
                _shouldSerializeObject = true;
            }
        }

        public long Version
        {
            get
            {
                if (this.versionField.HasValue)
                {
                    return this.versionField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.versionField = value;
                _shouldSerializeVersion = true;
            }
        }

        [XmlIgnore()]
        public bool VersionSpecified
        {
            get
            {
                return this.versionField.HasValue;
            }
            set
            {
                if((value == false))
                {
                    this.versionField = null;
                }
            }
        }

        /// <summary>
        /// Returns true once Object has been assigned, even to 0. Otherwise only a nonzero field is
        /// written, and the field starts at 0L.
        /// </summary>
        public virtual bool ShouldSerializeObject()
        {
            if (_shouldSerializeObject) return true;
            return this.objectField != 0L;
        }

        public virtual bool ShouldSerializeVersion()
        {
            // Same test as the other flags, written as != false. An unset, null Version returns
            // true, and a stored 0 without the flag returns false.
            if(this._shouldSerializeVersion != false)
            {
                return true;
            }

            return !(this.versionField.HasValue && this.versionField.Value == 0L);
        }
    }
}
