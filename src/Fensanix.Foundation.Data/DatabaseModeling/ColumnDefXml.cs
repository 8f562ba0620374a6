/*
 * Maps one column of a table definition to XML attributes for XmlSerializer and carries a
 * per-instance bag of user attributes that is never serialized. The numeric attributes use
 * XmlSerializer's 'Specified' convention with plain flags, so length, precision and scale are
 * written only when marked present. The boolean attributes derive their 'Specified' state from
 * their own value, so they are written only when true.
 */
using System;
using System.Xml.Serialization;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Data.DatabaseModeling
{
    [Serializable]
    public class ColumnDefXml : ISupportsUserAttributes
    {
        [XmlAttribute("name")]
        public string Name;
        [XmlAttribute("type")]
        public string Type;
        [XmlAttribute("length")]
        public int Length;
        /// <summary>
        /// Set by XmlSerializer when the length attribute is read; while false the attribute is not
        /// written. DbmTool copies a redefined length only when this is true.
        /// </summary>
        [XmlIgnore]
        public bool LengthSpecified;
        [XmlAttribute("precision")]
        public int Precision;
        [XmlIgnore]
        public bool PrecisionSpecified;
        [XmlAttribute("scale")]
        public int Scale;
        [XmlIgnore]
        public bool ScaleSpecified;
        [XmlAttribute("identity")]
        public bool Identity;
        /// <summary>
        /// Reports presence as the value itself: a true Identity is written and a false one is
        /// omitted, so XML only ever carries identity="true". Assigning true changes nothing;
        /// assigning false clears Identity.
        /// </summary>
        [XmlIgnore]
        public bool IdentitySpecified
        {
            get { return Identity; }
            // ReSharper disable once ValueParameterNotUsed
            set { if (value == false) Identity = false; }
        }
        [XmlAttribute("nullable")]
        public bool Nullable;
        [XmlIgnore]
        public bool NullableSpecified
        {
            get { return Nullable; }
            // ReSharper disable once ValueParameterNotUsed
            set { if (value == false) Nullable = false; }
        }
        [XmlAttribute("primaryKey")]
        public bool PrimaryKey;
        [XmlIgnore]
        public bool PrimaryKeySpecified
        {
            get { return PrimaryKey; }
            // ReSharper disable once ValueParameterNotUsed
            set { if (value == false) PrimaryKey = false; }
        }
        [XmlAttribute("default")]
        public string Default;
        [XmlAttribute("propertyName")]
        public string PropertyName;
        [XmlAttribute("descr")]
        public string Description;
        [XmlAttribute("fromDbVersion")]
        public string FromDbVersion;
        [XmlAttribute("tillDbVersion")]
        public string TillDbVersion;

        // ReSharper disable once InconsistentNaming
        private TordeniaDictionary<string, object> m_userAttributes = new TordeniaDictionary<string, object>();
        [XmlIgnore]
        public TordeniaDictionary<string, object> UserAttributes
        {
            get { return m_userAttributes; }
        }

        public override string ToString()
        {
            return string.Format(@"ColumnDef: {0} {1}, PropertyName = {2}", Name, Type, PropertyName);
        }
    }
}
