/*
 * Reads, caches and guards quality status master data. Query methods build SQL through SboCommands
 * and return views that callers walk with EoF and MoveNext and then dispose. The AsCollection
 * methods do this walk and copy out the codes, some into static lists that live for the whole
 * process. IsDeleteBOValid adds an error for each table and column that still refers to a status.
 * CanQualityStatusBeChanged asks the transition table whether the connection's user may move
 * between two statuses. AddBO, UpdateBO and DeleteBO clear part of the cache before calling the
 * base class.
 */
namespace Fensanix.Sbo.Logex.Data.Providers;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using Foundation.Diagnostics;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

/// <summary>
/// The tordenia quality status provider.
/// </summary>
public class TordeniaQualityStatusProvider : TordeniaUserTableMasterDataProvider<TordeniaQualityStatus>
{
    /// <summary>
    /// One logger for the class, taken from the declaring type of the static initializer that runs
    /// this line.
    /// </summary>
    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// The lists below are static and are shared by all instances and connections. They are filled
    /// on first use and kept for the life of the process. Only s_listOfAllQualityStatuses and
    /// s_allQualityStatuses are cleared by ResetCache; the other lists keep their first contents
    /// even after statuses are added, changed or deleted.
    /// </summary>
    private static List<CodeNameInfo> s_listOfAllQualityStatuses;
    /// <summary>
    /// Wrapped in ReadOnlyCollection, so callers of GetQualityStatusesCanBeShippedAsCollection
    /// cannot change the shared codes.
    /// </summary>
    private static ReadOnlyCollection<string> s_qualityStatusesShipping;
    private static ReadOnlyCollection<string> s_qualityStatusesShippingUnderQuarantine;
    /// <summary>
    /// Filled by GetAllQualityStatusesAsCollection and cleared by ResetCache, so it is reloaded
    /// after a status is added, changed or deleted.
    /// </summary>
    private static Collection<string> s_allQualityStatuses;
    /// <summary>
    /// Handed out as the List itself, so a caller that adds or removes codes changes what every
    /// later caller sees.
    /// </summary>
    private static List<string> s_qualityStatusesThatCanBePickedForProduction;

    /// <summary>
    /// Leaves Connection unset; it must be assigned before any method that builds or runs a query,
    /// since those read this.Connection.
    /// </summary>
    public TordeniaQualityStatusProvider()
    {
    }

    public TordeniaQualityStatusProvider(TordeniaDbConnection conn)
    {
        this.Connection = conn;
    }

    /// <summary>
    /// Creates a transition line for the given status without adding it to
    /// QualityStatusTransitions.
    /// </summary>
    public TordeniaQualityStatusTransition GetNewQualityStatusTransition(TordeniaQualityStatus qualityStatus)
    {
        return this.GetNewMasterDataLine<TordeniaQualityStatusTransition>(qualityStatus);
    }

    /// <summary>
    /// Builds the line as GetNewQualityStatusTransition does, then appends it to the status's
    /// QualityStatusTransitions so it is kept with that status.
    /// </summary>
    public TordeniaQualityStatusTransition GetNewAddedQualityStatusTransition(TordeniaQualityStatus qualityStatus)
    {
        TordeniaQualityStatusTransition result = this.GetNewQualityStatusTransition(qualityStatus);
        qualityStatus.QualityStatusTransitions.Add(result);
        return result;
    }

    /// <summary>
    /// Gets the view with all TORDENIA quality statuses.
    /// </summary>
    /// <returns>The view with all TORDENIA quality statuses.</returns>
    public TordeniaGetAllQualityStatusesView GetAllQualityStatusesView()
    {
        // Every call runs the query again; only the methods that store codes in static fields
        // avoid repeat round trips.
        s_log.DebugFormat("Getting all quality statuses");
        TordeniaCommandProviderInternal provider = new TordeniaCommandProviderInternal(this.Connection);
        string query = SboCommands.GetQueryGetAllQualityStatuses();
        return provider.RunQuery<TordeniaGetAllQualityStatusesView>(query);
    }

