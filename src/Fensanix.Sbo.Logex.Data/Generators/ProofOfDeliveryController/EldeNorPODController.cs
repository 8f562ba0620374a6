using Fensanix.Foundation;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Collections.ObjectModel;

namespace Fensanix.Sbo.Logex.Data.Generators.ProofOfDeliveryController
{
	/// <summary>
	/// Class for export process controller.
	/// </summary>
	public class EldeNorPODController : SboProvider, IProofOfDeliveryController
	{
		/// <summary>
		/// The logger.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Holds maximum length of Address.
		/// </summary>
		private const int MAX_LENGTH_ADDRESS = 50;

		/// <summary>
		/// Holds maximum length of Company.
		/// </summary>
		private const int MAX_LENGTH_COMPANY = 50;

		/// <summary>
		/// Amount of fields for Address
		/// </summary>
		private const int MAX_ADDRESS_FIELDS = 7;

		/// <summary>
		/// Exports content to byte array.
		/// </summary>
		/// <param name="routeKey">The route key.</param>
		/// <param name="fileBytes">The file in bytes array.</param>
		/// <param name="fileName">The file name.</param>
		/// <param name="conn"> Database connection object.</param>
		/// <returns>true, if the POD can be exported</returns>
		public bool Export(int routeKey, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn)
		{
			// The POD documents have to exist before the export, because GetRouteStops reads the
			// stops back from TORDENIA_PDHE; canBeExport becomes true only when the route detail
			// query returned at least one row.
			FillUpPODTAbles(routeKey, out bool canBeExport, conn);

			// Both outputs stay null when nothing can be exported; fileBytes also stays null when
			// canBeExport is true but the stop query returns no rows.
			fileBytes = null;
			fileName = null;

			if (canBeExport)
			{
				// The millisecond local timestamp keeps repeated exports of the same route apart,
				// for example TORDENIA_EPOD_Route_12_20240101093015123.csv. The TORDENIA_ prefix also keeps
				// these files out of the EPOD_*.csv import pattern.
				fileName = string.Format("TORDENIA_EPOD_Route_{0}_{1:yyyyMMddHHmmssfff}.csv", routeKey.ToString(), DateTime.Now);

				// A null status leaves out the DocStatus filter, so every stop of the route is
				// read, whatever its status.
				string query = BuildQuery.GetRouteStops(routeKey, null);

				TordeniaPODProvider podProvider = new TordeniaPODProvider(conn);
				TordeniaOseCompanyProvider oseProvider = new TordeniaOseCompanyProvider(conn);

				TordeniaDictionary<string, TordeniaParameterValue> parameters = podProvider.GetParametersPODController(conn);

				string exportMode = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PDC-REM", string.Empty);
				// When set, item and batch lines carry the quantity "1" instead of the summed open
				// quantity.
				bool allowOnlyFullQuantity = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PDC-AFQ", false);

				TordeniaOseCompanyInfo oseCompany = oseProvider.GetCompanyInfo();

				using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, conn))
				{
					if (rs.RecordCount > 0)
					{
						// The StreamWriter wraps the MemoryStream, so the text reaches the stream
						// only after the writer is flushed at the end.
						MemoryStream csv = new MemoryStream();
						TextWriter tx = new StreamWriter(csv);

						// A name of 50 or more characters is cut to its first 49; for example a
						// 60-character name and a 50-character name both become 49 characters,
						// while a 49-character name stays unchanged.
						string route = oseCompany.CompanyName.Length >= MAX_LENGTH_COMPANY ? oseCompany.CompanyName.Substring(0, MAX_LENGTH_COMPANY - 1) : oseCompany.CompanyName;

						// doc entry, company, route name, start date
						rs.MoveFirst();
						// The header is written from the first record only; every row carries the
						// same route because the query filters on the route key. The route date is
						// written as yyyyMMdd, for example 20240101.
						tx.WriteLine("R,{0},\"{1}\",\"{2}\",{3}", rs.GetTypedValue<int>("RouteDocEntry").ToString(), route, rs.GetTypedValue<string>("Description"), rs.GetTypedValue<DateTime>("RouteDate").ToString("yyyyMMdd"));

						while (!rs.EoF)
						{
							// Adress split
							string allAddress = null;
							// arrCount counts the non-empty address segments written so far; the
							// padding below uses it to bring the field count up to
							// MAX_ADDRESS_FIELDS.
							int arrCount = 0;
							// The address is split on carriage returns only; empty segments are
							// skipped and do not count as fields.
							foreach (string arrAddr in rs.GetTypedValue<string>("Address").Split('\r'))
							{
								if (!string.IsNullOrEmpty(arrAddr))
								{
									// A leading comma is added only while fewer than seven
									// segments have been written; from the eighth segment on, the
									// quoted text follows the previous field with no comma between
									// them.
									if (arrCount < MAX_ADDRESS_FIELDS) { allAddress += ","; }

									// Each segment is quoted and cut to 49 characters when it is
									// 50 or longer, the same rule as the company name.
									allAddress += '\"' + (arrAddr.Length >= MAX_LENGTH_ADDRESS ? arrAddr.Substring(0, MAX_LENGTH_ADDRESS - 1) : arrAddr) + '\"';
									arrCount += 1;
								}
							}

							// Pads with empty fields until seven are present. Example: three
							// address lines give ,"L1","L2","L3" plus four commas, which makes
							// seven address fields; an empty address gives seven commas.
							while (arrCount < MAX_ADDRESS_FIELDS)
							{
								allAddress += ","; 
								arrCount += 1;
							}

							// job sequence, cardcode, cardname, address
							tx.WriteLine("J,D,{0},\"{1}\",\"{2}\"{3}", rs.GetTypedValue<int>("PODJobSequence").ToString(), rs.GetTypedValue<string>("CardCode"), rs.GetTypedValue<string>("CardName"), allAddress);

							WriteExportLine(ref tx, rs.GetTypedValue<int>("DocEntry"), rs.GetTypedValue<int>("PODJobSequence").ToString(), exportMode, allowOnlyFullQuantity, conn);

							rs.MoveNext();
						}

						// The writer has to be flushed before ToArray, or text still buffered in
						// the StreamWriter would be missing from fileBytes.
						tx.Flush();
						csv.Flush();
						fileBytes = csv.ToArray();
					}
				}
			}

