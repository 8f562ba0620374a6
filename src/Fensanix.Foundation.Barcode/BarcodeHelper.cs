/*
 * Turns scanned barcode strings into a BarcodeContainer and builds strings back out of one.
 * StripSpecialCharacters logs the scan as hex and decides whether it is GS1: it is when it carries
 * an FNC1 marker or the caller forces it. It then drops any text before a listed marker and
 * removes the AIM prefix. ParseElementString either hands the result to GS1_128 to fill the
 * container's GS1Data or stores it whole as FreeBarcode. BuildElementString and BuildDigitString
 * take the GS1 path whenever GS1DataObject is set. One appSettings switch, cached in static
 * fields, widens what counts as GS1.
 */
using Fensanix.Foundation.GS1.Barcodes;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Fensanix.Foundation.Diagnostics;
using GS1 = Fensanix.Foundation.GS1;

namespace Fensanix.Foundation.Barcode
{
  [Serializable]
  public class BarcodeHelper
  {
    private static readonly ILog s_log = LogProviderCommon.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    private static GS1_128 s_gs1_128 = null;

    private static bool s_parseCode128AsGS1 = false;
    /// <summary>
    /// Cache for ParseCode128AsGS1. The string holds the raw setting and doubles as the loaded
    /// flag, so a missing or empty setting is looked up again on every call.
    /// </summary>
    private static string s_strParseCode128AsGS1 = null;

    public static bool ParseCode128AsGS1()
    {
      if (String.IsNullOrEmpty(s_strParseCode128AsGS1))
      {
        s_strParseCode128AsGS1 = ConfigurationManager.AppSettings[GS1.Definitions.PARSE_CODE128_AS_GS1_BARCODE];
        // Boolean.TryParse accepts "true" or "false" in any case. An unparsable value such as
        // "yes" leaves the flag false but is still cached, so it is not read again.
        if (!Boolean.TryParse(s_strParseCode128AsGS1, out s_parseCode128AsGS1))
        {
          s_parseCode128AsGS1 = false;
        }
      }

      return s_parseCode128AsGS1;
    }

    /// <summary>
    /// Either fills GS1Data through GS1_128 and returns its error, or stores the text as
    /// FreeBarcode and returns null. forceGS1_128 sends any input down the GS1 path.
    /// </summary>
    public static FensanixError ParseElementString(string elementString, bool forceGS1_128, BarcodeContainer barcodeContainer)
    {
      bool bHadGS1FncCharacter;
      elementString = StripSpecialCharacters(elementString, forceGS1_128, out bHadGS1FncCharacter);

      if (bHadGS1FncCharacter)
      {
        if (s_gs1_128 == null)
        {
          s_gs1_128 = new GS1_128();
        }

        if (barcodeContainer.GS1DataObject == null)
        {
          barcodeContainer.GS1DataObject = new GS1.GS1Data();
        }

        // FreeBarcode is left untouched on this path.
        return GS1_128.ParseElementString(elementString, barcodeContainer.GS1DataObject);
      }
      else
      {
        // Any existing GS1DataObject is kept, and the build methods prefer it over FreeBarcode.
        barcodeContainer.FreeBarcode = elementString;
        return null;
      }
    }

    public static bool HasGS1FncCharacter(string elementString)
    {
      List<String> lTypesToCheck = new List<string>();
      lTypesToCheck.AddRange(GS1.GS1Helper.Fnc1Types);

      // With the switch on, these two identifiers also count as GS1 markers anywhere in the
      // string.
      if (BarcodeHelper.ParseCode128AsGS1())
      {
        lTypesToCheck.Add("]C0");
        lTypesToCheck.Add("]d1");
      }

      bool bHasFNC = false;
      if (GS1.GS1Helper.StartsWithPrefixedFnc1Type(elementString, null) ||
          GS1.GS1Helper.StartsWithPrefixedFnc1Type(elementString, GS1.GS1Helper.GS) ||
          lTypesToCheck.Any(elementString.Contains))
      {
        bHasFNC = true;
      }

      return bHasFNC;
    }

