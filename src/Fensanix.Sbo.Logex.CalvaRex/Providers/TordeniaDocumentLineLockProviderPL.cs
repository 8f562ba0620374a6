/*
 * Looks up and adjusts document line lock records for pick list proposal lines on a Tordenia
 * connection. The pick list methods hand the proposal line and its item transactional info key to
 * inherited document line routines. The lookup runs one query keyed by object type, entry, line
 * number and that key. It then loads the matching lock by its InternalKey, returns null when
 * nothing matches and throws when several rows come back. Connection must be set before any
 * lookup, because the query culture and the recordset both come from it.
 */
using System;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.CalvaRex.BusinessObjects;
using FensanixErrors = Fensanix.Foundation.Data.Sbo.FensanixErrors;

namespace Fensanix.Sbo.Logex.CalvaRex.Providers {

  /// <summary>
  /// This class provides functionality for TordeniaDocumentLineLock entities.
  /// </summary>
  public class TordeniaDocumentLineLockProviderPL : TordeniaDocumentLineLockProvider {
    /// <summary>
    /// One logger shared by all instances, named after the declaring type.
    /// </summary>
    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #region Constructors

    /// <summary>
    /// Public constructor.
    /// </summary>
    public TordeniaDocumentLineLockProviderPL() {
    }

    /// <summary>
    /// Public constructor.
    /// </summary>
    public TordeniaDocumentLineLockProviderPL(TordeniaDbConnection conn) {
      // The parameterless constructor leaves Connection as the base type sets it, while this one
      // makes the provider ready for lookups straight away.
      Connection = conn;
    }

    #endregion Constructors

    public void LockQuantitySalesOrderLineByPickListProposalLine(TordeniaPickListProposalLinePL pickListProposalLine) {
      // The proposal line itself serves as the document line, paired with its own item
      // transactional info key.
      LockQuantitySalesOrderLineByDocLine(pickListProposalLine, pickListProposalLine.ItemTransactionalInfoKey);      
    }

    public void UnlockQuantitySalesOrderLineByPickListProposalLine(TordeniaPickListProposalLinePL pickListProposalLine, double? quantity) {
      // The quantity may be null, and it and the final true flag are passed unchanged to the
      // inherited routine.
      UnlockQuantitySalesOrderLineByDocLine(pickListProposalLine, pickListProposalLine.ItemTransactionalInfoKey, quantity, true);
    }

    #region GetDocumentLineLockInformation

    /// <summary>
    /// Get the document line lock.
    /// </summary>
    public TordeniaDocumentLineLock GetDocumentLineLockByDocument(string objType, int docEntry, int lineNum, int? itemTransactionalInfoKey, bool updateLock) {
      // This public overload never restricts the query to the first row, so duplicate locks raise
      // an exception instead of one being picked silently.
      return GetDocumentLineLockByDocument(objType, docEntry, lineNum, itemTransactionalInfoKey, updateLock, false);
    }

    /// <summary>
    /// Get the document line lock.
    /// </summary>
    protected TordeniaDocumentLineLock GetDocumentLineLockByDocument(string objType, int docEntry, int lineNum, int? itemTransactionalInfoKey, bool updateLock, bool onlyGetFirst) {
      s_log.DebugFormat("Getting document line lock by document with objType '{0}', docEntry '{1}' and lineNum '{2}' and itri '{3}'", objType, docEntry, lineNum, itemTransactionalInfoKey);
      // The query values are formatted with the connection's database culture.
      var query = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetDocumentLineLockByDocument(objType, docEntry, lineNum, itemTransactionalInfoKey, onlyGetFirst, Connection.DbCultureInfo);

      using (var rst = SboRecordsetHelper.RunQuery(s_log, query, Connection)) {
        int recordCount = rst.RecordCount;
        switch (recordCount) {
          case 0:
            s_log.DebugFormat("No document line locks found for document with objType '{0}', docEntry '{1}' and lineNum '{2}'", objType, docEntry, lineNum);
            return null;
          case 1:
            s_log.DebugFormat("Document line lock found for document with objType '{0}', docEntry '{1}' and lineNum '{2}'", objType, docEntry, lineNum);
            // The key column is converted to a string in invariant culture so its text does not
            // depend on the machine's locale, and updateLock is handed on to GetBO.
            return GetBO(Convert.ToString(rst["InternalKey"], System.Globalization.CultureInfo.InvariantCulture), updateLock);
          default:
            s_log.DebugFormat("'{3}' document line locks found for document with objType '{0}', docEntry '{1}' and lineNum '{2}'", objType, docEntry, lineNum, recordCount);
            // With two or more rows, for example 3, the count is logged and carried in the
            // exception.
            throw new FensanixException(FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaDocumentLineLock).ToString(), recordCount));
        }
      }
    }

    #endregion GetDocumentLineLockInformation
  }
}
