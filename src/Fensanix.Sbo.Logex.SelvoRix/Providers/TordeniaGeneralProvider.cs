/*
 * Writes four fixed-width carrier text files for one delivery document and records each run in the
 * interface monitor. Export(docEntry, intfLogDocEntry) walks the ExportType values and calls the
 * per-type Export for each. The per-type Export opens or creates a monitor entry and reads the
 * output folder from the "IM_O_PTH" configuration. It then gets the file bytes and name from
 * ExportFile, writes the file, and saves or deletes the entry. ExportFile reads its rows through
 * BuildQuery.GetQueryView, which picks one view per export type, and takes its file name from
 * GetFileName.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Fensanix.Sbo.Logex.SelvoRix.Providers
{
  /// <summary>
  /// Exports the carrier files for one delivery document and records each run in the interface
  /// monitor.
  /// </summary>
  public class TordeniaGeneralProvider : TordeniaDocumentProvider<TordeniaPOD, TordeniaPODLine>
  {
    /// <summary>
    /// Logger named after the declaring type, shared by all instances; Export logs caught errors
    /// here and ExportFile passes it to RunQuery.
    /// </summary>
    private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Leaves Connection as the base constructor sets it; Export(docEntry, intfLogDocEntry) reads
    /// this.Connection, so that overload needs the connection set first.
    /// </summary>
    public TordeniaGeneralProvider()
      : base()
    {
    }

    /// <summary>
    /// Runs the parameterless constructor first, then stores the connection that the two-argument
    /// Export passes on to each per-type call.
    /// </summary>
    public TordeniaGeneralProvider(TordeniaDbConnection conn)
      : this()
    {
      // This is the only place in this class that assigns Connection.
      this.Connection = conn;
    }

    /// <summary>
    /// Returns the message of the deepest exception in the InnerException chain; for an exception
    /// wrapping another, the inner one's text is returned and the wrapper's is dropped.
    /// </summary>
    private string GetErrorMessage(Exception ex)
    {
      // Recursion ends at the first exception whose InnerException is null, so a chain of any
      // depth gives exactly one message.
      if (ex.InnerException != null) {
        return GetErrorMessage(ex.InnerException);
      }
      else {
        return ex.Message;
      }
    }

    /// <summary>
    /// Runs one export per ExportType value in enum declaration order, each with its own monitor
    /// entry unless intfLogDocEntry is given, in which case all four share that entry.
    /// </summary>
    public void Export(int docEntry, int? intfLogDocEntry)
    {
      // Enum.GetValues sorts by underlying value, here 0 to 3, which gives Address, Cons, Pack,
      // Article.
      foreach (ExportType exportType in Enum.GetValues(typeof(ExportType))) {
        // An exception thrown outside the per-type try block, for example from AddBO, GetBO or
        // UpdateBO, leaves this loop, so the remaining export types are not run.
        Export(docEntry, exportType, intfLogDocEntry, this.Connection);
      }
    }

    /// <summary>
    /// With no monitor entry a new one is added first, so even a failed run leaves a record; with
    /// an entry, its retry count is raised by one.
    /// </summary>
    public void Export(int docEntry, ExportType exportType, int? intfLogDocEntry, TordeniaDbConnection conn)
    {
      // The monitor provider uses the connection passed in, not this.Connection, so the entry is
      // read and saved on the same connection as the export queries.
      TordeniaInterfaceMonitorProvider tordeniaIntfLogProvider = new TordeniaInterfaceMonitorProvider(conn);
      // Stays null only until one of the two branches below assigns it; both branches end with a
      // loaded or new entry.
      TordeniaInterfaceMonitor tordeniaIntfLogDoc = null;
      if (intfLogDocEntry == null) {
        // The new entry is filled in memory first and only stored by AddBO below.
        tordeniaIntfLogDoc = tordeniaIntfLogProvider.GetNewBO();
        tordeniaIntfLogDoc.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
        tordeniaIntfLogDoc.Direction = TordeniaInterfaceMonitorDirection.Export;
        // The type code is the enum's integer written as text; PelsaliaTntConversion is the first
        // member, so the stored code is "0".
        tordeniaIntfLogDoc.InterfaceTypeCode = ((int)InterfaceTypeDefinition.PelsaliaTntConversion).ToString();
        // Links the monitor entry to the delivery document being exported, so the entry can be
        // matched back to it.
        tordeniaIntfLogDoc.LinkedDocEntry = docEntry;
        // AddBO runs before the try, so if it fails the exception leaves Export and no file is
        // written for this type.
        tordeniaIntfLogProvider.AddBO(tordeniaIntfLogDoc);
        // The added entry's DocEntry is taken as the key for the rest of this run.
        intfLogDocEntry = tordeniaIntfLogDoc.DocEntry;
      }
      else {
        // Loads the existing entry by key; its FileName from an earlier run is then compared with
        // the new file name below.
        tordeniaIntfLogDoc = tordeniaIntfLogProvider.GetBO((int)intfLogDocEntry);
        // The raised count is held in memory and stored by the UpdateBO or DeleteBO call at the
        // end of this method.
        ++tordeniaIntfLogDoc.NumberOfRetries;
      }

      // Only the false result of ExportFile clears this flag; the catch block leaves it true, so
      // an error result is saved on the entry.
      bool doCommit = true;
      try {
        // Both providers work on the passed connection; the convertor turns the stored
        // configuration text into a typed value.
        TordeniaConvertorProvider convertorProvider = new TordeniaConvertorProvider(conn);
        TordeniaConfigProvider configProvider = new TordeniaConfigProvider(conn);
        // The configuration record "IM_O_PTH" holds the output folder for all four files.
        TordeniaConfig pathConfig = configProvider.GetBO("IM_O_PTH");
        // Convert.ToString gives an empty string for a null value, and Directory.CreateDirectory
        // then throws on the empty path; that lands in the catch below as an Error result.
        string outPath = Convert.ToString(convertorProvider.GetConvertor(pathConfig.ConvertorCode).ConvertStringToObject(pathConfig.ConfigValue));
        //export..
        byte[] fileBytes = null;
        // Set by ExportFile from GetFileName, so it is filled even when the view returns no rows.
        string fileName = null;
        // ExportFile always returns true in this code, so the delete branch below is not reached
        // from it.
        if (ExportFile(docEntry, exportType, out fileBytes, out fileName, conn)) {
          //if there is already the same file name (filled by previous runs), then use it.
          if (string.IsNullOrEmpty(tordeniaIntfLogDoc.FileName)) {
            // The first run for this entry stores the generated name, for example "tntaddr.txt".
            tordeniaIntfLogDoc.FileName = fileName;
          }
          else if (string.Equals(tordeniaIntfLogDoc.FileName, fileName, StringComparison.OrdinalIgnoreCase)) {
            // When the stored name differs only in case, the stored spelling is used; e.g. stored
            // "TNTADDR.TXT" against "tntaddr.txt" writes "TNTADDR.TXT". A name that differs in
            // other ways keeps the new name for the file and leaves the stored one unchanged.
            fileName = tordeniaIntfLogDoc.FileName;
          }          
          // CreateDirectory does nothing when the folder already exists, so it is safe to call on
          // every run.
          Directory.CreateDirectory(outPath);
          // Path.Combine joins folder and name with the platform separator when the folder text
          // does not already end in one.
          var fullFileName = Path.Combine(outPath, fileName);
          // An existing file is never overwritten, so a retry after a successful write leaves the
          // earlier file as it is.
          if (fileBytes != null && !File.Exists(fullFileName)) {
            // Writing to a ".tmp" name and then moving it means a reader of the folder never sees
            // a half-written file.
            File.WriteAllBytes(fullFileName + ".tmp", fileBytes);
            // File.Move throws if the target exists; the existence check just above runs right
            // before it. WriteAllBytes overwrites a leftover ".tmp" from an earlier run that
            // failed between the two calls.
            File.Move(fullFileName + ".tmp", fullFileName);
          }          
        }
        else {
          // Clearing the flag sends the entry to DeleteBO at the end instead of UpdateBO.
          doCommit = false;
        }
        // Processed is also set when fileBytes is null or the target file already existed, so the
        // entry shows success even when no new file was written in this run.
        tordeniaIntfLogDoc.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
        // A log line is taken from the provider for this run and marked Processed; its timestamp
        // is local time from DateTime.Now.
        var tordeniaIntfLogDocLine = tordeniaIntfLogProvider.GetNewAddedLine(tordeniaIntfLogDoc, true);
        // DateTime.Now is local time, so the timestamps follow the server's time zone.
        tordeniaIntfLogDocLine.CreateDateTime = DateTime.Now;
        tordeniaIntfLogDocLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
      }
      catch (Exception exc) {
        // The log entry has an empty message; the exception passed with it carries the details.
        s_log.Error("", exc);
        // Any failure inside the try, whether reading configuration, running the query, reading a
        // column or writing the file, ends here with status Error.
        tordeniaIntfLogDoc.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
        var tordeniaIntfLogDocLine = tordeniaIntfLogProvider.GetNewAddedLine(tordeniaIntfLogDoc, true);
        tordeniaIntfLogDocLine.CreateDateTime = DateTime.Now;
        tordeniaIntfLogDocLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
        // Only the top-level exception's Message is stored on the error line.
        tordeniaIntfLogDocLine.Message = exc.Message;
      }      
      // The monitor entry is updated on success or error, and deleted only when ExportFile reports
      // nothing to export.
      if (true == doCommit) {
        // Persists the status, file name, retry count and the line added above for both the
        // success and the error result.
        tordeniaIntfLogProvider.UpdateBO(tordeniaIntfLogDoc, false /*de-activate*/, false /*populate*/);
      }
      else {
        // Reached only when ExportFile returns false; for an entry passed in by the caller this
        // also removes the earlier runs' record.
        tordeniaIntfLogProvider.DeleteBO(tordeniaIntfLogDoc);
      }   
    }

    /// <summary>
    /// The declaration order sets the order in which Export writes the four files.
    /// </summary>
    public enum ExportType
    {
      /// <summary>
      /// Members take the implicit values 0 to 3; inserting one in the middle changes the export
      /// order and the numbers of the members after it.
      /// </summary>
      Address,     
      Cons,
      Pack,
      Article,     
    }

    /// <summary>
    /// Builds one fixed-width line per row of the matching view for the document. When the view has
    /// no rows, fileBytes stays null and true is still returned.
    /// </summary>
    public bool ExportFile(int docEntry, ExportType exportType,
      out byte[] fileBytes, out string fileName, TordeniaDbConnection conn)
    {
      // Out parameters must be assigned on every path; these nulls are what the caller gets back
      // when the view has no rows.
      fileBytes = null;
      fileName = null;      

      // The name does not depend on the data, so it is fixed before the query runs.
      fileName = GetFileName(exportType);      
      // docEntry selects the rows; exportType selects which of the four views is read.
      var query = BuildQuery.GetQueryView(docEntry, exportType, conn.DbTool);
      // The using block releases the query result when reading ends, including when a column read
      // throws.
      using (var dataTable = SboRecordsetHelper.RunQuery(s_log, query, conn)) {
        // With zero rows no stream is built, so fileBytes stays null and the caller writes no
        // file.
        if (dataTable.RecordCount > 0) {
          // All lines are collected in memory; the file itself is written by the caller from the
          // returned bytes.
          MemoryStream stream = new MemoryStream();
          TextWriter writer = new StreamWriter(stream);
          // Starts reading at the first row before the loop walks the result to EoF.
          dataTable.MoveFirst();
          while (!dataTable.EoF) {

            switch (exportType) {
              // The 75 arguments are: account, delivery ID, service category, then the sender,
              // receiver, pick-up and delivery blocks, the four e-mail fields and
              // Environment.NewLine as index 74. A comma is written after each address block and
              // after the e-mail fields. The "Blank filler" column is read for both the sender and
              // delivery blocks. Each row ends with Environment.NewLine plus WriteLine's own line
              // break. Example: account "ABC" becomes "ABC" plus nine spaces.
              case ExportType.Address: {
                  // Each "{n,-w}" left-aligns the value and pads it with spaces to w characters;
                  // longer values are not cut, so a too-long field shifts every later column.
                  writer.WriteLine(string.Format(
                    "{0,-12}{1,-24}{2,-15}{3,-50}{4,-30}{5,-30}{6,-30}{7,-30}{8,-30}{9,-9}{10,-3}{11,-20}{12,-22}{13,-7}{14,-9}{15,-7}{16,-7}{17,-9}{18,-9}," +
                                    "{19,-15}{20,-50}{21,-30}{22,-30}{23,-30}{24,-30}{25,-30}{26,-9}{27,-3}{28,-20}{29,-22}{30,-7}{31,-9}{32,-7}{33,-7}{34,-9}{35,-9}," +
                                    "{36,-15}{37,-50}{38,-30}{39,-30}{40,-30}{41,-30}{42,-30}{43,-9}{44,-3}{45,-20}{46,-22}{47,-7}{48,-9}{49,-7}{50,-7}{51,-9}{52,-9}," +
                                    "{53,-15}{54,-50}{55,-30}{56,-30}{57,-30}{58,-30}{59,-30}{60,-9}{61,-3}{62,-20}{63,-22}{64,-7}{65,-9}{66,-7}{67,-7}{68,-9}{69,-9}," +
                                    "{70,-50}{71,-50}{72,-50}{73,-50},{74}",
                    dataTable.GetTypedValue<string>("Account number"),
                    dataTable.GetTypedValue<int>("Delivery ID"),
                    dataTable.GetTypedValue<string>("Service Category"),
                    dataTable.GetTypedValue<string>("Sender Name"),
                    dataTable.GetTypedValue<string>("Sender Street 1"),
                    dataTable.GetTypedValue<string>("Sender Street 2"),
                    dataTable.GetTypedValue<string>("Sender Street 3"),
                    dataTable.GetTypedValue<string>("Sender Town"),
                    dataTable.GetTypedValue<string>("Sender County"),
                    dataTable.GetTypedValue<string>("Sender Postcode"),
                    dataTable.GetTypedValue<string>("Sender Country"),
                    dataTable.GetTypedValue<string>("Sender VAT Number"),
                    dataTable.GetTypedValue<string>("Sender Contact Name"),
                    dataTable.GetTypedValue<string>("Sender Phone Part 1"),
                    dataTable.GetTypedValue<string>("Sender Phone Part 2"),
                    dataTable.GetTypedValue<string>("Blank filler"),
                    dataTable.GetTypedValue<string>("Sender Fax Part 1"),
                    dataTable.GetTypedValue<string>("Sender Fax Part 2"),
                    dataTable.GetTypedValue<string>("Sender TNT A/c No"),
                    dataTable.GetTypedValue<string>("Receiver Ref No"),
                    dataTable.GetTypedValue<string>("Receiver Name"),
                    dataTable.GetTypedValue<string>("Receiver Street 1"),
                    dataTable.GetTypedValue<string>("Receiver Street 2"),
                    dataTable.GetTypedValue<string>("Receiver Street 3"),
                    dataTable.GetTypedValue<string>("Receiver Town"),
                    dataTable.GetTypedValue<string>("Receiver County"),
                    dataTable.GetTypedValue<string>("Receiver Postcode"),
                    dataTable.GetTypedValue<string>("Receiver Country"),
                    dataTable.GetTypedValue<string>("Receiver VAT Number"),
                    dataTable.GetTypedValue<string>("Receiver Contact Name"),
                    dataTable.GetTypedValue<string>("Receiver Phone Part 1"),
                    dataTable.GetTypedValue<string>("Receiver Phone Part 2"),
                    dataTable.GetTypedValue<string>("Blank filler 2"),
                    dataTable.GetTypedValue<string>("Receiver Fax Part 1"),
                    dataTable.GetTypedValue<string>("Receiver Fax Part 2"),
                    dataTable.GetTypedValue<string>("Receiver TNT A/c No"),
                    dataTable.GetTypedValue<string>("Pick Up Ref No"),
                    dataTable.GetTypedValue<string>("Pick Up Name"),
                    dataTable.GetTypedValue<string>("Pick Up Street 1"),
                    dataTable.GetTypedValue<string>("Pick Up Street 2"),
                    dataTable.GetTypedValue<string>("Pick Up Street 3"),
                    dataTable.GetTypedValue<string>("Pick Up Town"),
                    dataTable.GetTypedValue<string>("Pick Up County"),
                    dataTable.GetTypedValue<string>("Pick Up Postcode"),
                    dataTable.GetTypedValue<string>("Pick Up Country"),
                    dataTable.GetTypedValue<string>("Pick Up VAT Number"),
                    dataTable.GetTypedValue<string>("Pick Up Contact Name"),
                    dataTable.GetTypedValue<string>("Pick Up Phone Part 1"),
                    dataTable.GetTypedValue<string>("Pick Up Phone Part 2"),
                    dataTable.GetTypedValue<string>("Blank filler 3"),
                    dataTable.GetTypedValue<string>("Pick Up Fax Part 1"),
                    dataTable.GetTypedValue<string>("Pick Up Fax Part 2"),
                    dataTable.GetTypedValue<string>("Pick Up TNT A/c No"),
                    dataTable.GetTypedValue<string>("Delivery Ref No"),
                    dataTable.GetTypedValue<string>("Delivery Name"),
                    dataTable.GetTypedValue<string>("Delivery Street 1"),
                    dataTable.GetTypedValue<string>("Delivery Street 2"),
                    dataTable.GetTypedValue<string>("Delivery Street 3"),
                    dataTable.GetTypedValue<string>("Delivery Town"),
                    dataTable.GetTypedValue<string>("Delivery County"),
                    dataTable.GetTypedValue<string>("Delivery Postcode"),
                    dataTable.GetTypedValue<string>("Delivery Country"),
                    dataTable.GetTypedValue<string>("Delivery VAT Number"),
                    dataTable.GetTypedValue<string>("Delivery Contact Name"),
                    dataTable.GetTypedValue<string>("Delivery Phone Part 1"),
                    dataTable.GetTypedValue<string>("Delivery Phone Part 2"),
                    dataTable.GetTypedValue<string>("Blank filler"),
                    dataTable.GetTypedValue<string>("Delivery Fax Part 1"),
                    dataTable.GetTypedValue<string>("Delivery Fax Part 2"),
                    dataTable.GetTypedValue<string>("Delivery TNT A/c No"),
                    dataTable.GetTypedValue<string>("Sender Email Address"),
                    dataTable.GetTypedValue<string>("Receiver Email Address"),
                    dataTable.GetTypedValue<string>("Pick Up Email Address"),
                    dataTable.GetTypedValue<string>("Delivery Email Address"),
                    Environment.NewLine
                  ));
                  break;
                }
              // The delivery ID is read as int and padded to 24 characters like any other value.
              // The number of parcels is also an int, placed in a 3-wide field, and the new line
              // is argument 27.
              case ExportType.Cons: {
                   // Index 19 is used twice, so the GroupID value is written into both a 1-wide
                   // and an 18-wide field; the format has 28 indexes (0 to 27) for 28 arguments.
                   writer.WriteLine(string.Format(
                    "{0,-12}{1,-24}{2,-8}{3,-15}{4,-60}{5,-5}{6,-1}{7,-1}{8,-3}{9,-3}{10,-3}{11,-3}{12,-4}{13,-8}{14,-3}{15,-11}{16,-11}{17,-3}{18,-7}{19,-1}{19,-18}{20,-5}{21,-35}{22,-35}{23,-35}{24,-35}{25,-20}{26,-50}{27}",
                    dataTable.GetTypedValue<string>("Account number"),
                    dataTable.GetTypedValue<int>("Delivery ID"),
                    dataTable.GetTypedValue<string>("Delivery date time"),
                    dataTable.GetTypedValue<string>("Consignment Number"),
                    dataTable.GetTypedValue<string>("Order special instructions"),
                    dataTable.GetTypedValue<string>("Service Level Code"),
                    dataTable.GetTypedValue<string>("Payment Indicator"),
                    dataTable.GetTypedValue<string>("Sub Service Option 1"),
                    dataTable.GetTypedValue<string>("Sub Service Option 2"),
                    dataTable.GetTypedValue<string>("Sub Service Option 3"),
                    dataTable.GetTypedValue<string>("Sub Service Option 4"),
                    dataTable.GetTypedValue<int>("Number Of Parcels"),
                    dataTable.GetTypedValue<string>("Weight"),
                    dataTable.GetTypedValue<string>("Currency Code"),
                    dataTable.GetTypedValue<string>("Consigment Value"),
                    dataTable.GetTypedValue<string>("Insurance Value"),
                    dataTable.GetTypedValue<string>("Insurance Currency"),
                    dataTable.GetTypedValue<string>("Total Volume"),
                    dataTable.GetTypedValue<string>("Hazardous Indicator"),
                    dataTable.GetTypedValue<string>("GroupID"),
                    dataTable.GetTypedValue<string>("Service trigger"),
                    dataTable.GetTypedValue<string>("Comments Line 1"),
                    dataTable.GetTypedValue<string>("Comments Line 2"),
                    dataTable.GetTypedValue<string>("Comments Line 3"),
                    dataTable.GetTypedValue<string>("Comments Line 4"),
                    dataTable.GetTypedValue<string>("Comments Line 5"), 
                    dataTable.GetTypedValue<string>("Unilab Printer Name"),
                    Environment.NewLine
                  ));
                  break;
                }
              // Counting the arguments, "Free Format 5" is index 18 and "Package Code" is index
              // 19. Package Code is therefore written into both the 35-wide and the 10-wide field,
              // and index 20 is the new line.
              case ExportType.Pack: {
                  // Index 19 appears twice, writing "Free Format 5" into both a 35-wide and a
                  // 10-wide field; "Package Code" fills index 20.
                  writer.WriteLine(string.Format(
                    "{0,-12}{1,-24}{2,-2}{3,-20}{4,-4}{5,-10}{6,-3}{7,-3}{8,-3}{9,-3}{10,-7}{11,-8}{12,-70}{13,-20}{14,-3}{15,-35}{16,-35}{17,-35}{18,-35}{19,-35}{19,-10}{20}",
                    dataTable.GetTypedValue<string>("Account number"),
                    dataTable.GetTypedValue<int>("Delivery ID"),
                    dataTable.GetTypedValue<int>("Package Seq"),
                    dataTable.GetTypedValue<string>("Type Description"),
                    dataTable.GetTypedValue<string>("Total Article Count"),
                    dataTable.GetTypedValue<string>("Markings"),
                    dataTable.GetTypedValue<string>("Height"),
                    dataTable.GetTypedValue<string>("Width"),
                    dataTable.GetTypedValue<string>("Depth"),
                    dataTable.GetTypedValue<string>("Volume"),
                    dataTable.GetTypedValue<string>("Weight"),
                    dataTable.GetTypedValue<string>("Reference"),
                    dataTable.GetTypedValue<string>("Scan Ref ID"),
                    dataTable.GetTypedValue<int>("Quantity Nr"),
                    dataTable.GetTypedValue<string>("Free Format 1"),
                    dataTable.GetTypedValue<string>("Free Format 2"),
                    dataTable.GetTypedValue<string>("Free Format 3"),
                    dataTable.GetTypedValue<string>("Free Format 4"),
                    dataTable.GetTypedValue<string>("Free Format 5"),
                    dataTable.GetTypedValue<string>("Package Code"),
                    Environment.NewLine
                  ));
                  break;
                }
              // Quantity, weight and gross value are read as double and formatted with the current
              // culture. With a German culture, for example, 1.5 is written as "1,5" and fills 3
              // of the 8 characters of the weight field.
              case ExportType.Article: {
                  // Each of the 31 columns has its own width; the new line argument (index 31)
                  // ends the row.
                  writer.WriteLine(string.Format(
                    "{0,-12}{1,-24}{2,-2}{3,-2}{4,-30}{5,-3}{6,-8}{7,-11}{8,-3}{9,-10}{10,-15}{11,-30}{12,-78}{13,-78}{14,-78}{15,-8}{16,-10}{17,-35}{18,-4}{19,-5}{20,-4}{21,-4}{22,-30}{23,-4}{24,-13}{25,-30}{26,-8}{27,-4}{28,-15}{29,-30}{30,-8}{31}",
                    dataTable.GetTypedValue<string>("Account number"),
                    dataTable.GetTypedValue<int>("Delivery ID"),
                    dataTable.GetTypedValue<int>("Package Seq"),
                    dataTable.GetTypedValue<int>("Article Seq"),
                    dataTable.GetTypedValue<string>("Description"),
                    dataTable.GetTypedValue<double>("Quantity Nr"),
                    dataTable.GetTypedValue<double>("Weight Nr"),
                    dataTable.GetTypedValue<double>("Order Line Item Gross"),
                    dataTable.GetTypedValue<string>("CountryOfOrigin"),
                    dataTable.GetTypedValue<string>("Export License Nr"),
                    dataTable.GetTypedValue<string>("Commodity Code"),
                    dataTable.GetTypedValue<string>("Hazard code"),
                    dataTable.GetTypedValue<string>("Invoice Description 1"),
                    dataTable.GetTypedValue<string>("Invoice Description 2"),
                    dataTable.GetTypedValue<string>("Invs Value Nr"),
                    dataTable.GetTypedValue<string>("Invoice Description 3"),
                    dataTable.GetTypedValue<string>("Article Code"),
                    dataTable.GetTypedValue<string>("Free Format 1"),
                    dataTable.GetTypedValue<string>("NAFTA"),
                    dataTable.GetTypedValue<string>("PackageGroupTX"),
                    dataTable.GetTypedValue<string>("UNNumberTX"),
                    dataTable.GetTypedValue<string>("CertificateOfOriginCodeTX"),
                    dataTable.GetTypedValue<string>("CerticateOfOriginNumberTX"),
                    dataTable.GetTypedValue<string>("ExportDeclarationCodeTX"),
                    dataTable.GetTypedValue<string>("ExportDeclarationNumberTX"),
                    dataTable.GetTypedValue<string>("ExportDeclarationCityTX"),
                    dataTable.GetTypedValue<string>("ExportDeclarationRaisedDate"),
                    dataTable.GetTypedValue<string>("Customer Id"),
                    dataTable.GetTypedValue<string>("Customer Reference"),
                    dataTable.GetTypedValue<string>("Package Seq 1"),
                    dataTable.GetTypedValue<string>("Article Seq 1"),
                    Environment.NewLine
                  ));
                  break;
                }
            }
            // The cursor advances after every row, whatever the export type, so the loop always
            // ends at EoF.
            dataTable.MoveNext();
          }
          // Flushing the writer pushes buffered text into the stream before ToArray reads it; the
          // StreamWriter defaults to UTF-8.
          writer.Flush();
          // The writer's own Flush above is the step that moves the text into the memory stream;
          // the bytes are read only after it.
          stream.Flush();
          // ToArray copies everything written, whatever the current Position. Padding counts
          // characters, so a character that takes two bytes in UTF-8 makes that line one byte
          // longer.
          var bytes2 = stream.ToArray();
          fileBytes = bytes2;
        }
      }      
      // Every path that does not throw returns true. Exceptions from the query or a column read go
      // up to the caller's catch.
      return true;
    }

    /// <summary>
    /// Example: Address gives "tntaddr.txt". An unlisted value would give an empty name.
    /// </summary>
    public string GetFileName(ExportType exportType)
    {
      // The empty start value is returned for any value outside the four cases.
      string name = string.Empty;      
      switch (exportType) {
        case ExportType.Address: {
            name = string.Format("tnt{0}.txt", "addr");
            break;
          }
        case ExportType.Article: {
            // Article uses the shortened suffix "artcl", so its file is "tntartcl.txt".
            name = string.Format("tnt{0}.txt", "artcl");
            break;
          }
        case ExportType.Cons: {
            name = string.Format("tnt{0}.txt", "cons");
            break;
          }
        case ExportType.Pack: {
            name = string.Format("tnt{0}.txt", "pack");
            break;
          }
      }      
      return name;
    }

    /// <summary>
    /// Private helper that holds only the per-type query builder used by ExportFile.
    /// </summary>
    private class BuildQuery
    {
      /// <summary>
      /// Selects every column of the view for the export type, filtered on DocEntry; the value is
      /// formatted with the invariant culture.
      /// </summary>
      public static string GetQueryView(int docEntry, ExportType exportType, DbTool dbTool)
      {
        // The builder comes from dbTool, but the table name and WHERE column here are escaped
        // through SqlCommandHelper's static methods.
        DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();
        // SELECT * is used because ExportFile reads the columns by name, so each view must provide
        // every column its case reads.
        queryBuilder.Append("SELECT * FROM ");
        switch (exportType) {
          case ExportType.Address: {
              SqlCommandHelper.AddTableName(queryBuilder, "TORDENIA_PELSALIA_TNT_ADDRESS");
              // Example: docEntry 42 gives "WHERE" plus the escaped view-qualified DocEntry
              // column, "= 42". The invariant culture keeps the number free of group separators.
              queryBuilder.AppendFormat(" WHERE {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PELSALIA_TNT_ADDRESS", "DocEntry"),
                SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, CultureInfo.InvariantCulture));
              break;
            }
          case ExportType.Cons: {
              // Same filter as Address, on the consignment view.
              SqlCommandHelper.AddTableName(queryBuilder, "TORDENIA_PELSALIA_TNT_CONS");
              queryBuilder.AppendFormat(" WHERE {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PELSALIA_TNT_CONS", "DocEntry"),
                SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, CultureInfo.InvariantCulture));
              break;
            }
          case ExportType.Pack: {
              // Same filter as Address, on the package view.
              SqlCommandHelper.AddTableName(queryBuilder, "TORDENIA_PELSALIA_TNT_PACK");
              queryBuilder.AppendFormat(" WHERE {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PELSALIA_TNT_PACK", "DocEntry"),
                SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, CultureInfo.InvariantCulture));
              break;
            }         
          case ExportType.Article: {
              // Same filter as Address, on the article view.
              SqlCommandHelper.AddTableName(queryBuilder, "TORDENIA_PELSALIA_TNT_ARTICLE");
              queryBuilder.AppendFormat(" WHERE {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PELSALIA_TNT_ARTICLE", "DocEntry"),
                SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, CultureInfo.InvariantCulture));
              break;
            }
        }
        // For a value outside the four cases no table is added, so the text stays "SELECT * FROM "
        // and the query fails when it runs.
        return queryBuilder.ToString();
      }
    }
  }
}
