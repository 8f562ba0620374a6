/*
 * Creates the add-on's forms through one shared instance that holds the SboAddOn parent. Most
 * methods build a form from the parent, a new ID from SboApplicationHelper.GetUniqueID and an
 * optional parent form, copy the caller's arguments into its properties, register it with
 * AddUserForm and return it so the caller can keep working with it. The other methods return
 * nothing and instead hand a container form type, a control or form type and any extra arguments
 * to the parent's ShowDotNetFormOrSboContainer. InitializeSingleton must run before anything is
 * reached through Me, because Me stays null until then.
 */
using Fensanix.Sbo.Logex.AddOn.Forms;
using Fensanix.Sbo.Logex.AddOnPlugin.Forms;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SboGui.Utilities;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Gui;
using Fensanix.Sbo.Logex.Gui.Controls.ProductionClient;
using Fensanix.Sbo.Logex.Gui.Controls;
using System.Data;

namespace Fensanix.Sbo.Logex.AddOn
{
    /// <summary>
    /// Sealed, and the constructor is private, so the only way to get an instance is through
    /// InitializeSingleton.
    /// </summary>
    public sealed class TordeniaFormFactory
    {
        /// <summary>
        /// Public, static and writable; each call to InitializeSingleton replaces it, and callers
        /// that copied the old reference keep the old parent.
        /// </summary>
        public static TordeniaFormFactory Me;
        /// <summary>
        /// Passed as the add-on to every form constructor and used for every registration and
        /// ShowDotNetFormOrSboContainer call.
        /// </summary>
        private readonly SboAddOn m_parent;

        private TordeniaFormFactory(SboAddOn parent)
        {
            m_parent = parent;
        }

        /// <summary>
        /// There is no guard against a second call or a null parent; a null parent only shows up
        /// later, when a method dereferences m_parent.
        /// </summary>
        public static void InitializeSingleton(SboAddOn parent)
        {
            Me = new TordeniaFormFactory(parent);
        }

        #region sbo plugins

        public TordeniaAuditTrailSearchForm CreateTordeniaAuditTrailSearchForm()
        {
            // The null third argument means the form has no parent form.
            TordeniaAuditTrailSearchForm form = new TordeniaAuditTrailSearchForm(m_parent, SboApplicationHelper.GetUniqueID(), null);
            // Registration comes after the constructor, so the form is fully built before the
            // parent gets it.
            m_parent.AddUserForm(form);
            return form;
        }

        public TordeniaAdvanceInventoryLockingForm CreateTordeniaAdvanceInventoryLockingForm()
        {
            var form = new TordeniaAdvanceInventoryLockingForm(m_parent, SboApplicationHelper.GetUniqueID(), null);
            m_parent.AddUserForm(form);
            return form;
        }

        public TordeniaLockedQuantityForm CreateTordeniaLockedQuantityForm(string itemCode, int? docEntry, string objType)
        {
            var form = new TordeniaLockedQuantityForm(m_parent, SboApplicationHelper.GetUniqueID(), null);
            // Both null and "" become null, so the form gets a single value for no item; a blank
            // such as " " is kept, because IsNullOrEmpty does not trim.
            form.ItemCode = String.IsNullOrEmpty(itemCode)  ? null : itemCode;
            // Passed through unchanged, so null reaches the form as null.
            form.DocEntry = docEntry;
            form.ObjType = String.IsNullOrEmpty(objType) ? null : objType;
            m_parent.AddUserForm(form);
            return form;
        }

        public TordeniaContainerManagementForm CreateTordeniaContainerManagementForm(SboForm parentForm, int? docEntry, TordeniaContainerType? startingContainerType)
        {
            TordeniaContainerManagementForm form = new TordeniaContainerManagementForm(m_parent, SboApplicationHelper.GetUniqueID(), parentForm);
            // The container entry may be null, which the form receives as is.
            form.ContainerEntry = docEntry;
            
            // Assigned only when a value is given; for null the form keeps whatever
            // StartContainerType it already holds.
            if (startingContainerType.HasValue)
            {
                form.StartContainerType = startingContainerType.Value;
            }
            
            m_parent.AddUserForm(form);
            return form;
        }

