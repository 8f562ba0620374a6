/*
 * Declares the batch attribute type master-data table and its user-defined object through
 * attributes on each property. Code is the primary key and Name is a built-in field, while
 * Convertor, Sequence, TranslationKey and AI are user fields with the U_ prefix. Convertor is kept
 * in a backing field and stored as text through TordeniaValueConvertorConvertor.
 * TordeniaBatchAttributeValidValues points back at this table through its own linked column.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// TordeniaBatchAttributeType class.
    /// </summary>
    [SboTableDefinition("@TORDENIA_BATT", "Fensanix batch attribute types.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_BATT", "Fensanix batch attribute types.", CanCreateDefaultForm = true, EnableEnhancedForm = false)]
    public class TordeniaBatchAttributeType
    {
        /// <summary>
        /// Code and Name set IsUserField = false, which is why their column names carry no U_
        /// prefix. Code is also flagged as the primary key, so each attribute type is identified by
        /// its Code.
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey=true)]
        [SboUserDefinedObjectField(true)]
        public String Code { get; set; }

        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }

        /// <summary>
        /// Value converter for attributes of this type, stored in an eight-character column through
        /// TordeniaValueConvertorConvertor.
        /// </summary>
        private TordeniaValueConvertor m_convertor;
        [SboColumnDefinition("U_Convertor", "Convertor", SboFieldType.Alpha, 8, SboFieldSubType.None,
            SboBOColumnConverterType = typeof(TordeniaValueConvertorConvertor))]
        [SboUserDefinedObjectField(true, true)]
        public TordeniaValueConvertor Convertor
        {
            get { return m_convertor; }
            set { m_convertor = value; }
        }


        private Int32 m_sequence;
        /// <summary>
        /// Numeric column of size 11; the getter returns the plain backing field, so an object
        /// whose Sequence was never set reads as 0.
        /// </summary>
        [SboColumnDefinition("U_Sequence", "Sequence", SboFieldType.Numeric, 11, SboFieldSubType.None)]
        [SboUserDefinedObjectField(true, true)]
        public Int32 Sequence
        {
            get { return m_sequence; }
            set { m_sequence = value; }
        }

        [SboColumnDefinition("U_TranslationKey", "The key for translation", SboFieldType.Alpha, 100, SboFieldSubType.None)]
        [SboUserDefinedObjectField(true, true)]
        public string TranslationKey { get; set; }

        [SboColumnDefinition("U_AI", "AI", SboFieldType.Alpha, 50, SboFieldSubType.None,
            LinkedTable = "@TORDENIA_APID")]
        [SboUserDefinedObjectField(true, true)]
        public String AI { get; set; }
    }
}