    public static string StripSpecialCharacters(string elementString, bool forceGS1_128, out bool hadGS1FncCharacter)
    {
      // Each char is logged as its code in hex, so "A1" gives "0x41 0x31 " and invisible
      // separators such as 0x1D show up in the log.
      StringBuilder sbHex = new StringBuilder();
      foreach (char c in elementString.ToCharArray())
      {
        int iCharHex = Convert.ToInt32(c);
        sbHex.Append(String.Format("0x{0:X2} ", iCharHex));
      }

      s_log.InfoFormat("Barcode string {0} scanned with hex value: {1}", elementString, sbHex.ToString());

      if (BarcodeHelper.HasGS1FncCharacter(elementString) || forceGS1_128)
      {
        // For each listed marker found, everything before its first occurrence is cut. For
        // example, "xy" + marker + "01…" keeps marker + "01…". Later entries search the already
        // shortened string.
        foreach (string searchPrefix in GS1.GS1Helper.Fnc1Types)
        {
          if (elementString.IndexOf(searchPrefix, StringComparison.OrdinalIgnoreCase) >= 0)
          {
            elementString = elementString.Substring(elementString.IndexOf(searchPrefix, StringComparison.OrdinalIgnoreCase), elementString.Length - elementString.IndexOf(searchPrefix, StringComparison.OrdinalIgnoreCase));
          }
        }

        // true also drops a leading marker, so the GS1 parser receives bare AI data.
        elementString = StripAimIds(elementString, true);

        hadGS1FncCharacter = true;
        return elementString;
      }
      else
      {
        // Only the AIM prefix is removed here; a leading listed marker is kept.
        elementString = StripAimIds(elementString);

        hadGS1FncCharacter = false;
        return elementString;
      }
    }

    public static string BuildElementString(string printerGS, BarcodeContainer barcodeContainer)
    {
      if (barcodeContainer.GS1DataObject != null)
      {
        if (s_gs1_128 == null)
        {
          s_gs1_128 = new GS1_128();
        }

        return GS1_128.BuildElementString(barcodeContainer.GS1DataObject, printerGS);
      }
      else
      {
        StringBuilder sbElementString = new StringBuilder();
        // FreeBarcode is wrapped in the printer separator on both sides. With "~" and "ABC" the
        // result is "~ABC~"; a null FreeBarcode gives "~~".
        sbElementString.Append(printerGS);
        sbElementString.Append(barcodeContainer.FreeBarcode);
        sbElementString.Append(printerGS);

        return sbElementString.ToString();
      }
    }

    public static string BuildDigitString(BarcodeContainer barcodeContainer)
    {
      if (barcodeContainer.GS1DataObject != null)
      {
        if (s_gs1_128 == null)
        {
          s_gs1_128 = new GS1_128();
        }

        return GS1_128.BuildDigitString(barcodeContainer.GS1DataObject);
      }
      else
      {
        return barcodeContainer.FreeBarcode;
      }
    }

