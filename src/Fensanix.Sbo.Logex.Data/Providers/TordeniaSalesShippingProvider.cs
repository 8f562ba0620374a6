using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System.Data.Common;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;


namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// The TORDENIA Sales Shipping provider object
    /// </summary>
    public class TordeniaSalesShippingProvider : TordeniaDocumentProvider<TordeniaSalesShipping, TordeniaSalesShippingLine>
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Constructs a new instance
        /// </summary>
        public TordeniaSalesShippingProvider()
        {}

        /// <summary>
        /// Constructs a new instance
        /// </summary>
        /// <param name="conn">The connection to use to retrieve the data</param>
        public TordeniaSalesShippingProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        /// <summary>
        ///  Adds a record (object) to the provided connection data source and log it if the connection is transactionless
        ///  </summary>
        /// <param name="bo">The object to add</param>
        /// <returns>The DocEntry of the added record</returns>
        public override string AddBO(TordeniaSalesShipping bo)
        {
           return AddBO(bo, null); 
        }

        /// <summary>
        /// Adds the document through the base provider first, because the returnable-items query
        /// needs the DocEntry it assigns. The item info cache is accepted but not used here.
        /// </summary>
        public string AddBO(TordeniaSalesShipping bo, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache)
        {
            string ret = base.AddBO(bo);
            var provider = new TordeniaOseCompanyProvider(this.Connection);
            // Reads company settings on every add; returnable items are only inserted when the
            // company flag is set.
            if (provider.GetCompanyInfo().CheckToAddReturnableItems)
            {
                // Runs on the same connection as the add, so it shares any transaction that
                // connection holds.
                this.AddReturnableItems(bo.DocEntry.Value, this.Connection);
            }
            return ret;
        }

        /// <summary>
        /// Checks a business object for server side data integrity.
        /// The resulting errors are saved in the provided collection of errors.
        /// </summary>
        /// <param name="errors">Server side errors found during data integrity check</param>
        /// <param name="bo">The object to check for the integrity of the data</param>
        /// <param name="baseDocumentIsClosing">Indicates if the base document is closing when this document is saved</param>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaSalesShipping bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            // Null TrackNo passes; only values longer than 30 characters are rejected, e.g. 31
            // characters adds an error.
            if (bo.TrackNo != null && bo.TrackNo.Length > 30)
            {
                errors.Add(FensanixErrors.TrackNoTooLong(s_log, bo.TrackNo));
            }
        }

        /// <summary>
        ///  Returns a .NET data table with all the properties needed for an sales shipping header (TORDENIA_DLHE)
        /// </summary>
        /// <param name="docEntry">The doc entry of the sales shipping document to query</param>
        /// <param name="dbConn">The db connection to use</param>
        public ISboRecordset GetHeader(int docEntry, TordeniaDbConnection dbConn)
        {
            string queryStr = SboCommands.GetQueryGetSalesShippingHeader(docEntry, dbConn.DbCultureInfo);
            // The caller owns the returned recordset and must dispose it.
            return SboRecordsetHelper.RunQuery(s_log, queryStr, dbConn, null);
        }


        public void AddReturnableItems(int docEntry, TordeniaDbConnection dbConn)
        {
            string queryStr = SboCommands.GetQueryAddSalesShippingReturnableItems(docEntry, dbConn.DbTool);
            SboRecordsetHelper.RunQueryNoReturn(s_log, queryStr, dbConn);
        }

        /// <summary>
        ///  Closes the provided sales shipping document and all it's lines and checks the closing has succeded
        ///  Throws FensanixException in case the closing failded
        /// </summary>
        /// <param name="bo">The Sales Shipping document to close</param>
        public void CloseDocumentDirectSQL(TordeniaSalesShipping bo)
        {
            // Checked up front because DocEntry and Lines are dereferenced on both branches.
            Fensanix.Foundation.Validate.IsNotNull(bo, "TordeniaSalesShipping bo");

            // Except on MSSQL the header and each line are closed and verified one statement at a time;
            // MSSQL closes everything with one batch query.
            if (this.Connection.DbTool.DbServerType != DbServerType.MSSQL)
            {
                bool recordFound = false;

                string queryStr = SboCommands.GetCloseTordeniaSalesShipping(bo, this.Connection.DbCultureInfo, this.Connection.DbTool);
                SboRecordsetHelper.RunQueryNoReturn(s_log, queryStr, this.Connection);

                // Verifies the close by re-reading the header as open; any row found means the
                // update did not apply.
                queryStr = SboCommands.GetQueryOpenTordeniaSalesShipping(bo.DocEntry.Value, this.Connection.DbCultureInfo, this.Connection.DbTool);
                using (ISboRecordset rs = this.GetViewProvider().RunQuery(queryStr))
                {
                    recordFound = !rs.EoF;
                }

                // The header is checked before any line is touched, so a failed header close
                // leaves all lines open.
                if (recordFound)
                    throw new FensanixException("Could not close shipping document for key " + bo.DocEntry.Value.ToString());

                // A failure here throws mid-loop, leaving earlier lines closed unless the
                // connection's transaction rolls back.
                foreach (TordeniaSalesShippingLine line in bo.Lines)
                {
                    queryStr = SboCommands.GetCloseTordeniaSalesShippingLine(line, this.Connection.DbCultureInfo, this.Connection.DbTool);
                    SboRecordsetHelper.RunQueryNoReturn(s_log, queryStr, this.Connection);

                    queryStr = SboCommands.GetQueryOpenTordeniaSalesShippingLine(line.DocEntry.Value, line.LineNum.Value, this.Connection.DbCultureInfo, this.Connection.DbTool);
                    using (ISboRecordset rs = this.GetViewProvider().RunQuery(queryStr))
                    {
                        recordFound = !rs.EoF;
                    }

                    if (recordFound)
                        throw new FensanixException("Could not close shipping line for DocEntry " + line.DocEntry.Value.ToString() + " and LineNumber " + line.LineNum.Value.ToString());
                }
            }
            else
            {
                string quareStr = SboCommands.GetCloseTordeniaSalesShippingLines_MSSQL(bo.DocEntry.Value, this.Connection.DbCultureInfo, this.Connection.DbTool);
                using (ISboRecordset rs = this.GetViewProvider().RunQuery(quareStr))
                {
                    // The batch must return exactly one value equal to the line count plus one
                    // (header plus every line), e.g. 3 lines need 4; any other result is treated
                    // as lines already shipped.
                    if (!(rs.RecordCount == 1 && rs.FieldCount == 1 && rs.GetTypedValue<int>(0) == bo.Lines.Count + 1))
                    {
                        throw new FensanixException(FensanixErrors.PickListLinesAlreadyShipped(s_log));
                    }
                }
            }
        }

        /// <summary>
        /// Closes the provided sales shipping line
        /// </summary>
        /// <param name="line">The sales shipping line to close</param>
        public void CloseLine(TordeniaSalesShippingLine line)
        {
            base.CloseLine(line);
        }
    }
}
