using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Scale command definition.
    /// </summary>
    [SboTableDefinition("TORDENIA_SCCO")]
    public class TordeniaOseScaleCommand : TordeniaUserTableMasterDataLine
    {
        /// <summary>
        /// Each setter raises IsChanged only when the value really differs, so assigning the same
        /// value leaves the flag untouched.
        /// </summary>
        private string m_commandFormat;
        private string m_description;
        private TordeniaScaleCommandType m_commandType;

        public TordeniaOseScaleCommand()
        {
        }

        /// <summary>
        /// Scale command format.
        /// </summary>
        [SboColumnDefinition("CommandFormat", CanBeNull = false)]
        public string CommandFormat
        {
            get { return m_commandFormat; }
            set
            {
                if (m_commandFormat != value)
                {
                    // Once raised, the flag is never cleared by these setters; only code outside
                    // this class can reset it.
                    IsChanged = true;
                }
                m_commandFormat = value;
            }
        }

        /// <summary>
        /// Scale command description.
        /// </summary>
        [SboColumnDefinition("Description", CanBeNull = true)]
        public string Description
        {
            get { return m_description; }
            set
            {
                if (m_description != value)
                {
                    IsChanged = true;
                }
                m_description = value;
            }
        }

        /// <summary>
        /// Scale command type. Determines when the command is sent to the scale.
        /// </summary>
        [SboColumnDefinition("CommandType", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaScaleCommandTypeConvertor))]
        public TordeniaScaleCommandType CommandType
        {
            get { return m_commandType; }
            set
            {
                // Enum comparison; a real change of type marks the command as changed just like a
                // change of text.
                if (m_commandType != value)
                {
                    IsChanged = true;
                }
                m_commandType = value;
            }
        }

        /// <summary>
        /// Marks the command as changed. Used to mark the unsued fields for deletion. Practically used to mark empty string commands for delition.
        /// </summary>
        [SboColumnDefinition("IsChanged", FieldFunctionType = TordeniaFieldFunctionType.IsChanged)]
        public bool IsChanged { get; set; }
    }
}
