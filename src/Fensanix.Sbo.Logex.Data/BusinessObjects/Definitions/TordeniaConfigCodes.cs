/*
 * Collects the string codes under which configuration values are stored and looked up. The codes
 * form groups that share a prefix or pattern: interface-monitor paths, two sets of sales-order
 * alert settings, a second set of interface-monitor paths, an API key code, and GUI sort-field
 * settings.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
   public static class TordeniaConfigCodes
   {
      /// <summary>
      /// The in and out groups each have a path code, an archive path code and an error path code.
      /// </summary>
      public const string INTERFACE_MONITOR_IN_PATH = "IM_I_PTH";
      public const string INTERFACE_MONITOR_IN_ARCHIVE_PATH = "IM_I_A_P";
      public const string INTERFACE_MONITOR_IN_ERROR_PATH = "IM_I_E_P";

      public const string INTERFACE_MONITOR_OUT_PATH = "IM_O_PTH";
      public const string INTERFACE_MONITOR_OUT_ARCHIVE_PATH = "IM_O_A_P";
      public const string INTERFACE_MONITOR_OUT_ERROR_PATH = "IM_O_E_P";

      /// <summary>
      /// Every code in the group that follows begins with this prefix.
      /// </summary>
      public const string PREFIX_AUTO_SALESORDER_PICKLIST_GENERATOR = "ASOPLG/";

      public const string PART_STOCKED_SO_NODEL_ALERT_ENABLED = "ASOPLG/PS_SO_NODL_AE";

      public const string PART_STOCKED_SO_NODEL_ALERT_RECIPIENTS = "ASOPLG/PS_SO_NODL_AR";

      public const string PART_STOCKED_SO_NODEL_ALERT_TEXT = "ASOPLG/PS_SO_NODL_AT";

      public const string PART_STOCKED_SO_DEL_ALERT_ENABLED = "ASOPLG/PS_SO_DL_AE";

      public const string PART_STOCKED_SO_DEL_ALERT_RECIPIENTS = "ASOPLG/PS_SO_DL_AR";

      public const string PART_STOCKED_SO_DEL_ALERT_TEXT = "ASOPLG/PS_SO_DL_AT";

      /// <summary>
      /// The codes that follow start with this prefix plus "P_", which keeps them apart from the
      /// "ASOPLG/" codes that end the same way.
      /// </summary>
      public const string PREFIX_AUTO_SALESORDER_PICKLISTPROPOSAL_GENERATOR = "ASPG/";
      public const string PLP_PART_STOCKED_SO_NODEL_ALERT_ENABLED = "ASPG/P_PS_SO_NODL_AE";

      public const string PLP_PART_STOCKED_SO_NODEL_ALERT_RECIPIENTS = "ASPG/P_PS_SO_NODL_AR";

      public const string PLP_PART_STOCKED_SO_NODEL_ALERT_TEXT = "ASPG/P_PS_SO_NODL_AT";

      public const string PLP_PART_STOCKED_SO_DEL_ALERT_ENABLED = "ASPG/P_PS_SO_DL_AE";

      public const string PLP_PART_STOCKED_SO_DEL_ALERT_RECIPIENTS = "ASPG/P_PS_SO_DL_AR";

      public const string PLP_PART_STOCKED_SO_DEL_ALERT_TEXT = "ASPG/P_PS_SO_DL_AT";
      #region beas

      /// <summary>
      /// These repeat the six path codes above with "IW" in place of "IM".
      /// </summary>
      public const string INTERFACE_MONITOR_IN_PATH_WA = "IW_I_PTH";
      public const string INTERFACE_MONITOR_IN_ARCHIVE_PATH_WA = "IW_I_A_P";
      public const string INTERFACE_MONITOR_IN_ERROR_PATH_WA = "IW_I_E_P";

      public const string INTERFACE_MONITOR_OUT_PATH_WA = "IW_O_PTH";
      public const string INTERFACE_MONITOR_OUT_ARCHIVE_PATH_WA = "IW_O_A_P";
      public const string INTERFACE_MONITOR_OUT_ERROR_PATH_WA = "IW_O_E_P";
      #endregion

      public const string GOOGLE_API_KEY = "G_APIKEY";

      /// <summary>
      /// Both GUI codes begin with the value of PREFIX.
      /// </summary>
      public class Gui
      {
         public const string PREFIX = "GUI/";

         public const string OPEN_DOC_PICKLISTPROPOSALS_SORT_FIELDS = "GUI/OD_PLP_SRTFLDS";
         public const string OPEN_DOC_PICKLISTS_SORT_FIELDS = "GUI/OD_PL_SRTFLDS";
      }
   }
}