			// The result reports whether POD documents were created, not whether fileBytes holds
			// data.
			return canBeExport;
		}

		/// <summary>
		/// Gets file to import.
		/// </summary>
		/// <param name="inputPath">The input path.</param>
		/// <returns>all files names to import</returns>
		public string[] GetFiles(string inputPath)
		{
			// Only files named EPOD_*.csv directly in inputPath are returned; subfolders are not
			// searched.
			return Directory.GetFiles(inputPath, "EPOD_*.csv");
		}

		/// <summary>
		/// Imports from file.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <param name="conn">Connection.</param>
		/// <returns>entry of new sales document</returns>
		public int Import(string filePath, SboConnection conn)
		{
			TordeniaPODProvider podProvider = new TordeniaPODProvider(conn);
			TordeniaRouteProvider routeProvider = new TordeniaRouteProvider(conn);

			TordeniaDictionary<string, TordeniaParameterValue> parameters = podProvider.GetParametersPODController(conn);
			bool allowOnlyFullQuantity = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PDC-AFQ", false);

			// A missing file stops the import before any transaction is opened.
			if (!new FileInfo(filePath).Exists)
			{
				throw new FensanixException(FensanixErrors.FileNotFound(s_log, filePath));
			}

			// The whole file is read into memory, and the loop below walks it by index.
			string[] source = File.ReadAllLines(filePath);

			// Starts at -1 because the loop pre-increments, so the first line read is index 0.
			int line = -1;
			// Receives the failed flag of the R line (its field 5 is 'F'); it starts as true, so
			// without any R line the link and delivery note block below is skipped.
			bool isComplete = true;
			// Holds the photo file name from the last S line read; it stays null when the file has
			// no S line.
			string photosLine = null;
			TordeniaPOD tordeniaPOD = null;

			// Both collections keep each value once, because the loop below checks Contains before
			// it adds a value.
			Collection<int> pickListIds = new Collection<int>();
			Collection<string> sscc = new Collection<string>();

			// Everything below runs in one transaction and is committed only at scope.Complete.
			// Any exception that escapes rolls back the whole import. Errors inside
			// ReadPictureLine are logged and swallowed, so they do not roll back. Errors inside
			// ReadItemLine are logged and rethrown, so they roll back the whole import.
			using (var scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				while (++line < source.Length)
				{
					// Blank and whitespace-only lines are skipped.
					if (!string.IsNullOrEmpty(source[line].Trim()))
					{
						// Fields are split on both ',' and ';' with no regard to quotes, so a
						// quoted value that holds either character becomes several fields.
						string[] dataLine = source[line].Split(',', ';');
						if (dataLine.Length == 0) { throw new Exception(string.Format("Line {0}: doesn't have any value)", line + 1)); }
						// Tabs, double quotes, spaces and apostrophes are trimmed from both ends
						// of each field; for example "\"ABC\" " becomes ABC.
						for (int i = 0; i < dataLine.Length; i++) { dataLine[i] = dataLine[i].Trim('\t', '\"', ' ', '\''); }

						switch (dataLine[0])
						{
							case "R":
								// Field 1 is the route key, field 4 the job sequence and field 5
								// the stop status; the returned POD replaces any POD loaded
								// before.
								tordeniaPOD = ReadRouteLine(tordeniaPOD, dataLine, out isComplete, conn);
								break;

							case "P":
								// Picture errors are logged inside ReadPictureLine and do not stop
								// the import.
								ReadPictureLine(ref tordeniaPOD, dataLine, source, conn);
								break;

							case "S":
								// Field 2 is the photo file name, which is resolved inside the
								// PDC-IMPA folder after the delivery note exists.
								photosLine = dataLine[2];
								break;

							case "I":
								// Quantities are written onto the POD lines here; the link and
								// delivery note work below depends on them.
								ReadItemLine(ref tordeniaPOD, dataLine, allowOnlyFullQuantity, conn);
								break;

							default:
								break;
						}
					}
				}

				// The block runs only when the R line's status field was not 'F'; a failed stop
				// skips links and the delivery note, but its POD is still closed below.
				if (!isComplete)
				{
					TordeniaLinkSalesDeliveryNoteLinePickListLineProvider pDNLProvider = new TordeniaLinkSalesDeliveryNoteLinePickListLineProvider(conn);

					// This relies on an R line having set tordeniaPOD.
					foreach (var podLine in tordeniaPOD.Lines)
					{
						// The picklist entries collect the source documents for the sales delivery
						// note, and the SSCCs collect the logistic units to check for emptied
						// carriers below.
						if (!pickListIds.Contains(Convert.ToInt32(podLine.PickListDocEntry))) { pickListIds.Add(Convert.ToInt32(podLine.PickListDocEntry)); }
						if (!sscc.Contains(podLine.SSCC)) { sscc.Add(podLine.SSCC); }

						// Convert.ToInt16 throws OverflowException for a picklist line number
						// above 32767.
						string lastMovesQuery = BuildQuery.GetLastMoveForPicklist(podLine.PickListDocEntry, Convert.ToInt16(podLine.PickListLineNum));

						using (ISboRecordset lastMoves = SboRecordsetHelper.RunQuery(s_log, lastMovesQuery, conn))
						{
							// The link is found by the picklist line together with its newest move
							// line, which GetLastMoveForPicklist selects by the highest
							// MoveLineDocEntry.
							TordeniaLinkSalesDeliveryNoteLinePickListLine link = pDNLProvider.GetBOByPickList(podLine.PickListDocEntry, podLine.PickListLineNum,
								lastMoves.GetTypedValue<int>("MoveLineDocEntry"), lastMoves.GetTypedValue<int>("MoveLineLineNum"));

							if (link != null)
							{
								// A zero delivered quantity deletes the link; otherwise the link
								// takes the delivered quantity. Example: open 10, delivered 6 sets
								// the link to 6; a line marked failed has 0 and loses its link.
								if (podLine.DeliveredQuantity == 0)
								{
									pDNLProvider.DeleteBO(link);
								}
								else
								{
									link.Quantity = podLine.DeliveredQuantity;
									pDNLProvider.UpdateBO(link);
								}
							}
						}
					}

					// After the item links are adjusted, each SSCC is checked for non-carrier move
					// lines that are still linked to picklist lines.
					foreach (string id in sscc)
					{
						string query = BuildQuery.GetAmountofItemsForSSCC(id, conn.DbTool);

						using (ISboRecordset amountOfItemsPerSSCC = SboRecordsetHelper.RunQuery(s_log, query, conn))
						{
							// A count of zero means nothing but carriers is left on the SSCC, so
							// every carrier link found for it is deleted.
							if (amountOfItemsPerSSCC.GetTypedValue<int>("Quantity") == 0)
							{
								query = BuildQuery.GetAllCarriersForSSCC(id, conn.DbTool);

								using (ISboRecordset carriers = SboRecordsetHelper.RunQuery(s_log, query, conn))
								{
									while (!carriers.EoF)
									{
										// InternalKey is the DLPL key of the carrier link, used to
										// load the link before deleting it.
										var carrierLink = pDNLProvider.GetBO(carriers.GetTypedValue<int>("InternalKey"));
										pDNLProvider.DeleteBO(carrierLink);

										carriers.MoveNext();
									}
								}
							}
						}
					}

					var tordeniaSalesDeliveryNoteProvider = new TordeniaSalesDeliveryNoteProvider(conn);
					// The delivery note is created from the distinct picklist entries gathered
					// above; the other arguments are passed as null.
					DocumentRef[] refs = tordeniaSalesDeliveryNoteProvider.AddSalesDeliveryNote(null, null, pickListIds, null, null);

					// A photo is attached only when an S line was read and at least one document
					// reference came back; it goes to the first document.
					if (!string.IsNullOrEmpty(photosLine) && refs != null && refs.Length > 0)
					{
						// ResolveImagePath throws when the name points outside the image folder;
						// that exception escapes and rolls back the whole import.
						string imagePath = ResolveImagePath(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PDC-IMPA", string.Empty), photosLine);
						// A null entry means no attachment was created, and the delivery note is
						// then left unchanged.
						int? attachmentEntry = new SboAttachmentProvider(conn).AddAttachment(imagePath);

						if (attachmentEntry != null)
						{
							var salesDeliveryNote = tordeniaSalesDeliveryNoteProvider.GetBO(refs[0].DocEntry);
							// AttachmentEntry is an int, so the nullable entry is converted after
							// the null check.
							salesDeliveryNote.SboObject.AttachmentEntry = Convert.ToInt32(attachmentEntry);

							tordeniaSalesDeliveryNoteProvider.UpdateBaseBO(salesDeliveryNote, true, false);
						}
					}
				}

				// Closes the POD whether or not the stop was marked failed.
				podProvider.CloseDocument(tordeniaPOD);

				// This check runs after CloseDocument, so the open-stop query sees this stop in
				// its updated state.
				if (CheckAllPODDocumentsClosed(tordeniaPOD, conn))
				{
					TordeniaPickListProvider pickLProvider = new TordeniaPickListProvider(conn);
					// The open picklists of the route are read so they can be detached from the
					// route and their links removed.
					string query = SboCommands.GetQueryGetOpenPickLists(tordeniaPOD.RouteDocEntry, null, conn.DbCultureInfo);

					List<int> openPickListEntries = new List<int>();

					using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, conn))
					{
						while (!rs.EoF)
						{
							int docEntry = rs.GetTypedValue<int>("DocEntry");
							openPickListEntries.Add(docEntry);
							// UpdateRouteLine is called with null for its other arguments for each
							// open picklist.
							pickLProvider.UpdateRouteLine(rs.GetTypedValue<int>("DocEntry"), null, null, null);

							rs.MoveNext();
						}
					}

					// The entries are collected first, so links are deleted only after the
					// recordset has been disposed.
					if (openPickListEntries.Count > 0)
					{
						TordeniaLinkSalesDeliveryNoteLinePickListLineProvider pDNLProvider = new TordeniaLinkSalesDeliveryNoteLinePickListLineProvider(conn);

						foreach (int id in openPickListEntries)
						{
							// The second argument of GetBOsByPickList is true here; every link
							// returned is deleted, and the result is disposed after use.
							using (var links = pDNLProvider.GetBOsByPickList(id, true))
							{
								foreach (var link in links)
								{
									pDNLProvider.DeleteBO(link);
								}
							}
						}
					}

					// The route is loaded by the POD's RouteDocEntry and closed once none of its
					// stops are open.
					TordeniaRoute tordeniaRouteBO = routeProvider.GetBO(tordeniaPOD.RouteDocEntry);
					routeProvider.CloseDocument(tordeniaRouteBO);
				}

				// Nothing is committed before this call, so an exception anywhere above rolls back
				// every change of this import.
				scope.Complete();
			}

			// Returns the entry of the POD loaded by the last R line of the file.
			return Convert.ToInt32(tordeniaPOD.DocEntry);
		}

		/// <summary>
		/// Extension parameter identifiers.
		/// </summary>
		public static class IDs
		{
			/// <summary>
			/// Extension code.
			/// </summary>
			public const string ExtCode = "IM2PODC";

			/// <summary>
			/// Export type.
			/// ExtCode.Export mode
			/// </summary>
			public static readonly string ExtParamRouteExportMode = string.Format("{0}.{1}", ExtCode, "PDC-REM");

			/// <summary>
			/// Path to image directory.
			/// ExtCode.Image path
			/// </summary>
			public static readonly string ExtParamImagePath = string.Format("{0}.{1}", ExtCode, "PDC-IMPA");

			/// <summary>
			/// Switch to allow export/import only of fully completed document.
			/// ExtCode.Allow only full quantity
			/// </summary>
			public static readonly string ExtParamAllowOnlyFullQuantity = string.Format("{0}.{1}", ExtCode, "PDC-AFQ");
		}

		/// <summary>
		/// Builds the SQL text used by the controller; names pass through the SqlCommandHelper
		/// escape helpers and every literal value through FormatAndEscapeColumnValue with the
		/// invariant culture.
		/// </summary>
		private static class BuildQuery
		{
            /// <summary>
            /// Builds query to get the route stops.
            /// </summary>
            /// <param name="routeKey">The route entry</param>
            /// <param name="docStatus">The TORDENIA_PDHE document status</param>
            /// <returns>String query</returns>
            public static string GetRouteStops(int routeKey, TordeniaDocumentStatus? docStatus)
			{
				// Joins each stop in TORDENIA_PDHE to its route in TORDENIA_RTHE, so every row
				// carries the route description and date.
				StringBuilder sb = new StringBuilder();

				sb.Append("SELECT ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDHE", "DocEntry"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDHE", "RouteDocEntry"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_RTHE", "Description"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_RTHE", "RouteDate"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDHE", "PODJobSequence"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDHE", "CardCode"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDHE", "CardName"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDHE", "Address");

				sb.Append(" FROM ");
				sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PDHE"));

				sb.Append("\r\n INNER JOIN ");
				sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RTHE"));

				sb.Append(" ON ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_RTHE", "DocEntry");
				sb.Append(" = ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDHE", "RouteDocEntry");

				sb.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PDHE", "RouteDocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(routeKey, CultureInfo.InvariantCulture));

				// With a status the query returns only stops in that state;
				// CheckAllPODDocumentsClosed passes Open, while the export passes null.
				if (docStatus != null)
				{
					// The convertor turns the enum into the value stored in the DocStatus column.
					var tordeniaDocumentStatusConvertor = new TordeniaDocumentStatusConvertor();
					sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PDHE", "DocStatus"), SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaDocumentStatusConvertor.ConvertBOPropertyToColumn(docStatus), CultureInfo.InvariantCulture));
				}

				return sb.ToString();
			}

			/// <summary>
			/// Builds query to get the route lines for SSCC.
			/// </summary>
			/// <param name="docEntry">The route doc entry</param>
			/// <returns>String query</returns>
			public static string GetRouteLinesForSSCC(int docEntry)
			{
				// GROUP BY returns each SSCC of the POD once; for example three lines packed on
				// two pallets give two rows.
				StringBuilder sb = new StringBuilder();

				sb.Append("SELECT ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDLI", "SSCC");
				sb.Append(" FROM ");
				sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PDLI"));
				sb.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PDLI", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, CultureInfo.InvariantCulture));
				sb.Append(" GROUP BY ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDLI", "SSCC");

				return sb.ToString();
			}

			/// <summary>
			/// Builds query to get the route lines for item.
			/// </summary>
			/// <param name="docEntry">The route doc entry</param>
			/// <returns>String query</returns>
			public static string GetRouteLinesForItem(int docEntry)
			{
				// Sums OpenQty per item code and description; for example two lines of the same
				// item with 4 and 6 open give one row with 10.
				StringBuilder sb = new StringBuilder();

				sb.Append("SELECT ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDLI", "ItemCode"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDLI", "Dscription"); sb.Append(", ");
				sb.Append("SUM(");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDLI", "OpenQty");
				sb.Append(") AS ");
				sb.Append(SqlCommandHelper.EscapeColumnName("OpenQty"));

				sb.Append(" FROM ");
				sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PDLI"));
				sb.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PDLI", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, CultureInfo.InvariantCulture));
				sb.Append(" GROUP BY ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDLI", "ItemCode"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDLI", "Dscription");

				return sb.ToString();
			}

			/// <summary>
			/// Builds query to get the route lines for batch.
			/// </summary>
			/// <param name="docEntry">The route doc entry</param>
			/// <returns>String query</returns>
			public static string GetRouteLinesForBatch(int docEntry)
			{
				// Same as the item query but grouped by batch as well, so one item in two batches
				// gives two rows.
				StringBuilder sb = new StringBuilder();

				sb.Append("SELECT ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDLI", "ItemCode"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDLI", "Dscription"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDLI", "BatchNumber"); sb.Append(", ");
				sb.Append("SUM(");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDLI", "OpenQty");
				sb.Append(") AS ");
				sb.Append(SqlCommandHelper.EscapeColumnName("OpenQty"));

				sb.Append(" FROM ");
				sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PDLI"));
				sb.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PDLI", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, CultureInfo.InvariantCulture));
				sb.Append(" GROUP BY ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDLI", "ItemCode"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDLI", "Dscription"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDLI", "BatchNumber");

				return sb.ToString();
			}

			/// <summary>
			/// Builds query to get the route stop.
			/// </summary>
			/// <param name="routeKey">The route entry</param>
			/// <param name="podJobSequence">The POD job sequence</param>
			/// <returns>String query</returns>
			public static string GetRouteStop(int routeKey, int podJobSequence)
			{
				// Same columns and join as GetRouteStops, narrowed to one job sequence;
				// ReadRouteLine treats a DocEntry of 0 as no matching stop.
				StringBuilder sb = new StringBuilder();

				sb.Append("SELECT ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDHE", "DocEntry"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDHE", "RouteDocEntry"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_RTHE", "Description"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_RTHE", "RouteDate"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDHE", "PODJobSequence"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDHE", "CardCode"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDHE", "CardName"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDHE", "Address");

				sb.Append(" FROM ");
				sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PDHE"));

				sb.Append("\r\n INNER JOIN ");
				sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RTHE"));

				sb.Append(" ON ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_RTHE", "DocEntry");
				sb.Append(" = ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PDHE", "RouteDocEntry");

				sb.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PDHE", "RouteDocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(routeKey, CultureInfo.InvariantCulture));

				sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PDHE", "PODJobSequence"), SqlCommandHelper.FormatAndEscapeColumnValue(podJobSequence, CultureInfo.InvariantCulture));
 
				return sb.ToString();
			}

			/// <summary>
			/// Builds query to get last move for picklist.
			/// </summary>
			/// <param name="picklistDocEntry">The picklist doc entry</param>
			/// <param name="picklistLineNum">The picklist line</param>
			/// <returns>String query</returns>
			public static string GetLastMoveForPicklist(int picklistDocEntry, int picklistLineNum)
			{
				StringBuilder sb = new StringBuilder();

				// TOP 1 with ORDER BY MoveLineDocEntry DESC returns the link row with the highest
				// move document entry for this picklist line.
				sb.Append("SELECT top 1 ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_DLPL", "PickListLineDocEntry"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_DLPL", "PickListLineLineNum"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_DLPL", "MoveLineDocEntry"); sb.Append(", ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_DLPL", "MoveLineLineNum");

				sb.Append(" FROM ");
				sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));

				sb.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "PickListLineDocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(picklistDocEntry, CultureInfo.InvariantCulture));

				sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "PickListLineLineNum"), SqlCommandHelper.FormatAndEscapeColumnValue(picklistLineNum, CultureInfo.InvariantCulture));

				sb.AppendFormat(" ORDER BY {0} DESC", SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "MoveLineDocEntry"));

				return sb.ToString();
			}

			/// <summary>
			/// Builds query to get amount of items for SSCC id.
			/// </summary>
			/// <param name="sscc">The SSCC</param>
			/// <param name="dbTool">The dbTool</param>
			/// <returns>String query</returns>
			public static string GetAmountofItemsForSSCC(string sscc, DbTool dbTool)
			{
				// The builder comes from the DbTool so that WITH_NOLOCK is written in the form of
				// the connected database.
				var sb = dbTool.GetQueryBuilder();
				// Counts non-carrier move lines that were created from a linked picklist line and
				// that move into the logistic unit with this SSCC; Import treats 0 as no items
				// left on it.
				sb.Append("SELECT COUNT(*) as ", SqlCommandHelper.EscapeColumnName("Quantity"), " FROM ");
				sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));

				sb.Append("\r\n INNER JOIN ");
				sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MVLI")); sb.Append(sb.WITH_NOLOCK);

				sb.Append(" ON ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_DLPL", "PickListLineDocEntry");
				sb.Append(" = ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MVLI", "BaseEntry");
				sb.Append(" AND ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_DLPL", "PickListLineLineNum");
				sb.Append(" = ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MVLI", "BaseLine");

				sb.Append("\r\n INNER JOIN ");
				sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));

				sb.Append(" ON ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LUID", "InternalKey");
				sb.Append(" = ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MVLI", "DestLogUnitIdentKey");
				sb.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LUID", "SSCC"), SqlCommandHelper.FormatAndEscapeColumnValue(sscc, CultureInfo.InvariantCulture));

				sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVLI", "IsLogisticCarrier"), SqlCommandHelper.FormatAndEscapeColumnValue('N', CultureInfo.InvariantCulture));

				return sb.ToString();
			}

			/// <summary>
			/// Builds query to get all logistic carriers for SSCC id.
			/// </summary>
			/// <param name="sscc">The SSCC</param>
			/// <param name="dbTool">The dbTool</param>
			/// <returns>String query</returns>
			public static string GetAllCarriersForSSCC(string sscc, DbTool dbTool)
			{
				// Returns the DLPL InternalKey of every link whose move line goes into the
				// logistic unit with this SSCC.
				var sb = dbTool.GetQueryBuilder();
				sb.Append("SELECT ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_DLPL", "InternalKey");

				sb.Append(" FROM ");
				sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MVLI"));
				sb.Append(sb.WITH_NOLOCK);

				sb.Append("\r\n INNER JOIN ");
				sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));

				sb.Append(" ON ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LUID", "InternalKey");
				sb.Append(" = ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MVLI", "DestLogUnitIdentKey");

				sb.Append("\r\n INNER JOIN ");
				sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA")); sb.Append(sb.WITH_NOLOCK);

				sb.Append(" ON ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
				sb.Append(" = ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MVLI", "ItemCode");

				sb.Append("\r\n INNER JOIN ");
				sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));

				sb.Append(" ON ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_DLPL", "MoveLineDocEntry");
				sb.Append(" = ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MVLI", "DocEntry");
				sb.Append(" AND ");

				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_DLPL", "MoveLineLineNum");
				sb.Append(" = ");
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MVLI", "LineNum");

				sb.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LUID", "SSCC"), SqlCommandHelper.FormatAndEscapeColumnValue(sscc, CultureInfo.InvariantCulture));

				// Only items flagged with U_TORDENIA_LOCA = "Y" are included.
				sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_LOCA"), SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));

				return sb.ToString();
			}
		}

		/// <summary>
		/// Fills up the proof of delivery documents for the stops of a route.
		/// </summary>
		/// <param name="routeKey">The route key.</param>
		/// <param name="canBeExport">True, if the route has stops to export.</param>
		/// <param name="conn">Connection object.</param>
		private static void FillUpPODTAbles(int routeKey, out bool canBeExport, TordeniaDbConnection conn)
		{
			// Each POD is saved as soon as it is created, and its lines are saved one by one in
			// the inner loop.
			TordeniaPODProvider podProvider = new TordeniaPODProvider(conn);
			canBeExport = false;

			// The three literal arguments are passed on unchanged to select which route details
			// are read.
			string query = SboCommands.GetQueryGetRouteDetailsForPOD(routeKey, "O", "P", "Y", conn.DbTool);

			using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, conn))
			{
				// Each row of the route detail query becomes one POD, and its PickListDocEntry
				// supplies that POD's lines.
				if (rs.RecordCount > 0)
				{
					while (!rs.EoF)
					{
						TordeniaPOD pod = podProvider.GetNewBO();
						pod.PODJobSequence = rs.GetTypedValue<int>("Sequence");
						pod.RouteDocEntry = rs.GetTypedValue<int>("DocEntry");
						pod.CardCode = rs.GetTypedValue<string>("CardCode");
						pod.CardName = rs.GetTypedValue<string>("CardName");
						pod.Address = rs.GetTypedValue<string>("ShipToAddress");
						// The POD is added before its lines so that GetNewAddedLine has a saved
						// document to attach them to.
						podProvider.AddBO(pod);

						query = SboCommands.GetQueryGetPicklistDetailsForPOD(rs.GetTypedValue<int>("PickListDocEntry"), conn.DbTool);

						using (ISboRecordset rsLines = SboRecordsetHelper.RunQuery(s_log, query, conn))
						{
							while (!rsLines.EoF)
							{
								TordeniaPODLine podLine = podProvider.GetNewAddedLine(pod);
								podLine.PickListDocEntry = rsLines.GetTypedValue<int>("DocEntry");
								podLine.PickListLineNum = rsLines.GetTypedValue<int>("LineNum");
								podLine.ItemCode = rsLines.GetTypedValue<string>("ItemCode");
								podLine.OpenQuantity = rsLines.GetTypedValue<double>("OpenQty");
								// Each line points back to the route through BaseType
								// TORDENIA_RTHE and BaseEntry routeKey, with no base line.
								podLine.BaseType = "TORDENIA_RTHE";
								podLine.BaseEntry = routeKey;
								podLine.BaseLine = null;
								podLine.Quantity = rsLines.GetTypedValue<double>("Quantity");
								podLine.Uom = rsLines.GetTypedValue<string>("Uom");
								podLine.QuantityPerUom = rsLines.GetTypedValue<double>("QuantityPerUom");
								podLine.Uom2 = rsLines.GetTypedValue<string>("Uom2");
								podLine.QuantityUom2 = rsLines.GetTypedValue<double>("QuantityUom2");
								podLine.SSCC = rsLines.GetTypedValue<string>("SSCC");
								podLine.BatchNumber = rsLines.GetTypedValue<string>("BatchNumber");
								podLine.ItemDescription = rsLines.GetTypedValue<string>("Dscription");
								// The whole POD is saved after every line is filled, so each line
								// is stored before the next one is read.
								podProvider.UpdateBO(pod);

								rsLines.MoveNext();
							}
						}

						rs.MoveNext();
					}

					// Set once any route detail row exists, even when none of its picklists had
					// lines.
					canBeExport = true;
				}
			}
		}

		/// <summary>
		/// Writes an export line.
		/// </summary>
		/// <param name="tx">The text buffer.</param>
		/// <param name="docEntry">The POD doc entry number.</param>
		/// <param name="podJobSequence">Job sequence number.</param>
		/// <param name="exportMode">The export mode: Item | Batch | SSCC.</param>
		/// <param name="allowOnlyFullQuantity">Switch to allow export/import only of fully completed documents.</param>
		/// <param name="conn">Connection object.</param>
		private static void WriteExportLine(ref TextWriter tx, int docEntry, string podJobSequence, string exportMode, bool allowOnlyFullQuantity, TordeniaDbConnection conn)
		{
			// The mode is compared case-sensitively against SSCC, Item and Batch; any other value
			// writes nothing for the stop.
			switch (exportMode)
			{
				case "SSCC":
					var sbSSCC = BuildQuery.GetRouteLinesForSSCC(docEntry);

					using (ISboRecordset rsSSCC = SboRecordsetHelper.RunQuery(s_log, sbSSCC, conn))
					{
						while (!rsSSCC.EoF)
						{
							// An SSCC line has the fields I, S, job sequence and SSCC, one line
							// per distinct SSCC of the POD.
							tx.WriteLine("{0},{1},{2},{3}", "I", "S", podJobSequence, rsSSCC.GetTypedValue<string>("SSCC"));

							rsSSCC.MoveNext();
						}
					}
					break;

				case "Item":
					string itemQuantity = null;
					var sbItem = BuildQuery.GetRouteLinesForItem(docEntry);

					using (ISboRecordset rsItem = SboRecordsetHelper.RunQuery(s_log, sbItem, conn))
					{
						while (!rsItem.EoF)
						{
							// In full-quantity mode "1" is sent as a flag for the whole open
							// quantity. Otherwise the summed open quantity is sent, formatted with
							// the invariant culture.
							itemQuantity = allowOnlyFullQuantity ? "1" : rsItem.GetTypedValue<double>("OpenQty").ToString(CultureInfo.InvariantCulture);

							// An item line leaves field 5 empty, so the quantity sits in field 6
							// just as it does in batch lines, where field 5 holds the batch
							// number.
							tx.WriteLine("{0},{1},{2},{3},{4},,{5}", "I", "D", podJobSequence, rsItem.GetTypedValue<string>("ItemCode"), rsItem.GetTypedValue<string>("Dscription"), itemQuantity);

							rsItem.MoveNext();
						}
					}
					break;

				case "Batch":
					string batchQuantity = null;
					var sbBatch = BuildQuery.GetRouteLinesForBatch(docEntry);

					using (ISboRecordset rsBatch = SboRecordsetHelper.RunQuery(s_log, sbBatch, conn))
					{
						while (!rsBatch.EoF)
						{
							// Uses the same full-quantity rule as item lines, applied per item and
							// batch group.
							batchQuantity = allowOnlyFullQuantity ? "1" : rsBatch.GetTypedValue<double>("OpenQty").ToString(CultureInfo.InvariantCulture);

							// A batch line has the fields I, D, job sequence, item code,
							// description, batch number and quantity.
							tx.WriteLine("{0},{1},{2},{3},{4},{5},{6}", "I", "D", podJobSequence, rsBatch.GetTypedValue<string>("ItemCode"), rsBatch.GetTypedValue<string>("Dscription"), rsBatch.GetTypedValue<string>("BatchNumber"), batchQuantity);

							rsBatch.MoveNext();
						}
					}
					break;
			}
		}

		/// <summary>
		/// Resolves the path of an imported photo inside the image folder.
		/// </summary>
		/// <param name="imageFolder">The image folder.</param>
		/// <param name="fileName">The photo file name from the import.</param>
		/// <returns>The full path of the photo.</returns>
		private static string ResolveImagePath(string imageFolder, string fileName)
		{
			// An empty folder parameter resolves to the current working directory.
			string baseFolder = Path.GetFullPath(string.IsNullOrEmpty(imageFolder) ? "." : imageFolder);
			// The trailing separator keeps the prefix check below from accepting a sibling folder;
			// for example C:\img2\a.jpg would otherwise match the folder C:\img.
			if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
			{
				baseFolder += Path.DirectorySeparatorChar;
			}

			// GetFullPath resolves ".." segments, and Combine returns the file name alone when it
			// is already absolute; both results then face the prefix check.
			string fullPath = Path.GetFullPath(Path.Combine(baseFolder, fileName));
			// The comparison ignores case, so C:\Img\a.jpg is accepted for the folder C:\img\.
			if (!fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
			{
				throw new Exception(string.Format("The photo file {0} is not located in the image folder!", fileName));
			}

			return fullPath;
		}

		/// <summary>
		/// Checks if POD document has all documents closed.
		/// </summary>
		/// <param name="bo">The POD BO.</param>
		/// <param name="conn">Connection object.</param>
		/// <returns>True, if there are no open stops.</returns>
		private static bool CheckAllPODDocumentsClosed(TordeniaPOD bo, TordeniaDbConnection conn)
		{
			bool result = true;

			// The other stops of the route are always queried, also for a POD without lines.
			string query = BuildQuery.GetRouteStops(bo.RouteDocEntry, TordeniaDocumentStatus.Open);

			using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, conn))
			{
				// A single open stop on the route is enough to return false.
				if (rs.RecordCount > 0) { result = false; }
			}

			return result;
		}

		/// <summary>
		/// Reads route line.
		/// </summary>
		/// <param name="tordeniaPOD">The TORDENIA POD.</param>
		/// <param name="line">The line.</param>
		/// <param name="isFailed">Marks the POD as failed.</param>
		/// <param name="conn">The conn.</param>
		/// <returns>The POD BO.</returns>
		private static TordeniaPOD ReadRouteLine(TordeniaPOD tordeniaPOD, string[] line, out bool isFailed, TordeniaDbConnection conn)
		{
			TordeniaPODProvider tordeniaPodProvider = new TordeniaPODProvider(conn);

			int entry; int routeKey;

			// Field 1 must parse as an integer route key; otherwise the import stops and rolls
			// back.
			if (!int.TryParse(line[1], out routeKey))
			{
				throw new Exception(string.Format("The route key {0} is not numeric!", line[1]));
			}

			int jobSequence;
			// Field 4 must parse as an integer job sequence.
			if (!int.TryParse(line[4], out jobSequence))
			{
				throw new Exception(string.Format("The job sequence {0} is not numeric!", line[4]));
			}

			string query = BuildQuery.GetRouteStop(routeKey, jobSequence);

			using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, conn))
			{
				// A DocEntry of 0 is treated as no matching stop for this route and job sequence.
				entry = rs.GetTypedValue<int>("DocEntry");
				if (entry == 0)
				{
					// When an earlier R line already loaded a POD, the message names that POD's
					// customer rather than the key from this line.
					if (tordeniaPOD != null)
						throw new Exception(string.Format("Route stop for customer '{0} ({1})' doesn't exists!", tordeniaPOD.CardName, tordeniaPOD.CardCode));
					else
						throw new Exception(string.Format("Route stop for route {0} and job sequence {1} doesn't exists!", routeKey, jobSequence));
				}
			}

			// Convert.ToChar needs field 5 to hold exactly one character, or it throws; 'F' marks
			// the whole stop as failed.
			isFailed = Convert.ToChar(line[5]) == 'F';

			tordeniaPOD = tordeniaPodProvider.GetBO(entry);

			// A closed POD stops the import, so importing the same file again rolls back instead
			// of applying the results twice.
			if (tordeniaPOD.DocStatus == TordeniaDocumentStatus.Closed)
			{
				throw new Exception(string.Format("Route stop for route {0} and job sequence {1} has a closed POD {2}. This usually means the import has already been performed.", routeKey, jobSequence, entry));
			}

			if (isFailed)
			{
				foreach (TordeniaPODLine poLine in tordeniaPOD.Lines)
				{
					poLine.Status = TordeniaPODStatus.Failed;
					poLine.DeliveredQuantity = 0;
					poLine.ExpectedQuantity = poLine.OpenQuantity;
				}

				tordeniaPodProvider.UpdateBO(tordeniaPOD, false, false);
			}

			return tordeniaPOD;
		}

		/// <summary>
		/// Reads picture line.
		/// </summary>
		/// <param name="tordeniaPOD">The TORDENIA POD.</param>
		/// <param name="line">The line from import.</param>
		/// <param name="source">The import lines.</param>
		/// <param name="conn">Connection object.</param>
		private static void ReadPictureLine(ref TordeniaPOD tordeniaPOD, string[] line, string[] source, TordeniaDbConnection conn)
		{
			TordeniaPODImageProvider provider = new TordeniaPODImageProvider(conn);

			try
			{
				TordeniaPODImage img = provider.GetNewBO();

				// Field 1 "I" ties the picture to an item line; field 2 holds the text used to
				// find that line in the file.
				if (line[1] == "I")
				{
					// Takes the first raw line that starts with "I" and contains field 2 anywhere
					// in its text; if none matches, First throws and the catch below logs it.
					string itemLine = source.First(l => l.Contains(line[2]) && l.StartsWith("I"));
					// The matched line is split again without the trimming done in Import, so
					// quoted or padded fields keep those characters.
					string[] importLine = itemLine.Split(',', ';');

					IEnumerable<TordeniaPODLine> podLines;

					// For an SSCC line field 3 is matched against the SSCC; otherwise field 3 must
					// match the item code and field 5 the batch number.
					podLines = importLine[1] == "S" ?
						tordeniaPOD.Lines.Where(l => l.SSCC == importLine[3]) :
						tordeniaPOD.Lines.Where(l => l.ItemCode == importLine[3] && l.BatchNumber == importLine[5]);

					img.BaseEntry = Convert.ToInt32(tordeniaPOD.DocEntry);
					// Only the first matching POD line is linked to the picture.
					img.BaseLine = podLines.First().LineNum;
					// The item picture path is in field 3; for a POD-level picture it is in field
					// 2, and BaseLine stays null.
					img.ImagePath = line[3];

					provider.AddBO(img);
				}
				else
				{
					img.BaseEntry = Convert.ToInt32(tordeniaPOD.DocEntry);
					img.BaseLine = null;
					img.ImagePath = line[2];

					provider.AddBO(img);
				}
			}
			catch (Exception ex)
			{
				// Any error while reading the picture is logged and not rethrown, so the import
				// goes on without that image.
				s_log.Error(string.Format("Error when reading picture line of proof of delivery with entry {0}", tordeniaPOD.DocEntry), ex);
			}
		}

		/// <summary>
		/// Reads item line.
		/// </summary>
		/// <param name="tordeniaPOD">The TORDENIA POD.</param>
		/// <param name="line">The line.</param>
		/// <param name="allowOnlyFullQuantity">Switch to allow export/import only of fully completed documents.</param>
		/// <param name="conn">Connection object.</param>
		private static void ReadItemLine(ref TordeniaPOD tordeniaPOD, string[] line, bool allowOnlyFullQuantity, TordeniaDbConnection conn)
		{
			TordeniaPODProvider tordeniaPodProvider = new TordeniaPODProvider(conn);

			try
			{
				// Field 1 "D" marks an item or batch quantity line; any other value is read as an
				// SSCC line with its status in field 4.
				if (line[1] == "D")
				{
					// The quantity is read from field 7 using the invariant culture.
					double importQ = Convert.ToDouble(line[7], CultureInfo.InvariantCulture);
					// With an empty batch field every line of the item is used; otherwise only
					// lines of that item and batch. Ordering by LineNum fills the earlier lines
					// first.
					foreach (TordeniaPODLine poLine in string.IsNullOrEmpty(line[5]) ?
						tordeniaPOD.Lines.Where(l => l.ItemCode == line[3]).OrderBy(r => r.LineNum) :
						tordeniaPOD.Lines.Where(l => l.ItemCode == line[3] && l.BatchNumber == line[5]).OrderBy(r => r.LineNum))
					{
						double delQ = 0;

						if (!allowOnlyFullQuantity)
						{
							// Example: 15 imported over lines with 10 and 8 open gives 10 to the
							// first line, leaving 5; the second line gets 5, and any later line
							// gets 0.
							if (importQ <= poLine.OpenQuantity)
							{
								delQ = importQ;
								importQ = 0;
							}
							else
							{
								delQ = poLine.OpenQuantity;
								importQ -= poLine.OpenQuantity;
							}
						}
						else if (importQ == 1)
						{
							// In full-quantity mode only the value 1 delivers each line's whole
							// open quantity; any other value leaves the delivered quantity at 0.
							delQ = poLine.OpenQuantity;
						}

						poLine.DeliveredQuantity = delQ;
						poLine.ExpectedQuantity = poLine.OpenQuantity;
						// The status is Delivered even when the delivered quantity ends up 0.
						poLine.Status = TordeniaPODStatus.Delivered;
						tordeniaPodProvider.UpdateLineOfBO(poLine);
					}
				}
				else
				{
					IEnumerable<TordeniaPODLine> ssccLines = tordeniaPOD.Lines.Where(l => l.SSCC == line[3]);
					// Field 4 must be a single character; 'D' delivers each SSCC line in full, and
					// any other character marks the line failed.
					char lineStatus = Convert.ToChar(line[4]);

					foreach (TordeniaPODLine poLine in ssccLines)
					{
						if (lineStatus == 'D')
						{
							poLine.DeliveredQuantity = poLine.OpenQuantity;
							poLine.ExpectedQuantity = poLine.OpenQuantity;
							poLine.Status = TordeniaPODStatus.Delivered;
							tordeniaPodProvider.UpdateLineOfBO(poLine);
						}
						else
						{
							poLine.Status = TordeniaPODStatus.Failed;
							poLine.DeliveredQuantity = 0;
							poLine.ExpectedQuantity = poLine.OpenQuantity;
							tordeniaPodProvider.UpdateLineOfBO(poLine);
						}
					}
				}
			}
			catch (Exception ex)
			{
				s_log.Error(string.Format("Error when reading item line of proof of delivery with entry {0}", tordeniaPOD.DocEntry), ex);
				// The error is rethrown after logging, so a bad item line rolls back the whole
				// import.
				throw;
			}
		}

        #region Integration methods and constructors

        /// <summary>
        /// Grouping Id for generating grouped documents.
        /// </summary>
        public static class Grouping
        {
            /// <summary>
            /// General Grouping for generating one document for all entities.
            /// </summary>
            public const string General = "General";
        }

        #endregion
    }
}
