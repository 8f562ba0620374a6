/*
 * Maps the DocEntry, LineNum, LineStatus and Version columns of a document line to properties
 * through SboColumnDefinition attributes, with LineStatus passed through
 * TordeniaDocumentLineStatusConvertor. A string indexer reaches any mapped property by its column
 * name. It uses the property list that BusinessObjectsInfo.Instance holds for the runtime type, so
 * columns that derived lines add are reachable through the same indexer. VersionHashed caches a
 * hash of Version's text the first time it is read.
 */
using System;

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    public abstract class TordeniaBasicDocumentLine : TordeniaBusinessObjectLine, ITordeniaVersionedObject
    {
        private int? m_docEntry;
        private int? m_lineNum;
        private TordeniaDocumentLineStatus m_lineStatus;
        private int m_version;
        private string m_versionHashed;

        /// <summary>
        /// Scans the property list on every access and compares column names with case-sensitive
        /// ordinal equality. The first match wins, and a name with no match throws
        /// MissingFieldException for both get and set. A set passes the value straight to
        /// reflection, so it must already have the property's type, for example a boxed int for
        /// LineNum.
        /// </summary>
        public object this[string name]
        {
            get
            {
                foreach (var info in BusinessObjectsInfo.Instance[this.GetType()].Properties)
                {
                    if (info.ColumnDefinition.ColumnName == name)
                    {
                        return info.PropertyInfo.GetValue(this, null);
                    }
                }

                throw new MissingFieldException(this.GetType().Name, name);
            }
            set
            {
                foreach (var info in BusinessObjectsInfo.Instance[this.GetType()].Properties)
                {
                    if (info.ColumnDefinition.ColumnName == name)
                    {
                        info.PropertyInfo.SetValue(this, value, null);
                        return;
                    }
                }

                throw new MissingFieldException(this.GetType().Name, name);
            }
        }

        [SboColumnDefinition("DocEntry", CanBeNull = false, FieldFunctionType = TordeniaFieldFunctionType.LinkToParent)]
        public int? DocEntry
        {
            get { return m_docEntry; }
            protected internal set { m_docEntry = value; }
        }

        [SboColumnDefinition("LineNum", CanBeNull = false)]
        public int? LineNum
        {
            get { return m_lineNum; }
            protected internal set { m_lineNum = value; }
        }

        [SboColumnDefinition("LineStatus", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaDocumentLineStatusConvertor))]
        public TordeniaDocumentLineStatus LineStatus
        {
            get { return m_lineStatus; }
            protected internal set { m_lineStatus = value; }
        }

        [SboColumnDefinition("Version", CanBeNull = false, FieldFunctionType = TordeniaFieldFunctionType.Version)]
        public int Version
        {
            get { return m_version; }
            protected internal set { m_version = value; }
        }

        public string VersionHashed
        {
            get
            {
                // Changing Version does not clear this cache; assign null or an empty string to
                // VersionHashed so the next read hashes the new number.
                if (string.IsNullOrEmpty(m_versionHashed))
                {
                    m_versionHashed = CryptographyHelper.GetMd5Hash(this.Version.ToString());
                }

                return m_versionHashed;
            }
            set
            {
                m_versionHashed = value;
            }
        }

    }

}