    /// <summary>
    /// Precedence is GTIN, GTINLU, VariableGTIN, ItemBarcode, then FreeBarcode. It returns null
    /// when the container is null or every one of these is empty.
    /// </summary>
    public static string GetProductIdentification(BarcodeContainer barcodeContainer)
    {
      if (barcodeContainer != null)
      {
        if (barcodeContainer.GS1DataObject != null)
        {
          if (!String.IsNullOrEmpty(barcodeContainer.GS1DataObject.GTIN))
          {
            return barcodeContainer.GS1DataObject.GTIN;
          }
          if (!String.IsNullOrEmpty(barcodeContainer.GS1DataObject.GTINLU))
          {
            return barcodeContainer.GS1DataObject.GTINLU;
          }
          if (!String.IsNullOrEmpty(barcodeContainer.GS1DataObject.VariableGTIN))
          {
            return barcodeContainer.GS1DataObject.VariableGTIN;
          }
          if (!String.IsNullOrEmpty(barcodeContainer.ItemBarcode))
          {
            return barcodeContainer.ItemBarcode;
          }
          if (!String.IsNullOrEmpty(barcodeContainer.FreeBarcode))
          {
            return barcodeContainer.FreeBarcode;
          }
        }
        else
        {
          if (!String.IsNullOrEmpty(barcodeContainer.ItemBarcode))
          {
            return barcodeContainer.ItemBarcode;
          }
          else
          {
            // Without GS1 data this can return null or an empty FreeBarcode.
            return barcodeContainer.FreeBarcode;
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Only the three GTIN fields count, and gs1Data must not be null.
    /// </summary>
    public static string GetProductIdentification(Fensanix.Foundation.GS1.GS1Data gs1Data)
    {
      if (!String.IsNullOrEmpty(gs1Data.GTIN))
      {
        return gs1Data.GTIN;
      }
      if (!String.IsNullOrEmpty(gs1Data.GTINLU))
      {
        return gs1Data.GTINLU;
      }
      if (!String.IsNullOrEmpty(gs1Data.VariableGTIN))
      {
        return gs1Data.VariableGTIN;
      }

      return null;
    }

    public static bool CompareAsGTIN14(string gtinA, string gtinB, out FensanixError tordeniaError)
    {
      tordeniaError = null;

      // Two empty values are equal without an error; exactly one empty value gives false, also
      // without an error.
      if (String.IsNullOrEmpty(gtinA) || String.IsNullOrEmpty(gtinB))
        return (String.IsNullOrEmpty(gtinA) && String.IsNullOrEmpty(gtinB)) ? true : false;

      long lTempGTIN;

      // Only 8-, 13- or 14-character numbers pass. A 12-character value fails here with
      // InvalidBarcode.
      if (!(gtinA.Length == 8 || gtinA.Length == 13 || gtinA.Length == 14) || !Int64.TryParse(gtinA, out lTempGTIN))
      {
        tordeniaError = GS1.FensanixErrors.InvalidBarcode(s_log);
        return false;
      }

      if (!(gtinB.Length == 8 || gtinB.Length == 13 || gtinB.Length == 14) || !Int64.TryParse(gtinB, out lTempGTIN))
      {
        tordeniaError = GS1.FensanixErrors.InvalidBarcode(s_log);
        return false;
      }

      // Both values are left-padded to 14 digits, so "4006381333931" and "04006381333931" compare
      // equal.
      return gtinA.PadLeft(14, '0') == gtinB.PadLeft(14, '0') ? true : false;
    }

    /// <summary>
    /// ItemBarcode is not cleared, so GetProductIdentification can still return it afterwards.
    /// </summary>
    public static void ResetProductIdentification(BarcodeContainer barcode)
    {
      if (barcode != null)
      {
        barcode.FreeBarcode = null;
        if (barcode.GS1DataObject != null)
        {
          barcode.GS1DataObject.GTIN = null;
          barcode.GS1DataObject.GTINLU = null;
          barcode.GS1DataObject.VariableGTIN = null;
        }
      }
    }

    public static string StripAimIds(string input)
    {
      return BarcodeHelper.StripAimIds(input, false);
    }

    public static string StripAimIds(string input, bool alsoStripFnc1)
    {
      if (input == null)
      {
        return input;
      }

      String fnc1Character = null;
      // When the leading FNC1 marker is kept, its first three characters are saved before the
      // regex runs, so a marker that looks like an AIM prefix survives.
      if (!alsoStripFnc1)
      {
        foreach (string searchPrefix in GS1.GS1Helper.Fnc1Types)
        {
          if (input.StartsWith(searchPrefix, StringComparison.OrdinalIgnoreCase))
          {
            fnc1Character = input.Substring(0, 3);
            break;
          }
        }
      }

      //remove AIM id
      input = Regex.Replace(input, @"^\][a-zA-Z][0-9]", "");

      // A null marker concatenates as nothing, leaving just the stripped input.
      input = fnc1Character + input;

      return input;
    }

    public static double? GetQuantityForMeasureType(GS1.TordeniaItemGS1MeasureType measureType, BarcodeContainer container, double? defaultValue)
    {
      // A null container or one without GS1 data yields defaultValue.
      if (container?.GS1DataObject != null)
      {
        return GetQuantityForMeasureType(measureType, container.GS1DataObject, defaultValue);
      }

      return defaultValue;
    }

    /// <summary>
    /// Count, NetWeightKilo and NetWeightPound read GS1 fields. Any other measure type, or a
    /// measure with no field set, returns defaultValue.
    /// </summary>
    public static double? GetQuantityForMeasureType(GS1.TordeniaItemGS1MeasureType measureType, GS1.GS1Data gs1Data, double? defaultValue = null)
    {
      double? dQuantity = defaultValue;

      if (gs1Data != null)
      {
        switch (measureType)
        {
          case GS1.TordeniaItemGS1MeasureType.Count:

            if (gs1Data.Count.HasValue)
            {
              dQuantity = Convert.ToDouble(gs1Data.Count.Value);
            }
            break;
          case GS1.TordeniaItemGS1MeasureType.NetWeightKilo:
            // The first populated variant wins, checked from suffix 0 upward to 5.
            if (gs1Data.NetWeightKilo0.HasValue)
            {
              dQuantity = gs1Data.NetWeightKilo0.Value;
            }
            else if (gs1Data.NetWeightKilo1.HasValue)
            {
              dQuantity = gs1Data.NetWeightKilo1.Value;
            }
            else if (gs1Data.NetWeightKilo2.HasValue)
            {
              dQuantity = gs1Data.NetWeightKilo2.Value;
            }
            else if (gs1Data.NetWeightKilo3.HasValue)
            {
              dQuantity = gs1Data.NetWeightKilo3.Value;
            }
            else if (gs1Data.NetWeightKilo4.HasValue)
            {
              dQuantity = gs1Data.NetWeightKilo4.Value;
            }
            else if (gs1Data.NetWeightKilo5.HasValue)
            {
              dQuantity = gs1Data.NetWeightKilo5.Value;
            }
            break;
          case GS1.TordeniaItemGS1MeasureType.NetWeightPound:
            if (gs1Data.NetWeightPound0.HasValue)
            {
              dQuantity = gs1Data.NetWeightPound0.Value;
            }
            else if (gs1Data.NetWeightPound1.HasValue)
            {
              dQuantity = gs1Data.NetWeightPound1.Value;
            }
            else if (gs1Data.NetWeightPound2.HasValue)
            {
              dQuantity = gs1Data.NetWeightPound2.Value;
            }
            else if (gs1Data.NetWeightPound3.HasValue)
            {
              dQuantity = gs1Data.NetWeightPound3.Value;
            }
            else if (gs1Data.NetWeightPound4.HasValue)
            {
              dQuantity = gs1Data.NetWeightPound4.Value;
            }
            else if (gs1Data.NetWeightPound5.HasValue)
            {
              dQuantity = gs1Data.NetWeightPound5.Value;
            }
            break;
        }
      }

      return dQuantity;
    }

    public static object GetValue(string ai, GS1.GS1Data gs1Data, object defaultValue)
    {
      return GS1_128.GetValue(ai, gs1Data, defaultValue);
    }

    public static void SetValue(string ai, GS1.GS1Data gs1Data, object value)
    {
      GS1_128.SetValue(ai, gs1Data, value);
    }

    public static void SetGTIN(string gtin, BarcodeContainer container)
    {
      if (container == null)
      {
        container = new BarcodeContainer();
      }

      // GS1_128.SetGTIN needs a GS1Data to write into, so one is created on demand.
      if (container.GS1DataObject == null)
      {
        container.GS1DataObject = new GS1.GS1Data();
      }

      GS1_128.SetGTIN(gtin, container.GS1DataObject);
    }
  }
}
