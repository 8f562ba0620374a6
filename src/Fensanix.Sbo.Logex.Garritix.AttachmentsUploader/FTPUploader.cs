/*
 * Uploads the file attachments of SAP Business One purchase orders to an FTP server, one order at
 * a time, and records each order's outcome in its U_GT_TXStatus field. The constructor does all
 * the work: it reads the FTP settings, points TordeniaDbConnectionMgr.GI at the configured
 * connection string, then repeatedly asks for the next qualifying order. After each order is
 * handled, its DocEntry is added to m_processedDocEntries so the next query skips it, and the loop
 * stops when the query returns no row. For each order, the attachment rows are read first, the
 * status is set to "U", the DocNum folder is ensured and every file is sent. The status then
 * becomes "T" on success, or "E" when the folder cannot be made or any step throws.
 */
using Fensanix.Foundation.CommandLine;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Reflection;
using System.Transactions;

namespace Fensanix.Sbo.Logex.Garritix.AttachmentsUploader
{
    public class FTPUploader
    {
        /// <summary>
        /// One logger shared by all instances, named after the declaring type.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private CommandLineSettings m_settings;
        /// <summary>
        /// These four values come straight from AppSettings; a missing key leaves the field null,
        /// and a null address makes GetFTPFolder throw on EndsWith.
        /// </summary>
        private string m_ftpAddress;
        private string m_ftpConnectionMode;
        private string m_ftpUser;
        private string m_ftpPassword;

        /// <summary>
        /// The DocEntries already handled in this run, fed to the query as an exclusion list. This
        /// is needed because a failed order gets status "E", which the query still accepts, so
        /// without the list the same failing order would be returned on every pass and the loop
        /// would never end.
        /// </summary>
        private List<int> m_processedDocEntries;

        protected string m_sboConnectionString;

        public FTPUploader(CommandLineSettings settings)
        {
            this.m_settings = settings;

            // retrieve the FTP info from the configuration file:
            m_ftpAddress = ConfigurationManager.AppSettings[Definitions.FTP_CONNECTION_ADDRESS];
            m_ftpConnectionMode = ConfigurationManager.AppSettings[Definitions.FTP_CONNECTION_MODE];
            m_ftpUser = ConfigurationManager.AppSettings[Definitions.FTP_CONNECTION_USER];
            m_ftpPassword = ConfigurationManager.AppSettings[Definitions.FTP_CONNECTION_PASSWORD];

            // SAP Business One DB connection
            if (!InitializeConnection(settings.ConnectionStringName))
            {
                // Without a connection string nothing is processed and m_processedDocEntries stays
                // null.
                return;
            }

            // process the records:
            m_processedDocEntries = new List<int>();
            KeyValuePair<int, int>? nextDocEntryAndNumToProcess = null;
            do
            {
                // Returns null once no order is left that matches the filter and is outside
                // m_processedDocEntries, which ends the do-while.
                nextDocEntryAndNumToProcess = this.QueryFirstPurchaseOrderToUpload();
                if (nextDocEntryAndNumToProcess.HasValue)
                {
                    // NOTE: we don't need a transaction scope here; if an error occurs we will set the problem flag
                    this.PerformAttachmentsUpload(nextDocEntryAndNumToProcess.Value);
                    // Added whatever the outcome, because PerformAttachmentsUpload catches its own
                    // exceptions and only records "T" or "E".
                    m_processedDocEntries.Add(nextDocEntryAndNumToProcess.Value.Key);
                }
            } while (nextDocEntryAndNumToProcess.HasValue);
        }
        /// <summary>
        /// On a missing connection string this logs and returns false, and the job stops there.
        /// </summary>
        protected bool InitializeConnection(string connectionStringName)
        {
            ConnectionStringSettings connString = ConfigurationManager.ConnectionStrings[connectionStringName];
            if (connString == null)
            {
                s_log.Error(connectionStringName + " is not found in the ConnectionStrings section! Cannot connect to SAP Business One!");
                return false;
            }
            this.m_sboConnectionString = connString.ConnectionString;
            // Every later connection in this class is opened through TordeniaDbConnectionMgr.GI,
            // so this call has to run before the first query.
            TordeniaDbConnectionMgr.GI.SetConnectionSource(this.m_sboConnectionString);
            return true;
        }

        /// <summary>
        /// Returns the next order as DocEntry (Key) and DocNum (Value), or null when the recordset
        /// is empty; only the first row is read.
        /// </summary>
        protected KeyValuePair<int, int>? QueryFirstPurchaseOrderToUpload()
        {
            KeyValuePair<int, int>? docEntryAndNum = null;

            // SQL query
            using (var tr = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var tordeniaConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                {
                    string cmd = SboCommands.GetQueryFirstPurchaseOrderToUpload(this.m_processedDocEntries, tordeniaConn.DbTool);
                    using (var rs = SboRecordsetHelper.RunQuery(s_log, cmd, tordeniaConn))
                    {
                        // we're looking for the first record since the query was sorted by DocEntry:
                        if (rs.EoF == false)
                        {
                            int docEntry = rs.GetTypedValue<int>("DocEntry");
                            int docNum = rs.GetTypedValue<int>("DocNum");
                            docEntryAndNum = new KeyValuePair<int, int>(docEntry, docNum);
                        }
                    }
                }
                tr.Complete();
            }

            return docEntryAndNum;
        }