        public TordeniaCreateReserveInvoicesFromPickLists CreateTordeniaCreateReserveInvoicesFromPickListsForm()
        {
            TordeniaCreateReserveInvoicesFromPickLists form = new TordeniaCreateReserveInvoicesFromPickLists(m_parent, SboApplicationHelper.GetUniqueID(), null);
            m_parent.AddUserForm(form);
            return form;
        }

        /// <summary>
        /// picklists is optional and defaults to null, so callers that pass only proposals leave
        /// PickListEntries null.
        /// </summary>
        public TordeniaGeneratedPickListProposalForm CreateTordeniaGeneratedPickListProposalForm(SboForm parentForm, bool isForOverview, ArchiveUse? archiveUse, IList<int> picklistProposals, IList<int> picklists = null)
        {
            TordeniaGeneratedPickListProposalForm form = new TordeniaGeneratedPickListProposalForm(m_parent, SboApplicationHelper.GetUniqueID(), parentForm);
            form.PickListEntries = picklists;
            form.ProposalEntries = picklistProposals;
            // Set together with both entry lists before AddUserForm, so the form has all of them
            // by the time it is registered.
            form.IsForOverView = isForOverview;

            // Same pattern as the other ArchiveUse parameters: null leaves the form's own
            // ArchiveUse in place.
            if (archiveUse.HasValue)
            {
                form.ArchiveUse = archiveUse.Value;
            }

            m_parent.AddUserForm(form);
            return form;
        }

        public TordeniaCycleCountTordeniaSerialNumbersForm CreateTordeniaCycleCountTordeniaSerialNumbersForm()
        {
            TordeniaCycleCountTordeniaSerialNumbersForm form = new TordeniaCycleCountTordeniaSerialNumbersForm(m_parent, SboApplicationHelper.GetUniqueID(), null);
            m_parent.AddUserForm(form);
            return form;
        }
        #endregion

        #region .net forms

        /// <summary>
        /// Unlike the other ShowDotNetFormOrSboContainer calls, no string argument is passed after
        /// the two types.
        /// </summary>
        public void CreateTordeniaGoogleMapsRouteForm()
        {
            m_parent.ShowDotNetFormOrSboContainer(typeof(TordeniaStandardDotNETControlSboForm), typeof(GoogleMapsRoute));
        }

        public void CreateTordeniaGenericBrowserForm(string titleKey, string url)
        {
            // The four nulls fill the positional parameters, so titleKey and url land in the
            // trailing arguments.
            m_parent.ShowDotNetFormOrSboContainer(typeof(TordeniaStandardDotNETControlSboForm), typeof(GenericBrowser), null, null, null, null, titleKey, url);
        }

        public TordeniaInventoryReportForm CreateTordeniaInventoryReportForm(SboForm parentForm, InventoryReportParams reportParameters)
        {
            // The report parameters go to the constructor instead of being set as properties
            // afterwards.
            TordeniaInventoryReportForm form = new TordeniaInventoryReportForm(m_parent, SboApplicationHelper.GetUniqueID(), parentForm, reportParameters);
            m_parent.AddUserForm(form);
            return form;
        }

        public TordeniaKPIReportSelectionCriteriaForm CreateTordeniaKPIReportSelectionCriteriaForm()
        {
            TordeniaKPIReportSelectionCriteriaForm form = new TordeniaKPIReportSelectionCriteriaForm(m_parent, SboApplicationHelper.GetUniqueID(), null);
            m_parent.AddUserForm(form);
            return form;
        }

        public TordeniaManualInterfacingForm CreateTordeniaManualInterfacingForm()
        {
            TordeniaManualInterfacingForm form = new TordeniaManualInterfacingForm(m_parent, SboApplicationHelper.GetUniqueID(), null);
            m_parent.AddUserForm(form);
            return form;
        }


