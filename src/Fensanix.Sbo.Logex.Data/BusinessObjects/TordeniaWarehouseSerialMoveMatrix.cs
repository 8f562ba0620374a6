/*
 * Maps one row of the @TORDENIA_WSMM master-data table: a pair of from and to warehouses and two
 * yes/no settings for moves between them. The settings say whether serial numbers are asked for
 * and whether documents are printed. The class is plain, with properties over private fields and
 * no base class. Its attributes declare the table, the user-defined object and each column. The
 * two flags are one-character Alpha columns that name SboBooleanConvertor as their converter; the
 * properties only hold the resulting bool.
 */
#region Usings

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

#endregion

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	[SboTableDefinition("@TORDENIA_WSMM", "List of warehouse to warehouse where serialnumbers need to be entered.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_WSMM", "List of warehouse to warehouse where serialnumbers need to be entered.", CanCreateDefaultForm = true)]
	public class TordeniaWarehouseSerialMoveMatrix
	{
		private string m_fromWarehouse;
		private string m_toWarehouse;
		private bool m_askSerialNumber;
		private bool m_printDocuments;
		
        #region System fields

        /// <summary>
        /// Code is the only property with a second true flag in its object-field attribute. Code
        /// and Name are system columns (IsUserField = false), while the warehouses and flags are U_
        /// user columns.
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true, true)]
        public string Code { get; set; }

        [SboColumnDefinition("Name", "The name of the row", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }

        #endregion
        
        #region User fields
  		
  		[SboColumnDefinition("U_TORDENIA_FWHS", "From warehouse (TORDENIA)", SboFieldType.Alpha, 50)]
		[SboUserDefinedObjectField(true)]
		public string FromWarehouse
		{
			get { return m_fromWarehouse; }
			set { m_fromWarehouse = value; }
		}
		
		[SboColumnDefinition("U_TORDENIA_TWHS", "To warehouse (TORDENIA)", SboFieldType.Alpha, 50)]
		[SboUserDefinedObjectField(true)]
		public string ToWarehouse
		{
			get { return m_toWarehouse; }
			set { m_toWarehouse = value; }
		}
		
		/// <summary>
		/// No DefaultValue is declared here, unlike the invoice-line flag, and the backing bool
		/// starts out false.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_ASER", "Ask serial number?", SboFieldType.Alpha, 1, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		[SboUserDefinedObjectField(true)]
		public bool AskSerialNumber
		{
			get { return m_askSerialNumber; }
			set { m_askSerialNumber = value; }
		}
		
		[SboColumnDefinition("U_TORDENIA_PRDO", "Print documents?", SboFieldType.Alpha, 1, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		[SboUserDefinedObjectField(true)]
		public bool PrintDocuments
		{
			get { return m_printDocuments; }
			set { m_printDocuments = value; }
		}
		
		#endregion
	}
}
