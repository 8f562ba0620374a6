/*
 * Declares the @TORDENIA_HFCB master-data user table and its user-defined object. Each row names a
 * workflow together with a title key and a button key, plus an active flag and an optional user
 * group. Unlike the other business objects here, it has no SboBusinessObject attribute, so no
 * provider is attached.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	[SboTableDefinition("@TORDENIA_HFCB", "Hidden Fat Client buttons.", SboUserTableType.MasterData)]
	[SboUserDefinedObject("@TORDENIA_HFCB", "Hidden Fat Client buttons.", CanCreateDefaultForm = true, CanFind = true)]
	public class TordeniaHiddenFatClientButtons
	{
		/// <summary>
		/// Code is the primary key and a system column, not a user field, so it has no U_ prefix;
		/// Name is the same kind of column.
		/// </summary>
		[SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
		[SboUserDefinedObjectField(true)]
		public string Code { get; set; }

		[SboColumnDefinition("Name", "Name", SboFieldType.Alpha, IsUserField = false)]
		[SboUserDefinedObjectField(true)]
		public string Name { get; set; }

		/// <summary>
		/// Workflow, TitleKey and ButtonKey are all mandatory alphanumeric fields of up to 100
		/// characters.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_Workflow", "Calling workflow", SboFieldType.Alpha, 100, SboFieldSubType.None, IsMandatory = true)]
		[SboUserDefinedObjectField(true, true)]
		public string Workflow { get; set; }

		[SboColumnDefinition("U_TORDENIA_TitleKey", "Title key", SboFieldType.Alpha, 100, SboFieldSubType.None, IsMandatory = true)]
		[SboUserDefinedObjectField(true, true)]
		public string TitleKey { get; set; }

		[SboColumnDefinition("U_TORDENIA_ButtonKey", "Button key", SboFieldType.Alpha, 100, SboFieldSubType.None, IsMandatory = true)]
		[SboUserDefinedObjectField(true, true)]
		public string ButtonKey { get; set; }

		/// <summary>
		/// Stored as a one-character alpha field that SboBooleanConvertor maps to bool; the column
		/// default "Y" makes new rows active unless set otherwise.
		/// </summary>
		[SboColumnDefinition("U_Active", "Active", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor), DefaultValue = "Y")]
		[SboUserDefinedObjectField(true, true)]
		public bool Active { get; set; }

		[SboColumnDefinition("U_TORDENIA_USGR", "Tordenia User group", SboFieldType.Alpha, 50, SboFieldSubType.None, CanBeNull = true, LinkedTable = "@TORDENIA_USGR")]
		[SboUserDefinedObjectField(true, true)]
		public string TordeniaUserGroup { get; set; }
	}
}