        public TordeniaMoveForm CreateTordeniaMoveForm()
        {
            TordeniaMoveForm form = new TordeniaMoveForm(m_parent, SboApplicationHelper.GetUniqueID(), null);
            m_parent.AddUserForm(form);
            return form;
        }

        public TordeniaMoveOrderForm CreateTordeniaMoveOrderForm(SboForm parentForm, int? docEntry)
        {
            TordeniaMoveOrderForm form = new TordeniaMoveOrderForm(m_parent, SboApplicationHelper.GetUniqueID(), parentForm);
            // A null docEntry is stored as null in MoveOrderEntry.
            form.MoveOrderEntry = docEntry;
            m_parent.AddUserForm(form);
            return form;
        }

        public TordeniaOpenASNLinesForm CreateTordeniaOpenASNLinesForm()
        {
            TordeniaOpenASNLinesForm form = new TordeniaOpenASNLinesForm(m_parent, SboApplicationHelper.GetUniqueID(), null);
            m_parent.AddUserForm(form);
            return form;
        }

        public TordeniaOpenDocumentsReportForm CreateTordeniaOpenDocumentsReportForm()
        {
            TordeniaOpenDocumentsReportForm form = new TordeniaOpenDocumentsReportForm(m_parent, SboApplicationHelper.GetUniqueID(), null);
            m_parent.AddUserForm(form);
            return form;
        }

        /// <summary>
        /// Here docEntry is a plain int, so the caller must always supply a proposal entry.
        /// </summary>
        public TordeniaPickListProposalForm CreateTordeniaPickListProposalForm(SboForm parentForm, ArchiveUse? archiveUse, int docEntry)
        {
            TordeniaPickListProposalForm form = new TordeniaPickListProposalForm(m_parent, SboApplicationHelper.GetUniqueID(), parentForm);
            form.ProposalEntry = docEntry;

            if (archiveUse.HasValue)
            {
                form.ArchiveUse = archiveUse.Value;
            }

            m_parent.AddUserForm(form);
            return form;
        }

        public TordeniaPickListForm CreateTordeniaPickListForm(SboForm parentForm, ArchiveUse? archiveUse, int docEntry)
        {
            TordeniaPickListForm form = new TordeniaPickListForm(m_parent, SboApplicationHelper.GetUniqueID(), parentForm);
            // Set before ArchiveUse and before registration, the same order as the proposal form
            // above.
            form.PickListEntry = docEntry;

            if (archiveUse.HasValue)
            {
                form.ArchiveUse = archiveUse.Value;
            }

            m_parent.AddUserForm(form);
            return form;
        }

        public TordeniaPicklistProposalManagerForm CreateTordeniaPicklistProposalManagerForm(SboForm parentForm, PicklistProposalManagerParams parameters)
        {
            // The manager parameters go straight to the constructor, like the inventory report
            // form.
            TordeniaPicklistProposalManagerForm form = new TordeniaPicklistProposalManagerForm(m_parent, SboApplicationHelper.GetUniqueID(), parentForm, parameters);
            m_parent.AddUserForm(form);
            return form;
        }

        public TordeniaOpenSalesOrderForm CreateTordeniaOpenSalesOrderForm()
        {
            TordeniaOpenSalesOrderForm form = new TordeniaOpenSalesOrderForm(m_parent, SboApplicationHelper.GetUniqueID(), null);
            m_parent.AddUserForm(form);
            return form;
        }

        public void CreateTordeniaOseForm(TordeniaOseFormParameters parameters)
        {
            // The parent add-on and the Ose parameters are passed as trailing arguments after the
            // four nulls, in that order.
            m_parent.ShowDotNetFormOrSboContainer(typeof (TordeniaOseSboForm), typeof (TordeniaOseForm), null, null, null, null, m_parent, parameters);
        }

        public TordeniaProductionOrderStepListForm CreateTordeniaProductionOrderStepListForm()
        {
            TordeniaProductionOrderStepListForm form = new TordeniaProductionOrderStepListForm(m_parent, SboApplicationHelper.GetUniqueID(), null);
            m_parent.AddUserForm(form);
            return form;
        }

