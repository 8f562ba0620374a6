/*
 * Resolves message keys to English display text for the slim screens. A static constructor fills a
 * built-in table of key/text pairs, and AddExtension registers further providers under an id.
 * GetMessage looks in the built-in table first, then asks each registered extension in turn. If no
 * one knows the key, it returns the key itself, so callers always get a string back. Both tables
 * are static and shared by the whole process, and KnownMessages hands out the live built-in table,
 * so callers can add or replace its texts as well.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Resources;

namespace Fensanix.Foundation.SlimScreen.WinGui {
  public static class MessageProvider {
    /// <summary>
    /// The static field initializers run before this body, so s_knownMessages already exists when
    /// the Add calls run; all of this happens before the class is first used.
    /// </summary>
    static MessageProvider() {
      s_knownMessages.Add("MSG_ERROR_NOT_A_LOCATION", "The value is not recognized as a location.");
      s_knownMessages.Add("MSG_QUESTION_QUIT_APPLICATION", "Are you sure you want to quit the application?");
      s_knownMessages.Add("MSG_TITLE_IDENTIFY_SSCC", "Scan an SSCC");
      s_knownMessages.Add("MSG_TITLE_SCAN_DESTINATION_LOCATION", "Scan a Destination Location");
      s_knownMessages.Add("MSG_TITLE_SELECT_DESTINATION_LOCATION", "Select a Destination Location");
      s_knownMessages.Add("MSG_ERROR_NO_SSCC_ON_BARCODE", "The barcode did not contain an SSCC");
      s_knownMessages.Add("MSG_TITLE_SELECT_PO_FILTER", "Select a filter");
      s_knownMessages.Add("MSG_BUTTON_PO_FILTER_EAN", "EAN");
      s_knownMessages.Add("MSG_BUTTON_PO_FILTER_NO_PO", "No PO");
      s_knownMessages.Add("MSG_BUTTON_PO_FILTER_PO_NUMBER", "PO Number");
      s_knownMessages.Add("MSG_BUTTON_PO_FILTER_SUPPLIER", "Supplier");
      s_knownMessages.Add("MSG_TITLE_ENTER_PO_NUMBER", "Enter the PO Number");
      s_knownMessages.Add("MSG_BUTTON_NO_SSCC", "No SSCC");
      s_knownMessages.Add("MSG_BUTTON_SAME_SSCC", "Same SSCC");
      s_knownMessages.Add("MSG_LBL_PO_STATUS_STILL_TO_RECEIVE", "Still to receive:");
      s_knownMessages.Add("MSG_TITLE_IDENTIFY_BATCH_NUMBER", "Identify Batch Number");
      s_knownMessages.Add("MSG_TITLE_ENTER_BEST_BEFORE_DATE", "Enter Best Before Date");
      s_knownMessages.Add("MSG_ERROR_ENTERED_BEST_BEFORE_DATE_INCORRECT", "The Best Before Date is not in correct format");
      s_knownMessages.Add("MSG_ERROR_NO_ITEM_SELECTED", "There was no item selected");
      s_knownMessages.Add("MSG_TITLE_SELECT_SUPPLIER", "Select a supplier");
      s_knownMessages.Add("MSG_TITLE_SELECT_PO", "Select a PO");
      s_knownMessages.Add("MSG_TITLE_SELECT_PRODUCT", "Select a Product");
      s_knownMessages.Add("MSG_TITLE_SELECT_SHIPPINGDOCK", "Select a Shipping Dock");
      s_knownMessages.Add("MSG_TITLE_SELECT_ROUTE", "Select a Route");
      s_knownMessages.Add("MSG_TITLE_SELECT_PICKLIST", "Select a Pick List");
      s_knownMessages.Add("MSG_ERROR_SSCC_NO_CORRECT_SHIPPING", "The SSCC is not correct. Please scan another one.");
      s_knownMessages.Add("MSG_TITLE_SCAN_GS1_LABEL", "Scan a GS1 label");
      s_knownMessages.Add("MSG_TITLE_SCAN_NEXT_GS1_LABEL", "Scan the next GS1 label");
      s_knownMessages.Add("MSG_ERROR_OPERATION_NOT_SUPPORTED", "This operation is not supported.");
      s_knownMessages.Add("MSG_ERROR_NO_PO_FOUND", "There was no PO Found.");
      s_knownMessages.Add("MSG_BUTTON_SELECT_PRODUCT", "Select a Product");
      s_knownMessages.Add("MSG_TITLE_ENTER_QUANTITY", "Enter the number of items");
      s_knownMessages.Add("MSG_ERROR_NO_PRODUCT_ON_BARCODE", "The barcode does not contain a product.");
      s_knownMessages.Add("MSG_ERROR_BATCH_NUMBER_CANNOT_BE_EMPTY", "You should fill in a batch number.");
      s_knownMessages.Add("MSG_TITLE_SELECT_TASK", "Select a task");
      s_knownMessages.Add("MSG_BUTTON_STOP_SSCC", "Stop SSCC");
      s_knownMessages.Add("MSG_BUTTON_PICKLIST", "Pick List");
      s_knownMessages.Add("MSG_BUTTON_ROUTE", "Route");
      s_knownMessages.Add("MSG_TITLE_SELECT_LOCATION", "Select a location");
      s_knownMessages.Add("MSG_TITLE_SCAN_LOCATION", "Scan a location");
      s_knownMessages.Add("MSG_ERROR_INTERNAL_ERROR", "Unknown error occured. Please contact Fensanix.");
      s_knownMessages.Add("MSG_ERROR_INCORRECT_PRODUCT", "The product is not correct.");
      s_knownMessages.Add("MSG_TITLE_SELECT_BATCH_NUMBER", "Select a batch number");
      s_knownMessages.Add("MSG_BUTTON_SELECT_LOCATION", "Select location");
      // This line registers two keys, the general move order error and its location-specific
      // variant.
      s_knownMessages.Add("MSG_ERROR_NO_MATCHING_MO_FOUND", "No matching move order found."); s_knownMessages.Add("MSG_ERROR_NO_MATCHING_MO_FOUND_FOR_LOCATION", "No matching move order found for the location.");
      s_knownMessages.Add("MSG_ERROR_NO_COMPANY_FOUND", "No company found.");
      s_knownMessages.Add("MSG_ERROR_NO_REPORT_FOUND", "No report found.");
      s_knownMessages.Add("MSG_ERROR_NO_PRINTER_FOUND", "No printer found.");
      s_knownMessages.Add("MSG_ERROR_SSCC_ALREADY_EXISTS", "The sscc already exists in the system. Cannot add products on it.");
    }

    /// <summary>
    /// Keyed by extension id; GetMessage tries the providers in whatever order this dictionary
    /// enumerates them.
    /// </summary>
    private static TordeniaDictionary<String, IMessageProvider> s_extensions = new TordeniaDictionary<String, IMessageProvider>();
    private static TordeniaDictionary<String, String> s_knownMessages = new TordeniaDictionary<String, String>();

    /// <summary>
    /// Returns the live dictionary, not a copy.
    /// </summary>
    public static TordeniaDictionary<String, String> KnownMessages {
      get {
        return s_knownMessages;
      }
    }

    /// <summary>
    /// Validate checks both arguments before anything is stored, so an empty id or a null provider
    /// never reaches the table.
    /// </summary>
    public static void AddExtension(String extensionId, IMessageProvider extension) {
      Validate.IsNotNullOrEmpty(extensionId, "extensionId");
      Validate.IsNotNull(extension, "extension");

      // Registering an id that is already present replaces its provider instead of calling Add
      // again, so each id keeps exactly one provider.
      if (s_extensions.ContainsKey(extensionId)) {
        s_extensions[extensionId] = extension;
      } else {
        s_extensions.Add(extensionId, extension);
      }
    }

    /// <summary>
    /// Built-in texts take precedence, so an extension cannot override a key that is already in
    /// s_knownMessages.
    /// </summary>
    public static String GetMessage(String key) {
      // Please do not throw an exception
      if (String.IsNullOrEmpty(key)) {
        // A null or empty key yields an empty string, not the key itself.
        return String.Empty;
      }

      String msg = null;

      if (s_knownMessages.TryGetValue(key, out msg)) {
        return msg;
      }

      foreach (KeyValuePair<string, IMessageProvider> extension in s_extensions) {
        // A null result means the extension does not know the key; any non-null result, even an
        // empty string, stops the search.
        msg = extension.Value.GetMessage(key);

        if (msg != null) {
          return msg;
        }
      }

      // An unknown key comes back as-is, so GetMessage("MSG_FOO") yields "MSG_FOO" and a missing
      // text shows on screen as its raw key.
      return key;
    }
  }
}
