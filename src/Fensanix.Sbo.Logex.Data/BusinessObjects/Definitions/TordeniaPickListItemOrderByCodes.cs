/*
 * Codes for ordering items on a pick list; CUSTOM_STORED_PROCEDURE's value is the short form
 * CustomSP, not its constant name.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
	public static class TordeniaPickListItemOrderByCodes
	{
		public const string FULL_LOCATION_NO_PICK = "FullLocationNoPick";
		public const string FULL_PICKEDITEM_LOCATION = "FullPickedItemLocation";
		public const string SEQUENCE_LOCATION_FULLLUID = "SequenceLocationFullLUID";
        public const string CUSTOM_STORED_PROCEDURE = "CustomSP";
    }
}