        public TordeniaRouteTemplateForm CreateTordeniaRouteTemplateForm(SboForm parentForm)
        {
            TordeniaRouteTemplateForm form = new TordeniaRouteTemplateForm(m_parent, SboApplicationHelper.GetUniqueID(), parentForm);
            m_parent.AddUserForm(form);
            return form;
        }
        
        public TordeniaRouteDetailForm CreateTordeniaRouteDetailForm(SboForm parentForm, int? routeKey)
        {
            TordeniaRouteDetailForm form = new TordeniaRouteDetailForm(m_parent, SboApplicationHelper.GetUniqueID(), parentForm);
            // GetValueOrDefault turns a null routeKey into 0, so CreateTordeniaRouteDetailForm(f,
            // null) sets CurrentRouteKey to 0.
            form.CurrentRouteKey = routeKey.GetValueOrDefault();
            m_parent.AddUserForm(form);
            return form;
        }

        public void CreateTordeniaProductionOverviewForm()
        {
            // The string passed third is followed by a delegate that, when invoked, opens the grid
            // control on its own thread instead of the calling one.
            m_parent.ShowDotNetFormOrSboContainer(typeof (TordeniaProductionOverviewSboForm), typeof (ProductionOverviewGridControl), "TORDENIA_0025", delegate
                                {
                                    Thread t;

                                    // The thread receives the form helper as its start argument
                                    // and casts it back to FormHelper before use.
                                    t = new Thread(delegate(object formHelper)
                                    {
                                        // The control is constructed on the new thread, so that
                                        // thread owns it and its window.
                                        var control = new ProductionOverviewGridControl(m_parent);
                                        // Application.Run starts a message loop and blocks this
                                        // new thread until the form closes; the thread that
                                        // started it is not blocked.
                                        Application.Run(((FormHelper)formHelper).CreateForm(control));
                                    });
                                    // Windows Forms needs a single-threaded apartment, and
                                    // SetApartmentState must be called before Start, because it
                                    // throws once the thread is running.
                                    t.SetApartmentState(ApartmentState.STA);
                                    // New threads are foreground by default, so this one keeps the
                                    // process alive until its form is closed.
                                    t.Start(m_parent.FormHelper);
                                }, null, null, m_parent);
        }

        public TordeniaRouteDetailCustomerDetailsForm CreateTordeniaRouteDetailCustomerDetailsForm(SboForm parentForm)
        {
            TordeniaRouteDetailCustomerDetailsForm form = new TordeniaRouteDetailCustomerDetailsForm(m_parent, SboApplicationHelper.GetUniqueID(), parentForm);
            m_parent.AddUserForm(form);
            return form;
        }

        public TordeniaSelectTordeniaSerialNumberForm CreateTordeniaSelectTordeniaSerialNumberForm(SboForm parentForm, string itemCode, string quantity, string batchNumber, string luid, List<DataRow> serialNumbersToAssign, bool modal = false)
        {
            // No ID from GetUniqueID is passed here; the constructor takes the parent form and the
            // item, quantity, batch, luid and row list directly.
            TordeniaSelectTordeniaSerialNumberForm form = new TordeniaSelectTordeniaSerialNumberForm(m_parent, parentForm, itemCode, quantity, batchNumber, luid, serialNumbersToAssign);

            // When modal is true the form is tied to its parent form before registration; with the
            // default false the form is not made modal.
            if(modal)
                form.SetModalForParentForm(parentForm);

            m_parent.AddUserForm(form);
            return form;
        }

        public TordeniaSerialNumberPoolManagementForm CreateTordeniaSerialNumberPoolManagementForm(SboForm parentForm)
        {
            TordeniaSerialNumberPoolManagementForm form = new TordeniaSerialNumberPoolManagementForm(m_parent, SboApplicationHelper.GetUniqueID(), parentForm);
            m_parent.AddUserForm(form);
            return form;
        }

