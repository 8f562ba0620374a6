using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Class representing an instance of @TORDENIA_QUTY table - Fensanix quality types.
    /// </summary>
    [SboTableDefinitionAttribute("@TORDENIA_QUTY", "Fensanix quality types.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_QUTY", "Fensanix quality types.", CanCreateDefaultForm = true, EnableEnhancedForm = false)]
    public class TordeniaQualityType
    {
        /// <summary>
        /// Convertor is stored as an alpha column of length 8 and mapped to TordeniaValueConvertor by
        /// TordeniaValueConvertorConvertor, so every stored value must be one the convertor can read.
        /// </summary>
        private TordeniaValueConvertor m_convertor;
        /// <summary>
        /// Sequence is stored as a numeric column of length 11, so an unset value is saved as 0.
        /// </summary>
        private int m_sequence;

        /// <summary>
        /// Code
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
        [SboUserDefinedObjectField(showInDefaultForm: true)]
        public String Code { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = false)]
        [SboUserDefinedObjectField(showInDefaultForm: true)]
        public String Name { get; set; }

        /// <summary>
        /// Convertor
        /// </summary>
        [SboColumnDefinition("U_Convertor", "Convertor", SboFieldType.Alpha, 8, SboBOColumnConverterType = typeof(TordeniaValueConvertorConvertor))]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public TordeniaValueConvertor Convertor { get { return m_convertor; } set { m_convertor = value; } }

        /// <summary>
        /// Sequence
        /// </summary>
        [SboColumnDefinition("U_Sequence", "Sequence", SboFieldType.Numeric, 11)]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public int Sequence { get { return m_sequence; } set { m_sequence = value; } }

        /// <summary>
        /// Document type
        /// </summary>
        [SboColumnDefinition("U_DocType", "Document type", SboFieldType.Alpha, 20)]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public String DocType { get; set; }

        /// <summary>
        /// Remarks
        /// </summary>
        [SboColumnDefinition("U_Comments", "Remarks", SboFieldType.Alpha, 254)]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public String Comments { get; set; }

        /// <summary>
        /// Moment of capture
        /// </summary>
        [SboColumnDefinition("U_MomentOfCapture", "Moment of capture", SboFieldType.Alpha, 8, SboBOColumnConverterType = typeof(TordeniaMomentOfCaptureConvertor), IsMandatory=true, DefaultValue="START")]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public TordeniaMomentOfCapture MomentOfCapture { get; set; }

        /// <summary>
        /// TranslationKey
        /// </summary>
        [SboColumnDefinition("U_TranslationKey", "The key for translation", SboFieldType.Alpha, 100)]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public String TranslationKey { get; set; }
    }
}
