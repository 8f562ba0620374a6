/*
 * Declares the SELNERIO item table, which adds a price setting user field to the columns it
 * inherits from TordeniaItemTable.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	public class TordeniaItemSELNERIOTable : TordeniaItemTable
	{
    #region Constants, Enums & Structs

    /// <summary>
    /// The new modifier hides the inherited Columns, so code that reaches Columns through this type
    /// also sees PriceSetting.
    /// </summary>
    public new class Columns : TordeniaItemTable.Columns
    {
      /// <summary>
      /// Holds one of the TordeniaPriceSettingColumnValues strings, either "Stuk" or "1000"; both fit in
      /// 10 characters.
      /// </summary>
      public static class PriceSetting
      {
        public const string NAME = "U_TORDENIA_SELNERIO_PRIC";
        public const string DESCR = "Prijssetting";
        public const SboFieldType TYPE = SboFieldType.Alpha;
        public const int SIZE = 10;
        public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
      }
    }

    #endregion

    #region .ctor

    public TordeniaItemSELNERIOTable() { }

    #endregion
  }
}
