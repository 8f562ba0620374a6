/*
 * Emails a document's report as a PDF attachment. SendMail first settles the recipient, subject
 * and body-file path. It either builds them from a document query plus parameters and writes them
 * back into the ref fileName as XML text, or reads them from XML text already held in fileName. It
 * then prints the report named by "P:ReportId" to a temporary PDF and sends it over SMTP using the
 * DEFEMS* parameters. The temporary file is deleted in the finally block whether sending succeeds
 * or fails.
 */
using System;
using System.IO;
using System.Xml;
using System.Net;
using System.Net.Mail;
using System.Xml.Serialization;

using SAPbobsCOM;

using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Devices;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System.Collections.ObjectModel;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing {
    public class ReportMailerInterface : IReportMailerInterface {

        // Describes xml structure of exchange data
        [XmlType("RMD")]
        public class ReportMailerData {

            /// <summary>
            /// The sender is left out of the serialized XML, so the deserialize branch of SendMail
            /// has to set it again from parameters on every call.
            /// </summary>
            [XmlIgnore]
            public string MailFrom;              // From:address.
            [XmlAttribute("MT")]
            public string MailTo;                // To:address.
            [XmlAttribute("MS")]
            public string MailSubject;   // "Mail subject."
            [XmlAttribute("MBF")]
            public string MailBodyFile;       // The file in which the mail body is located.
        }

        private static ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        // random generator for temporary file name geeneratrion
        private static Random s_rnd = new Random();

        /// <summary>
        /// Returns false only when slaveProcessing is off and the document's MailReportOD flag is
        /// not "Y". Otherwise it returns true once SmtpClient.Send completes, and any failure
        /// propagates as an exception. The fileName argument carries XML text rather than a path:
        /// when empty it is filled in, and when filled it is read back.
        /// </summary>
        public bool SendMail(string docType, int docEntry, TordeniaDictionary<string, TordeniaParameterValue> parameters, bool slaveProcessing, ref string fileName, TordeniaDbConnection conn) {
            // XML serializer for data structure ReportMailerData
            XmlSerializer xmlSer = new XmlSerializer(typeof(ReportMailerData));
            // Stays null until a temporary path is chosen, so the finally block deletes nothing on
            // the early false return.
            string reportFile = null;

            try {
                ReportMailerData mailData;

                // if xml doesn't exist, create based on DocType and DocEntry
                if (string.IsNullOrEmpty(fileName)) {
                    mailData = new ReportMailerData();

                    var docNum = (string)null;

                    // Prepare SQL and run it

                    String SQL = SboCommands.GetQueryGetDocumentMailReportInfo(docType, docEntry, conn.DbCultureInfo);
                    using (var recordset = SboRecordsetHelper.RunQuery(s_log, SQL, conn)) {
                        if (!slaveProcessing && recordset.GetTypedValue<string>("U_TORDENIA_MailReportOD") != "Y") {
                            return false;
                        }

                        mailData.MailTo = recordset.GetTypedValue<string>("E_MailL");
                        docNum = Convert.ToString(recordset["DocNum"]);
                    }
                    
                    // An explicit "P:" parameter always wins, and the DEF* default only fills a
                    // still-empty value. MailFrom is never set on a fresh object, so DEFEMSDR is
                    // used whenever P:MailFrom is absent. MailTo keeps the queried E_MailL unless
                    // P:MailTo is given, and falls back to DEFEMREC only if that address is empty.
                    TordeniaParameterValue parameterValue;

                    // Try to read company e-mail as sender
                    if (parameters.TryGetValue("P:MailFrom", out parameterValue)) {
                        mailData.MailFrom = parameterValue.ParameterValue;
                    } else if (string.IsNullOrEmpty(mailData.MailFrom)) {
                        mailData.MailFrom = parameters["DEFEMSDR"].ParameterValue;
                    }

                    // Try to read customer mail from BP
                    if (parameters.TryGetValue("P:MailTo", out parameterValue)) {
                        mailData.MailTo = parameterValue.ParameterValue;
                    } else if (string.IsNullOrEmpty(mailData.MailTo)) {
                        mailData.MailTo = parameters["DEFEMREC"].ParameterValue;
                    }

                    // Mail subject - parameter > default
                    if (parameters.TryGetValue("P:MailSubject", out parameterValue)) {
                        // Both placeholders are substituted. For example, "Order {DocNum} /
                        // {DocEntry}" with docEntry 15 and DocNum 1042 gives "Order 1042 / 15".
                        mailData.MailSubject = parameterValue.ParameterValue.Replace("{DocEntry}", docEntry.ToString()).Replace("{DocNum}", docNum );
                    } else {
                        mailData.MailSubject = $"Document {docNum}";
                    }

                    if (parameters.TryGetValue("P:MailBodyFile", out parameterValue)) {
                        mailData.MailBodyFile = parameterValue.ParameterValue;
                    } else {
                        mailData.MailBodyFile = parameters["DEFEMBFL"].ParameterValue;
                    }

                    var strWriter = new StringWriter();
                    var nsPub = new XmlSerializerNamespaces();
                    // An empty prefix mapped to the empty namespace stops the serializer from
                    // writing xsi/xsd declarations, so the text is just an RMD element with MT, MS
                    // and MBF attributes.
                    nsPub.Add("", "");
                    xmlSer.Serialize(strWriter, mailData, nsPub);
                    fileName = strWriter.ToString();
                } else {
                    // Deserializes from the string content itself, which is the XML produced by
                    // the branch above on an earlier call.
                    using (var strReader = new StringReader(fileName)) {
                        var obj = xmlSer.Deserialize(strReader);
                        mailData = (ReportMailerData)obj;
                    }
                    TordeniaParameterValue fromValue;
                    if (parameters.TryGetValue("P:MailFrom", out fromValue)) {
                        mailData.MailFrom = fromValue.ParameterValue;
                    } else {
                        mailData.MailFrom = parameters["DEFEMSDR"].ParameterValue;
                    }
                }


                //Also WMS transfers SalesDeliveryNote
                string reportParameterIdentifier = null;
                // Delivery notes take their report parameter as @salesDeliveryNoteDocEntry;
                // purchase orders and every other type use @docEntry.
                if (docType == ((int)BoObjectTypes.oPurchaseOrders).ToString()) {
                    reportParameterIdentifier = "@docEntry";
                }
                else if(docType == ((int)BoObjectTypes.oDeliveryNotes).ToString()) {
                    reportParameterIdentifier = "@salesDeliveryNoteDocEntry";
                }
                else {
                    reportParameterIdentifier = "@docEntry";
                }

                Collection<ReportParameter> reportParams = new Collection<ReportParameter>();
                reportParams.Add(new ReportParameter(reportParameterIdentifier,docEntry));


                var reportToPrint = new TordeniaReportProvider(conn).GetBO(parameters["P:ReportId"].ParameterValue);

                // The random hex suffix keeps file names apart across calls, as in TORDENIA_RM_22_15_<8
                // hex digits>.pdf.
                var fi = Path.Combine(Path.GetTempPath(), String.Format("TORDENIA_RM_{0}_{1}_{2:X8}.pdf", docType, docEntry, s_rnd.Next()));
                // Recorded right after the path is built, so the finally block removes the PDF
                // even if printing or sending throws.
                reportFile = fi;
                var printer = new TordeniaOsePrinterProvider(conn).GetNewBO();
                printer.WindowsPrinterName = "pdf://" + fi;
                var testdevice = new ReportPrinterDevice(conn);
                testdevice.PrintReport(reportToPrint, printer, reportParameters: reportParams);

                // The body is the whole text of the file named by MailBodyFile. Disposing the
                // MailMessage also disposes its attachment, which releases the PDF before the
                // finally block deletes it.
                using (MailMessage mailMessage = new MailMessage(mailData.MailFrom, mailData.MailTo, mailData.MailSubject, File.ReadAllText(mailData.MailBodyFile))) {

                    mailMessage.Attachments.Add(new Attachment(fi));

                    string smtpServer = parameters["DEFEMSS"].ParameterValue; //SMTP server:port
                    SmtpClient clnt = new SmtpClient();

                    // The value is read as "host" or "host:port". For example, "mailhost:25" sets
                    // Host to "mailhost" and Port to 25, while a value without a colon leaves the
                    // client's default port.
                    var tmpSmtp = smtpServer.Split(new char[] { ':' });
                    clnt.Host = tmpSmtp[0];
                    if (tmpSmtp.Length > 1) {
                        clnt.Port = Convert.ToInt32(tmpSmtp[1]);
                    }

                    // Read optional user/password
                    string smtpUser = parameters["DEFEMSUN"].ParameterValue;
                    if (!string.IsNullOrEmpty(smtpUser)) {
                        // User name is defined - check also password :)
                        String smtpPass = (String)(new SystemPasswordConvertor()).ConvertStringToObject(parameters["DEFEMSPW"].ParameterValue);
                        clnt.Credentials = new NetworkCredential(smtpUser, smtpPass);
                    }

                    clnt.Send(mailMessage);
                    return true;
                }
            }
            finally {
                // Delete this call's temporary file
                if (reportFile != null) {
                    try {
                        // Delete errors are swallowed so they cannot replace the send result or an
                        // exception already in flight.
                        File.Delete(reportFile);
                    } catch {
                    }
                }
            }
        }
    }
}
