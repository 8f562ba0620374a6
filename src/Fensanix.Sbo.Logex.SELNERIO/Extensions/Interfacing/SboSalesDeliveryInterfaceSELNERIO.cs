/*
 * Writes one date's sales deliveries to a single fixed-width text file. ExportAll runs a query
 * inside a transaction scope and turns each row into one record, padding or cutting every value
 * with GetFixedLengthValue. It then passes the UTF-8 bytes to the caller's delegate. The other
 * interface methods throw NotSupportedException, and all values are formatted with the invariant
 * culture held in Defs.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Transactions;


namespace Fensanix.Sbo.Logex.SELNERIO.Extensions.Interfacing
{
  public class SboSalesDeliveryInterfaceSELNERIO : ISboSalesDeliveryInterface
  {
    #region Constants, Enums & Structs

    public static class IDs
    {
      public const string ExtCode = "SELNERIO_IDLN";
    }

    private struct Defs
    {
      /// <summary>
      /// The invariant culture keeps number formatting independent of the machine's regional
      /// settings.
      /// </summary>
      public static readonly CultureInfo FileCulture = CultureInfo.InvariantCulture;
    };

    #endregion

    #region Variables

    private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    #endregion

    #region Properties

    #endregion

    #region Methods

    public string[] GetFiles(string inputPath)
    {
      //NOT NEEDED!
      throw new NotSupportedException();
    }

    public int ImportSalesDelivery(string filePath, SboConnection conn)
    {
      //NOT NEEDED!
      throw new NotSupportedException();
    }

    public bool Export(SboSalesDeliveryData data, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn)
    {
      //NOT NEEDED!
      throw new NotSupportedException();
    }

    /// <summary>
    /// Returns false and writes no file when the query finds no rows, and returns true once the
    /// delegate has received the file. Any exception is logged and rethrown, and because Complete
    /// is then never reached, disposing the scope rolls it back.
    /// </summary>
    public bool ExportAll(DateTime deliveryDate, TordeniaDbConnection conn, FileCompleteDelegate fileCompleteDelegate)
    {
      using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
      {
        try
        {
          // The timestamp is taken once, so the single file name is ORDR_ followed by 17 digits in
          // yyyyMMddHHmmssfff order.
          DateTime dtNow = DateTime.Now;
          string sql = SboCommands.GetSalesExportData(deliveryDate, conn.DbCultureInfo);
          using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sql, conn))
          {
            if (rs.EoF)
            {
              // Completes the scope before the early return. Without this, disposing the scope
              // would roll it back.
              transactionScope.Complete();
              return false;
            }

            string dateTimeString = dtNow.ToString("yyyyMMddHHmmssfff");
            string fileName = StringHelper.MakeValidFileName(string.Format("ORDR_{0}.txt", dateTimeString));

            StringBuilder sb = new StringBuilder();

            // Each row becomes one record of 276 characters, the sum of the field widths from 5
            // for the sender to 30 for NumAtCard. If any field changes width, every field after it
            // shifts.
            while (!rs.EoF)
            {
              sb.Append("84020"); //Afzender 5
              string deliveryNumber = Convert.ToString(rs["DeliveryNumber"], Defs.FileCulture);
              // The order number is zero-filled on the left, so 4711 becomes 00004711.
              sb.Append(GetFixedLengthValue(deliveryNumber, 8, '0', true)); //Ordernummer 8
              sb.Append(GetFixedLengthValue(Convert.ToString(rs["DeliveryType"], Defs.FileCulture), 1, ' ', true)); //Opdrachtsoort 1 P: Pick, R: Retour
              sb.Append("F"); //Orderdefenitie 1
              sb.Append(GetFixedLengthValue(Convert.ToString(rs["Name1"], Defs.FileCulture), 40, ' ', false)); //Naam1 40
              sb.Append(GetFixedLengthValue(Convert.ToString(rs["Name2"], Defs.FileCulture), 40, ' ', false)); //Naam2 40
              // Street and house number are joined with a space before padding, so the space
              // remains even when both are empty.
              sb.Append(GetFixedLengthValue(string.Format("{0} {1}", Convert.ToString(rs["Street"], Defs.FileCulture), Convert.ToString(rs["StreetNo"], Defs.FileCulture)), 40, ' ', false)); //Straat 40 
              sb.Append(GetFixedLengthValue(Convert.ToString(rs["ZipCode"], Defs.FileCulture), 6, ' ', false)); //Postcode 6
              sb.Append(GetFixedLengthValue(Convert.ToString(rs["City"], Defs.FileCulture), 25, ' ', false)); //Plaats 25
              sb.Append(GetFixedLengthValue(Convert.ToString(rs["CountryPrefix"], Defs.FileCulture), 2, ' ', false)); //Prefix 2
              int collies = Convert.ToInt32(rs.GetTypedValue<Int32>("NumberOfColli"));
              int halfPallets = Convert.ToInt32(rs.GetTypedValue<Int32>("NumberOfHalfPallets"));
              int pallets = Convert.ToInt32(rs.GetTypedValue<Int32>("NumberOfPallets"));
              sb.Append(GetFixedLengthValue(Convert.ToString(collies, Defs.FileCulture), 3, ' ', true)); //Collie aantal 3
              sb.Append(GetFixedLengthValue(Convert.ToString(pallets, Defs.FileCulture), 3, ' ', true)); //Paletten enkel 3
              // Convert.ToInt32 rounds a double to the nearest integer, with ties going to the
              // even one, so 12.5 becomes 12 and 13.5 becomes 14.
              sb.Append(GetFixedLengthValue(Convert.ToString(Convert.ToInt32(rs.GetTypedValue<double>("TotalWeight")), Defs.FileCulture), 5, ' ', true)); //Gewicht 5
              sb.Append(GetFixedLengthValue(Convert.ToString(Convert.ToInt32(rs.GetTypedValue<double>("RemboursInCent")), Defs.FileCulture), 7, ' ', true)); //Rembours in cent 7
              sb.Append(GetFixedLengthValue(Convert.ToString(rs.GetTypedValue<string>("ExtraComment"), Defs.FileCulture), 60, ' ', true)); //Commentaar 60
              sb.Append(GetFixedLengthValue(Convert.ToString(rs.GetTypedValue<string>("NumAtCard"), Defs.FileCulture), 30, ' ', true)); //NumAtCard 30

              rs.MoveNext();
              // A CRLF goes only between records, so the file ends without a line break.
              if (!rs.EoF)
              {
                sb.Append("\r\n");
              }
            }

            // The delegate gets the UTF-8 bytes with null as its third argument. A non-ASCII
            // character takes more than one byte, so a record can exceed 276 bytes.
            if (fileName != null)
              fileCompleteDelegate(fileName, Encoding.UTF8.GetBytes(sb.ToString()), null);
          }
        }
        catch (Exception ex)
        {
          s_log.Error("", ex);
          throw ex;
        }

        transactionScope.Complete();
      }
      return true;
    }

    /// <summary>
    /// Pads on the chosen side, then keeps the first length characters: "42", 8, '0', left gives
    /// 00000042. Too-long values lose their right end whichever side is padded, so "123456789" with
    /// length 8 gives 12345678. Null gives length padding characters.
    /// </summary>
    public string GetFixedLengthValue(string value, int length, char paddingChar, bool leftPadding)
    {
      if (value != null)
      {
        if (leftPadding)
        {
          value = value.PadLeft(length, paddingChar);
        }
        else
        {
          value = value.PadRight(length, paddingChar);
        }
        return value.Substring(0, length);
      }
      return "".PadLeft(length, paddingChar);
    }

   

    #endregion

  }
  #region Nested Types

  #endregion
}
