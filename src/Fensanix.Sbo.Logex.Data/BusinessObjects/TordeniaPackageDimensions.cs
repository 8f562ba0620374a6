/*
 * Declares the @TORDENIA_PADI master-data user table and its user-defined object for named package
 * sizes with width, length and height. Its form can find and cancel records, and no provider
 * attribute is attached.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;


namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	[SboTableDefinition("@TORDENIA_PADI", "Package Dimensions", SboUserTableType.MasterData)]
	[SboUserDefinedObject("@TORDENIA_PADI", "Package Dimensions", CanCreateDefaultForm = true, CanFind = true, CanCancel = true)]
	public class TordeniaPackageDimensions
	{
		[SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsPrimaryKey = true, IsUserField = false)]
		[SboUserDefinedObjectField(true, true)]
		public string Code { get; set; }

		[SboColumnDefinition("Name", "Name", SboFieldType.Alpha, IsUserField = false)]
		[SboUserDefinedObjectField(true, true)]
		public string Name { get; set; }

		/// <summary>
		/// Canceled is a system column holding the Y/N cancel state; the property keeps it as a
		/// string rather than a bool.
		/// </summary>
		[SboColumnDefinition("Canceled", "Is the record canceled? N - Not canceled, Y - Canceled", SboFieldType.Alpha, IsUserField = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		[SboUserDefinedObjectField(true, true)]
		public string Canceled { get; set; }

		/// <summary>
		/// Width, Length and Height are Float fields of size 11 with the Quantity subtype; no unit
		/// is stored with them.
		/// </summary>
		[SboColumnDefinition("U_Width", "Width", SboFieldType.Float, 11, SboFieldSubType.Quantity)]
		[SboUserDefinedObjectField(true, true)]
		public double Width { get; set; }

		[SboColumnDefinition("U_Length", "Length", SboFieldType.Float, 11, SboFieldSubType.Quantity)]
		[SboUserDefinedObjectField(true, true)]
		public double Length { get; set; }

		[SboColumnDefinition("U_Height", "Height", SboFieldType.Float, 11, SboFieldSubType.Quantity)]
		[SboUserDefinedObjectField(true, true)]
		public double Height { get; set; }
	}
}
