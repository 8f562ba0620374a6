/*
 * Describes the master-data user table @TORDENIA_OSAT of location attribute types, with a default
 * form enabled, purely through attributes. Each row has a built-in Code key and a Name, plus two
 * user fields: the value convertor and a sequence number.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboUserDefinedObject("@TORDENIA_OSAT", "Fensanix Location Attribute Types", CanCreateDefaultForm = true, EnableEnhancedForm = false)]
    [SboTableDefinition("@TORDENIA_OSAT", "Fensanix Location Attribute Types", SboUserTableType.MasterData)]
    public class TordeniaOseAttributeType
    {
        /// <summary>
        /// Code is the built-in primary key column, so IsUserField is false and the name has no U_
        /// prefix, unlike the user fields below.
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
        [SboUserDefinedObjectField(true)]
        public string Code  { get; set; }

        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }

        private TordeniaValueConvertor m_convertor;
        /// <summary>
        /// Stored as an alpha column of length 8; TordeniaValueConvertorConvertor translates
        /// between that text and the TordeniaValueConvertor value.
        /// </summary>
        [SboColumnDefinition("U_Convertor", "Convertor", SboFieldType.Alpha, 8, SboFieldSubType.None, SboBOColumnConverterType = typeof(TordeniaValueConvertorConvertor))]
        [SboUserDefinedObjectField(true, true)]
        public TordeniaValueConvertor Convertor
        {
            get { return m_convertor; }
            set { m_convertor = value; }
        }

        private int m_sequence;
        /// <summary>
        /// Numeric user field of length 11, held as a plain int with no range check here.
        /// </summary>
        [SboColumnDefinition("U_Sequence", "Sequence", SboFieldType.Numeric, 11, SboFieldSubType.None)]
        [SboUserDefinedObjectField(true, true)]
        public int Sequence
        {
            get { return m_sequence; }
            set { m_sequence = value; }
        }
    }
}
