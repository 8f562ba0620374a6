/*
 * Maps a master-data user table to a plain class that stores a named serial-number format string
 * under a primary-key code. It is exposed as a user-defined object with a default form.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboTableDefinition("@TORDENIA_ISFT", "Fensanix Item Serialnumber Format.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_ISFT", "Fensanix Item Serialnumber Format.", CanCreateDefaultForm = true)]
    public class TordeniaItemSerialFormat
    {
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
        [SboUserDefinedObjectField(true)]
        public string Code { get; set; }

        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }

        /// <summary>
        /// The setter stores the value unchanged. The 254-character limit is declared only on the
        /// column definition and is not checked here, unlike the length-checked setters on the user
        /// tables.
        /// </summary>
        private string m_serialFormat;
        [SboColumnDefinition("U_TORDENIA_SNFO", "Serial Format", SboFieldType.Alpha, fieldSize: 254, fieldSubType: SboFieldSubType.None)]
        [SboUserDefinedObjectField(true)]
        public string SerialFormat
        {
            get { return m_serialFormat; }
            set { m_serialFormat = value; }
        }
    }
}