    /// <summary>
    /// Clears the code/name list and the code collection, so the next GetAllQualityStatusesCached
    /// or GetAllQualityStatusesAsCollection call reloads them from the database.
    /// </summary>
    private static void ResetCache()
    {
        s_listOfAllQualityStatuses = null;
        s_allQualityStatuses = null;
    }

    public List<CodeNameInfo> GetAllQualityStatusesCached()
    {
        // The list is created and assigned before the view is read, and rows are appended straight
        // to that shared instance, one code and name pair per row in view order.
        if (s_listOfAllQualityStatuses == null)
        {
            s_listOfAllQualityStatuses = new List<CodeNameInfo>();
            using (TordeniaGetAllQualityStatusesView view = this.GetAllQualityStatusesView())
            {
                while (!view.EoF)
                {
                    s_listOfAllQualityStatuses.Add(new CodeNameInfo(view.Code, view.Name));
                    view.MoveNext();
                }
            }
        }

        return s_listOfAllQualityStatuses;
    }

    /// <summary>
    /// Not cached. It runs the view once and then loads each full status with GetBO, so five
    /// statuses cost one query plus five loads, and every call returns new objects.
    /// </summary>
    public Collection<TordeniaQualityStatus> GetAllQualityStatuses()
    {
        Collection<TordeniaQualityStatus> result = new Collection<TordeniaQualityStatus>();

        using (TordeniaGetAllQualityStatusesView view = this.GetAllQualityStatusesView())
        {
            while (!view.EoF)
            {
                result.Add(this.GetBO(view.Code));
                view.MoveNext();
            }
        }

        return result;
    }

    /// <summary>
    /// Gets the view with all TORDENIA User Groups.
    /// </summary>
    /// <returns>The view with all TORDENIA User Groups.</returns>
    public TordeniaGetAllUserGroupsView GetAllUserGroupsView()
    {
        s_log.DebugFormat("Getting all user groups");
        TordeniaCommandProviderInternal provider = new TordeniaCommandProviderInternal(this.Connection);
        string query = SboCommands.GetQueryGetAllUserGroups();
        return provider.RunQuery<TordeniaGetAllUserGroupsView>(query);
    }