        /// <summary>
        /// Reads all attachment rows in one transaction, then does the FTP work outside it, and
        /// writes the status in separate transactions. Every exception is logged and turned into
        /// status "E" rather than passed to the constructor loop.
        /// </summary>
        protected void PerformAttachmentsUpload(KeyValuePair<int, int> docEntryAndDocNum)
        {
            int processedAttachmentsCounter = 0;

            int docEntry = docEntryAndDocNum.Key;
            int docNumber = docEntryAndDocNum.Value;

            try
            {
                // perform the unit of work
                var attachmentData = new Dictionary<int, Dictionary<int, KeyValuePair<string, string>>>();

                s_log.Info(string.Format("Processing purchase order number {0}...", docNumber.ToString()));

                // SQL query
                using (var tr = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (var tordeniaConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                    {
                        string queryCmd = SboCommands.GetQueryPurchaseOrderAttachments(docEntry, tordeniaConn.DbCultureInfo, tordeniaConn.DbTool);
                        using (var rs = SboRecordsetHelper.RunQuery(s_log, queryCmd, tordeniaConn))
                        {
                            while (rs.EoF == false)
                            {
                                int attachmentEntry = rs.GetTypedValue<int>("AbsEntry");
                                int attachmentLineNum = rs.GetTypedValue<int>("Line");
                                string filePath = rs.GetTypedValue<string>("trgtPath");
                                // The query builds this column from FileName, a dot and FileExt,
                                // so it is a complete file name rather than only an extension.
                                string fileName = rs.GetTypedValue<string>("FileExt");

                                if (!attachmentData.ContainsKey(attachmentEntry))
                                {
                                    attachmentData.Add(attachmentEntry, new Dictionary<int, KeyValuePair<string, string>>());
                                }
                                var fileData = new KeyValuePair<string, string>(filePath, fileName);
                                // Dictionary.Add throws ArgumentException if the same AbsEntry and
                                // Line arrive twice, which the outer catch turns into status "E".
                                attachmentData[attachmentEntry].Add(attachmentLineNum, fileData);

                                rs.MoveNext();
                            }
                        }
                    }
                    tr.Complete();
                }

                bool success = true;
                // An order with no attachment rows keeps success = true and goes straight to "T"
                // without any FTP call.
                if (attachmentData.Count > 0)
                {
                    // let's go to upload the files to the server:
                    UpdateTransmissionStatus(docEntry, "U");
                    bool ftpFolderExists = this.CreateFTPFolderIfNeeded(docNumber);
                    if (ftpFolderExists)
                    {
                        foreach (var kvp_AttachmentData in attachmentData)
                        {
                            int attachmentEntry = kvp_AttachmentData.Key;
                            var lineAndFileData = kvp_AttachmentData.Value;

                            foreach (var kvp_Line_FileData in lineAndFileData)
                            {
                                int attachmentLineNum = kvp_Line_FileData.Key;
                                var fileData = kvp_Line_FileData.Value;
                                string filePath = fileData.Key;
                                string fileName = fileData.Value;

                                // UploadFileToFTP rethrows on failure, so the first failed file
                                // skips the remaining ones and lands in the catch with status "E";
                                // files already sent stay on the server.
                                UploadFileToFTP(docNumber, attachmentEntry, attachmentLineNum, filePath, fileName);
                                processedAttachmentsCounter++;
                            }
                        }
                    }
                    else
                    {
                        success = false;
                    }
                }
                if (success)
                {
                    s_log.Info(string.Format("Finished processing purchase order number {0}! Uploaded {1} attachments.", docNumber.ToString(), processedAttachmentsCounter.ToString()));
                    UpdateTransmissionStatus(docEntry, "T");
                }
                else
                {
                    s_log.Error(string.Format("Failed to upload attachments of purchase order {0}.", docNumber));
                    UpdateTransmissionStatus(docEntry, "E");
                }
            }
            catch (Exception ex)
            {
                s_log.Error(string.Format("Failed to upload attachments of purchase order {0}.", docNumber), ex);
                UpdateTransmissionStatus(docEntry, "E");
            }
        } // PerformAttachmentsUpload

        /// <summary>
        /// Loads the order through TordeniaPurchaseOrderProvider, sets the user field to the given
        /// code and saves it, all inside its own transaction scope.
        /// </summary>
        protected void UpdateTransmissionStatus(int docEntry, string newStatus)
        {
            // this will be the transmission status field:
            string transmissionStatusField = "U_GT_TXStatus";

            using (var tr = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var sboConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                {
                    var poProv = new TordeniaPurchaseOrderProvider(sboConn);
                    var po = poProv.GetBO(docEntry);
                    po[transmissionStatusField] = newStatus;
                    poProv.UpdateBO(po, true, false);
                }
                tr.Complete();
            }
        } // UpdateTransmissionStatus

        /// <summary>
        /// Builds the per-order folder URL by ensuring one slash after the configured address and
        /// then appending DocNum and a slash; for example, an address ending in "/in" and DocNum
        /// 4711 give ".../in/4711/", and so does an address ending in "/in/".
        /// </summary>
        protected string GetFTPFolder(int purchaseOrderDocNumber)
        {
            string ftpFolder = m_ftpAddress;
            if (!ftpFolder.EndsWith("/"))
            {
                ftpFolder += "/";
            }
            ftpFolder += purchaseOrderDocNumber.ToString() + "/";

            return ftpFolder;
        }

        /// <summary>
        /// Returns true when a directory listing of the folder succeeds, or when MakeDirectory
        /// answers PathnameCreated. It returns false when the create attempt fails or throws.
        /// </summary>
        protected bool CreateFTPFolderIfNeeded(int purchaseOrderDocNumber)
        {
            bool folderExists = true;
            string ftpDirectory = this.GetFTPFolder(purchaseOrderDocNumber);

            /* First check if directory exists */
            try
            {
                FtpWebRequest requestDirCheck = (FtpWebRequest)WebRequest.Create(ftpDirectory);
                requestDirCheck.Credentials = new NetworkCredential(m_ftpUser, m_ftpPassword);
                requestDirCheck.Method = WebRequestMethods.Ftp.ListDirectory;
                // The response is opened only to learn whether the listing succeeds; its content
                // is never read.
                using (FtpWebResponse response = (FtpWebResponse)requestDirCheck.GetResponse())
                {
                }
            }
            catch
            {
                // Any failure, including a network or login error, counts as a missing folder and
                // leads to a create attempt.
                folderExists = false;
            }

            if (!folderExists)
            {
                try
                {
                    FtpWebRequest requestDir = (FtpWebRequest)WebRequest.Create(ftpDirectory);
                    requestDir.Method = WebRequestMethods.Ftp.MakeDirectory;
                    requestDir.Credentials = new NetworkCredential(m_ftpUser, m_ftpPassword);
                    using (var resp = (FtpWebResponse)requestDir.GetResponse())
                    {
                        if (resp.StatusCode != FtpStatusCode.PathnameCreated)
                        {
                            s_log.Error(string.Format("Could not create directory {0}. Status: {1} ({2})", ftpDirectory, resp.StatusCode.ToString(), resp.StatusDescription));
                            return false;
                        }
                        else
                        {
                            s_log.Info(string.Format("Directory {0} created. Status: {1} ({2})", ftpDirectory, resp.StatusCode.ToString(), resp.StatusDescription));
                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    s_log.Error(string.Format("Could not create directory {0}.", ftpDirectory), ex);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The target URL is the order folder plus the URL-escaped file name, so "my file.pdf"
        /// becomes "my%20file.pdf". The whole file is read into memory and written to the request
        /// stream, and GetResponse then waits for the server's final status. Any failure is logged
        /// and rethrown so the caller stops the order.
        /// </summary>
        protected void UploadFileToFTP(int purchaseOrderDocNumber, int attachmentEntry, int attachmentLineNum, string filePath, string fileName)
        {
            s_log.Info(string.Format("Purchase order {0}: starting to upload file {1}:{2} ({3})", purchaseOrderDocNumber, attachmentEntry, attachmentLineNum, filePath + @"\" + fileName));

            // make FTP request
            FtpWebRequest request = (FtpWebRequest)FtpWebRequest.Create(this.GetFTPFolder(purchaseOrderDocNumber) + Uri.EscapeDataString(fileName));
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.Credentials = new NetworkCredential(m_ftpUser, m_ftpPassword);
            request.UseBinary = true;
            // Only the exact, case-sensitive value "passive" selects passive mode; any other
            // value, including a missing key, gives active mode.
            request.UsePassive = (m_ftpConnectionMode == "passive") ? true : false;
            request.KeepAlive = true;

            try
            {
                // The path and name come from the attachment row; the log lines join them with a
                // backslash only for display.
                byte[] buffer = File.ReadAllBytes(Path.Combine(filePath, fileName));

                request.ContentLength = buffer.Length;
                var requestStream = request.GetRequestStream();
                requestStream.Write(buffer, 0, buffer.Length);
                // The request stream must be closed to finish sending the data before GetResponse
                // can return the server's reply.
                requestStream.Close();

                using (var response = (FtpWebResponse)request.GetResponse())
                {
                    s_log.Info(string.Format("Purchase order {0}: finished uploading file {1}:{2} ({3}). Status: {4} ({5})", purchaseOrderDocNumber, attachmentEntry, attachmentLineNum, filePath + @"\" + fileName, response.StatusCode.ToString(), response.StatusDescription));
                }
            }
            catch (Exception ex)
            {
                s_log.Error(string.Format("Purchase order {0}: FAILED to upload file {1}:{2} ({3}).", purchaseOrderDocNumber, attachmentEntry, attachmentLineNum, filePath + @"\" + fileName), ex);
                throw;
            }
        }
    } // FTPUploader
}
