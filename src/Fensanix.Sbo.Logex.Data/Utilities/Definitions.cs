/*
 * Shared constants: a ';' separator as a char and as a string, localization field names,
 * "True"/"False" text for a canceled flag, a column header row and language code strings. These
 * are public static fields, not const or readonly, so any code can reassign them at run time.
 */
namespace Fensanix.Sbo.Logex.Data.Utilities {
   /// <summary>
   /// This Class is just to help to use the global constant values
   /// </summary>
   public static class Definitions {
      /// <summary>
      /// Holds the same character as SEPARATOR, so change both together.
      /// </summary>
      public static char CHAR_SEP = ';';

      public static string SEPARATOR = ";";
      public static string TEST_ROOT = "TestRoot";
      public static string CANCELED = "Canceled";
      public static string LOCALIZATION_PROPERTY = "LocalizationProperty";
      public static string TORDENIA_LOCALIZATION_KEY = "TordeniaLocalizationKey";
      public static string LOCALIZATION_KEY = "LocalizationKey";
      public static string APPLICATION_TYPE_CODE = "ApplicationTypeCode";
      public static string LOCALIZATION_PROPERTIES = "LocalizationProperties";
      /// <summary>
      /// Holds "False", while CANCELED_TRUE holds "True".
      /// </summary>
      public static string CANCELED_INNER_TEXT = "False";
      public static string TORDENIA_LOCALIZATION_PROPERTY = "TordeniaLocalizationProperty";
      public static string EXTENSION_CODE = "ExtensionCode";
      public static string LOCALIZATION_VALUES = "LocalizationValues";
      public static string TORDENIA_LOCALIZATION_VALUE = "TordeniaLocalizationValue";
      public static string LOCALIZATION_VALUE = "LocalizationValue";
      public static string LANGUAGE_CODE = "LanguageCode";
      public static string NEW_LINE = "NEW_LINE";
      public static string CANCELED_TRUE = "True";
      /// <summary>
      /// The four field names and the ';' are written out literally, so this header does not follow
      /// changes to SEPARATOR or to the name fields above.
      /// </summary>
      public static string COLUMN_HEADER = "LocalizationKey;ApplicationTypeCode;LocalizationProperty;ExtensionCode";
      public static string ENGLISH = "3";
      public static string DUTCH = "16";
      public static string FRENCH = "22";

   }//Class
}//Namespace