    /// <summary>
    /// Override for checking if a quality status can be deleted.
    /// A Quality Status can be deleted if it is not linked with any records.
    /// </summary>
    /// <param name="bo">The boject that we want to delete.</param>
    /// <returns>The error collection. If there are any errors, the quality status will not be deleted.</returns>
    public override Collection<FensanixError> IsDeleteBOValid(TordeniaQualityStatus bo)
    {
        // Starts from the base class errors and appends one error per check that finds a row. Each
        // check asks for rows of one table whose named column equals bo.Code.
        Collection<FensanixError> result = base.IsDeleteBOValid(bo);

        // One view provider serves all seven queries, and each recordset is disposed before the
        // next query runs.
        TordeniaCommandProviderBase provider = this.GetViewProvider();

        string query = SboCommands.GetQueryGetRowsForValueOnTable(bo.Code, "TORDENIA_INVT", "QualityStatusCode", this.Connection.DbCultureInfo);

        // Only RecordCount above zero is tested; how many rows match does not change the single
        // error added.
        using (ISboRecordset recordset = provider.RunQuery(query))
        {
            if (recordset.RecordCount > 0)
            {
                // The two inventory tables, TORDENIA_INVT and TORDENIA_INVD, raise the same error, so a
                // status used in both reports it twice.
                result.Add(FensanixErrors.CannotDeleteQualityStatusThatIsUsedByInventory(s_log, bo.Code));
            }
        }

        query = SboCommands.GetQueryGetRowsForValueOnTable(bo.Code, "TORDENIA_INVD", "QualityStatusCode", this.Connection.DbCultureInfo);

        using (ISboRecordset recordset = provider.RunQuery(query))
        {
            if (recordset.RecordCount > 0)
            {
                result.Add(FensanixErrors.CannotDeleteQualityStatusThatIsUsedByInventory(s_log, bo.Code));
            }
        }

        // The company settings table is checked twice, for the reception default and the sales
        // return default, so a status used as both gives two identical errors.
        query = SboCommands.GetQueryGetRowsForValueOnTable(bo.Code, "TORDENIA_OSCO", "DefaultQSCodeReception", this.Connection.DbCultureInfo);

        using (ISboRecordset recordset = provider.RunQuery(query))
        {
            if (recordset.RecordCount > 0)
            {
                result.Add(FensanixErrors.CannotDeleteQualityStatusThatIsUsedByDefaultCompanyStatus(s_log, bo.Code));
            }
        }

        query = SboCommands.GetQueryGetRowsForValueOnTable(bo.Code, "TORDENIA_OSCO", "DefaultQSCodeSalesReturn", this.Connection.DbCultureInfo);

        using (ISboRecordset recordset = provider.RunQuery(query))
        {
            if (recordset.RecordCount > 0)
            {
                result.Add(FensanixErrors.CannotDeleteQualityStatusThatIsUsedByDefaultCompanyStatus(s_log, bo.Code));
            }
        }

        // The item-level default columns U_TORDENIA_QSCR and U_TORDENIA_QSSR are each checked for bo.Code.
        query = SboCommands.GetQueryGetRowsForValueOnTable(bo.Code, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_QSCR", this.Connection.DbCultureInfo);

        using (ISboRecordset recordset = provider.RunQuery(query))
        {
            if (recordset.RecordCount > 0)
            {
                result.Add(FensanixErrors.CannotDeleteQualityStatusThatIsUsedByDefaultItemStatus(s_log, bo.Code));
            }
        }

        query = SboCommands.GetQueryGetRowsForValueOnTable(bo.Code, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_QSSR", this.Connection.DbCultureInfo);

        using (ISboRecordset recordset = provider.RunQuery(query))
        {
            if (recordset.RecordCount > 0)
            {
                result.Add(FensanixErrors.CannotDeleteQualityStatusThatIsUsedByDefaultItemStatus(s_log, bo.Code));
            }
        }

        // Only the GoToQualityStatusCode column is checked, so transitions leading into this
        // status are reported. For example, a status used in TORDENIA_INVT and as a transition
        // target yields two errors.
        query = SboCommands.GetQueryGetRowsForValueOnTable(bo.Code, "TORDENIA_QSTT", "GoToQualityStatusCode", this.Connection.DbCultureInfo);

        using (ISboRecordset recordset = provider.RunQuery(query))
        {
            if (recordset.RecordCount > 0)
            {
                result.Add(FensanixErrors.CannotDeleteQualityStatusThatIsUsedByQualityStatusTransition(s_log, bo.Code));
            }
        }

        return result;
    }

    /// <summary>
    /// Equal codes, including two nulls, return true without a query, since == compares strings by
    /// value and case. Otherwise the result is true when the transition query returns at least one
    /// row.
    /// </summary>
    public bool CanQualityStatusBeChanged(string fromQualityStatusCode, string toQualityStatusCode)
    {
        //Same quality satuses can always be changed
        if (fromQualityStatusCode == toQualityStatusCode)
        {
            return true;
        }

        // The query is built from both codes and the connection's InternalKeySboUser.
        string query = SboCommands.GetQueryGetQualityStatusTransition(fromQualityStatusCode, toQualityStatusCode, this.Connection.InternalKeySboUser, this.Connection.DbCultureInfo);

        using (ISboRecordset recordset = this.GetViewProvider().RunQuery(query))
        {
            if (recordset.RecordCount > 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns all quality statuses allowed for shipping.
    /// </summary>
    /// <returns>The view.</returns>
    public TordeniaGetAllQualityStatusesView GetQualityStatusesCanBeShipped()
    {
        s_log.DebugFormat("Getting all quality statuses that can be shipped");

        TordeniaCommandProviderInternal provider = new TordeniaCommandProviderInternal(this.Connection);
        // Built with the connection's DbCultureInfo, as are the other filtered status queries in
        // this class.
        string query =
            SboCommands.GetQueryGetQualityStatusesAllowedForShipping(this.Connection.DbCultureInfo);

        return provider.RunQuery<TordeniaGetAllQualityStatusesView>(query);
    }

    /// <summary>
    /// Returns all quality statuses allowed for shipping under quarantine.
    /// </summary>
    /// <returns>The view.</returns>
    public TordeniaGetAllQualityStatusesView GetQualityStatusesCanBeShippedUnderQuarantine()
    {
        s_log.DebugFormat("Getting all quality statuses that can be shipped under quarantine");

        TordeniaCommandProviderInternal provider = new TordeniaCommandProviderInternal(this.Connection);
        string query =
            SboCommands.GetQueryGetQualityStatusesAllowedForShippingUnderQuarantine(this.Connection.DbCultureInfo);

        return provider.RunQuery<TordeniaGetAllQualityStatusesView>(query);
    }

    /// <summary>
    /// Returns all quality statuses allowed for production.
    /// </summary>
    /// <returns>The view.</returns>
    public TordeniaGetAllQualityStatusesView GetQualityStatusesCanBeUsedForProduction()
    {
        s_log.DebugFormat("Getting all quality statuses that can be used for production");

        TordeniaCommandProviderInternal provider = new TordeniaCommandProviderInternal(this.Connection);
        string query =
            SboCommands.GetQueryGetQualityStatusesAllowedForProduction(this.Connection.DbCultureInfo);

        return provider.RunQuery<TordeniaGetAllQualityStatusesView>(query);
    }

    /// <summary>
    /// Within this class it feeds GetQualityStatusesCanBePickedForProductionAsCollection, whose
    /// result is kept for the process.
    /// </summary>
    public TordeniaGetAllQualityStatusesView GetQualityStatusesCanBePickedForProduction()
    {
        s_log.DebugFormat("Getting all quality statuses that can be picked for production");

        TordeniaCommandProviderInternal provider = new TordeniaCommandProviderInternal(this.Connection);
        string query = SboCommands.GetQueryGetQualityStatusesAllowedToPickForProduction(this.Connection.DbCultureInfo);
        return provider.RunQuery<TordeniaGetAllQualityStatusesView>(query);
    }

    /// <summary>
    /// Returns all quality statuses allowed for the given column.
    /// </summary>
    /// <returns>The view.</returns>
    public TordeniaGetAllQualityStatusesView GetQualityStatuses(string columnName)
    {
        // columnName is passed unchanged to SboCommands; GetQualityStatusesAsCollection walks this
        // view and copies the codes.
        s_log.DebugFormat("Getting all quality statuses for '{0}'", columnName);

        TordeniaCommandProviderInternal provider = new TordeniaCommandProviderInternal(this.Connection);
        string query =
            SboCommands.GetQueryGetQualityStatusesAllowed(columnName, this.Connection.DbCultureInfo);

        return provider.RunQuery<TordeniaGetAllQualityStatusesView>(query);
    }

    public TordeniaGetAllQualityStatusesView GetQualityStatusesAllowedForReplenish()
    {
        s_log.DebugFormat("Getting all quality statuses that can be used for replenishment");

        TordeniaCommandProviderInternal provider = new TordeniaCommandProviderInternal(this.Connection);
        string query =
            SboCommands.GetQueryGetQualityStatusesAllowedForReplenish(this.Connection.DbCultureInfo);

        return provider.RunQuery<TordeniaGetAllQualityStatusesView>(query);
    }

    public TordeniaGetAllQualityStatusesView GetQualityStatusTransitions(string qualityStatusCode)
    {
        return this.GetQualityStatusTransitions(qualityStatusCode, null);
    }

    public TordeniaGetAllQualityStatusesView GetQualityStatusTransitions(string qualityStatusCode, int? userSign)
    {
        s_log.DebugFormat("Getting all quality status transitions");

        TordeniaCommandProviderInternal provider = new TordeniaCommandProviderInternal(this.Connection);
        string query = SboCommands.GetQueryGetQualityStatusTransitions(qualityStatusCode, userSign, this.Connection.DbCultureInfo);

        return provider.RunQuery<TordeniaGetAllQualityStatusesView>(query);
    }

    public ReadOnlyCollection<string> GetQualityStatusesCanBeShippedAsCollection()
    {
        // Filled on first call. Codes are gathered in a local list and assigned only after the
        // whole view is read, so a failure while reading leaves the field null and the next call
        // tries again.
        if (s_qualityStatusesShipping == null)
        {
            List<string> list = new List<string>();
            using (TordeniaGetAllQualityStatusesView view = this.GetQualityStatusesCanBeShipped())
            {
                while (!view.EoF)
                {
                    list.Add(view.Code);
                    view.MoveNext();
                }
            }

            s_qualityStatusesShipping = new ReadOnlyCollection<string>(list);
        }

        return s_qualityStatusesShipping;
    }

    public ReadOnlyCollection<string> GetQualityStatusesCanBeShippedUnderQuarantineAsCollection()
    {
        // Same pattern as the shipping list, using the quarantine query.
        if (s_qualityStatusesShippingUnderQuarantine == null)
        {
            List<string> list = new List<string>();
            using (TordeniaGetAllQualityStatusesView view = this.GetQualityStatusesCanBeShippedUnderQuarantine())
            {
                while (!view.EoF)
                {
                    list.Add(view.Code);
                    view.MoveNext();
                }
            }
            s_qualityStatusesShippingUnderQuarantine = new ReadOnlyCollection<string>(list);
        }

        return s_qualityStatusesShippingUnderQuarantine;
    }

    public Collection<string> GetAllQualityStatusesAsCollection()
    {
        if (s_allQualityStatuses == null)
        {
            // Built in a local and assigned only once the view is fully read, so a failed read
            // leaves the field null rather than half filled.
            var allQualityStatuses = new Collection<string>();
            using (TordeniaGetAllQualityStatusesView view = this.GetAllQualityStatusesView())
            {
                while (!view.EoF)
                {
                    allQualityStatuses.Add(view.Code);
                    view.MoveNext();
                }
            }
            s_allQualityStatuses = allQualityStatuses;
        }

        return s_allQualityStatuses;
    }

    /// <summary>
    /// Not cached: each call queries again and returns a new collection the caller may change.
    /// </summary>
    public Collection<string> GetQualityStatusesCanBeUsedForProductionAsCollection()
    {
        Collection<string> list = new Collection<string>();
        using (TordeniaGetAllQualityStatusesView view = this.GetQualityStatusesCanBeUsedForProduction())
        {
            while (!view.EoF)
            {
                list.Add(view.Code);
                view.MoveNext();
            }
        }

        return list;
    }

    public List<string> GetQualityStatusesCanBePickedForProductionAsCollection()
    {
        // Unlike the shipping lists, the field is assigned before the rows are read and filled in
        // place.
        if (s_qualityStatusesThatCanBePickedForProduction == null)
        {
            s_qualityStatusesThatCanBePickedForProduction = new List<string>();
            using (TordeniaGetAllQualityStatusesView view = this.GetQualityStatusesCanBePickedForProduction())
            {
                while (!view.EoF)
                {
                    s_qualityStatusesThatCanBePickedForProduction.Add(view.Code);
                    view.MoveNext();
                }
            }
        }

        return s_qualityStatusesThatCanBePickedForProduction;
    }

    /// <summary>
    /// Not cached, since the result depends on columnName; each call returns a new collection.
    /// </summary>
    public Collection<string> GetQualityStatusesAsCollection(string columnName)
    {
        Collection<string> list = new Collection<string>();
        using (TordeniaGetAllQualityStatusesView view = this.GetQualityStatuses(columnName))
        {
            while (!view.EoF)
            {
                list.Add(view.Code);
                view.MoveNext();
            }
        }

        return list;
    }

    public override string AddBO(TordeniaQualityStatus bo)
    {
        // The cache is cleared before the base call, so the next read reloads even if the add
        // fails.
        ResetCache();
        return base.AddBO(bo);
    }

    public override void UpdateBO(TordeniaQualityStatus bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
    {
        // Clears the cached code list and collection before saving, as AddBO and DeleteBO do.
        ResetCache();
        base.UpdateBO(bo, onlyUpdateHeader, baseDocumentIsClosing);
    }

    public override void DeleteBO(TordeniaQualityStatus bo)
    {
        ResetCache();
        base.DeleteBO(bo);
    }
}
