/*
 * Describes a change to a column that a derived table inherits, matched by Name. Its Identity and
 * Nullable setters record that a value was assigned, so an explicit false can be told apart from
 * an absent value.
 */
using System;
using System.Xml.Serialization;

namespace Fensanix.Foundation.Data.DatabaseModeling
{
    [Serializable]
    public class ColumnRedefXml : ColumnDefXml
    {
        [XmlIgnore]
        public bool IdentitySpecified;

        [XmlIgnore]
        public new bool Identity
        {
            get { return base.Identity; }
            set { base.Identity = value; IdentitySpecified = true; }
        }

        [XmlIgnore]
        public bool NullableSpecified;

        [XmlIgnore]
        public new bool Nullable
        {
            get { return base.Nullable; }
            set { base.Nullable = value; NullableSpecified = true; }
        }

        public override string ToString()
        {
            return string.Format(@"ColumnRedef: Name = {0}, PropertyName = {1}", Name, PropertyName);
        }
    }
}