        public TordeniaStockAllocationForm CreateTordeniaStockAllocationForm()
        {
            TordeniaStockAllocationForm form = new TordeniaStockAllocationForm(m_parent, SboApplicationHelper.GetUniqueID(), null);
            m_parent.AddUserForm(form);
            return form;
        }

        public TordeniaWaveWorkloadForm CreateTordeniaWaveWorkloadForm()
        {
            TordeniaWaveWorkloadForm form = new TordeniaWaveWorkloadForm(m_parent, SboApplicationHelper.GetUniqueID(), null);
            m_parent.AddUserForm(form);
            return form;
        }

        public TordeniaThreePLInvoicingSelectionCriteriaForm CreateTordeniaThreePLInvoicingSelectionCriteriaForm()
        {
            TordeniaThreePLInvoicingSelectionCriteriaForm form = new TordeniaThreePLInvoicingSelectionCriteriaForm(m_parent, SboApplicationHelper.GetUniqueID(), null);
            m_parent.AddUserForm(form);
            return form;
        }

        public TordeniaWeighOrderForm CreateTordeniaWeighOrderForm(SboForm parentForm, int? docEntry)
        {
            TordeniaWeighOrderForm form = new TordeniaWeighOrderForm(m_parent, SboApplicationHelper.GetUniqueID(), parentForm);
            // A null docEntry is stored as null in WeighOrderEntry.
            form.WeighOrderEntry = docEntry;
            m_parent.AddUserForm(form);
            return form;
        }
        /// <summary>
        /// Changes the caller's object: IsEmbeddedInSboForm and AddOn are overwritten on the
        /// reportParameters instance the caller passed in.
        /// </summary>
        public void CreateTordeniaTraceabilityForm(TraceabilityReportParams reportParameters)
        {
            // Taken from the parent right before the call, so the form sees the parent's current
            // embedding setting.
            reportParameters.IsEmbeddedInSboForm = m_parent.IsDotNetFormEmbeddingEnabled;
            reportParameters.AddOn = m_parent;
            // The filled-in parameters are passed as the trailing argument after the four nulls.
            m_parent.ShowDotNetFormOrSboContainer(typeof(TordeniaTraceabilitySboForm), typeof(TordeniaTraceabilityForm), null, null, null, null, reportParameters);
        }

        public void CreateRoutePlanningForm()
        {
            // Passes only the two types and a string, without a delegate or trailing arguments.
            m_parent.ShowDotNetFormOrSboContainer(typeof(TordeniaStandardDotNETControlSboForm), typeof(RoutePlanning), "TORDENIA_0054");
        }

        public void CreateTordeniaInterfaceMonitorForm()
        {
            m_parent.ShowDotNetFormOrSboContainer(typeof(TordeniaStandardDotNETControlSboForm), typeof(InterfaceMonitorControl), "TORDENIA_0023");
        }

        public void CreateTordeniaCycleCountSelectLocationsForm()
        {
            m_parent.ShowDotNetFormOrSboContainer(typeof(TordeniaStandardDotNETControlSboForm), typeof(CycleCountSelectLocationsControl), "TORDENIA_0026");
        }

        public void CreateTordeniaCycleCountProcessingForm()
        {
            // Same thread pattern as the production overview: the delegate, if invoked, runs the
            // control in its own message loop on a new thread.
            m_parent.ShowDotNetFormOrSboContainer(typeof(TordeniaStandardDotNETControlSboForm), typeof(CycleCountProcessingControl), "TORDENIA_0027", delegate
            {
                Thread t;

                t = new Thread(delegate (object formHelper)
                {
                    // Built on the new thread with the parent add-on, so that thread owns the
                    // control.
                    var control = new CycleCountProcessingControl(m_parent);
                    Application.Run(((FormHelper)formHelper).CreateForm(control));
                });
                // The STA apartment is set before Start, for the same reason as in the production
                // overview.
                t.SetApartmentState(ApartmentState.STA);
                t.Start(m_parent.FormHelper);
            }, null, null, m_parent);
        }
        #endregion

    }
}
