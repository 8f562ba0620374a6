/*
 * Fills the form's combo boxes, sets conditions on its choose-from-lists, switches the container
 * fields when the type changes, and creates or finds a container. Each loader clears its combo and
 * refills it from localized captions or a query recordset. The port, volume and weight loaders
 * also fill lookup collections kept in fields: lead times per port, sizes in millimetres and
 * weights in milligrams. TypeSelected writes the chosen type into CurrentContainer.ContainerType.
 * SetChooseFromList adds the open-status conditions, and SetChooseFromListForCard then adds or
 * refreshes a card code condition. AddNewObject and FindContainer each set CurrentContainer inside
 * a transaction scope, then reload the form data and set the form mode.
 */
using System;
using System.Numerics;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Shared;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.WinGui;
using Fensanix.Sbo.Logex.Data;
using System.Transactions;
using Fensanix.Foundation;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    public partial class TordeniaContainerManagementForm : SboForm
    {
        /// <summary>
        /// Applies the selected container type to the form and to CurrentContainer. Keys "22" and
        /// "17" bind the document field to a user data source and a document list. They also open
        /// the card code field with its own list and set the type to Purchase or Sales.
        /// "TORDENIA_RTHE" shows the label and the separate document field, locks the card code
        /// field and sets the type to Route.
        /// </summary>
        private void TypeSelected()
        {
            // With no container loaded or no type selected, nothing changes, so the combo can fire
            // before a container exists.
            if (CurrentContainer != null && m_typeComboBox.Selected != null)
            {
                switch (m_typeComboBox.Selected.Value)
                {
                    case "22":
                        m_txtDocument.BindToUserDataSource("PODS");
                        m_txtDocument.SetChooseFromList("TORDENIA_CL_02", "DocEntry");
                        // Focus is moved to m_dummy before fields are hidden or disabled, so the
                        // focused field is not one of them.
                        ActiveControl = m_dummy;
                        m_lblDocument.Visible = false;
                        m_txtTordeniaDocument.Visible = false;
                        m_txtDocument.Visible = false;
                        m_btnAddLine.Visible = true;
                        m_btnImportLines.Visible = true;
                        m_txtCardCode.Enabled = true;
                        // The open quantity column is editable only while the code field is
                        // enabled. A locked container therefore keeps the column read-only even
                        // for purchase or sales.
                        m_itemsMatrixTotalOpenQuantityColumn.Editable = m_codeEditText.Enabled;
                        m_txtCardCode.SetChooseFromList("TORDENIA_CL_04", "CardCode");
                        CurrentContainer.ContainerType = Data.BusinessObjects.TordeniaContainerType.Purchase;
                        break;
                    case "17":
                        m_txtDocument.BindToUserDataSource("SODS");
                        m_txtDocument.SetChooseFromList("TORDENIA_CL_01", "DocEntry");
                        ActiveControl = m_dummy;
                        m_lblDocument.Visible = false;
                        m_txtTordeniaDocument.Visible = false;
                        m_txtDocument.Visible = false;
                        m_btnAddLine.Visible = true;
                        m_btnImportLines.Visible = true;
                        m_txtCardCode.Enabled = true;
                        m_itemsMatrixTotalOpenQuantityColumn.Editable = m_codeEditText.Enabled;
                        m_txtCardCode.SetChooseFromList("TORDENIA_CL_03", "CardCode");
                        CurrentContainer.ContainerType = Data.BusinessObjects.TordeniaContainerType.Sales;
                        break;
                    // A route container has no document or card list of its own. Its lines cannot
                    // be added or imported, and their open quantities are fixed.
                    case "TORDENIA_RTHE":
                        ActiveControl = m_dummy;
                        m_lblDocument.Visible = true;
                        m_txtDocument.Visible = false;
                        m_txtTordeniaDocument.Visible = true;
                        m_btnAddLine.Visible = false;
                        m_btnImportLines.Visible = false;
                        m_txtCardCode.Enabled = false;
                        m_itemsMatrixTotalOpenQuantityColumn.Editable = false;
                        CurrentContainer.ContainerType = Data.BusinessObjects.TordeniaContainerType.Route;
                        break;
                    // Any other key only hides fields and locks the card code. ContainerType, the
                    // document label and the quantity column keep their previous state.
                    default:
                        ActiveControl = m_dummy;
                        m_txtDocument.Visible = false;
                        m_txtTordeniaDocument.Visible = false;
                        m_btnAddLine.Visible = false;
                        m_btnImportLines.Visible = false;
                        m_txtCardCode.Enabled = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Looks up the list whose UniqueID is cflID and adds or updates a second condition,
        /// CardCode equal to cardCode. The lists may match either the first condition or the card
        /// code. If no list has that ID, or it has no conditions, nothing changes. Errors are
        /// logged by message only and are not thrown on.
        /// </summary>
        private void SetChooseFromListForCard(string cflID, string cardCode)
        {
            try
            {
                SAPbouiCOM.ChooseFromListCollection oChooseFromListCollection = null;
                SAPbouiCOM.Conditions oConditions = null;

                oChooseFromListCollection = InternalSboFormObject.ChooseFromLists;
                SAPbouiCOM.ChooseFromList oChooseFromList = null;

                for (int i = 0; i < oChooseFromListCollection.Count; i++)
                {
                    oChooseFromList = oChooseFromListCollection.Item(i);

                    if (oChooseFromList.UniqueID == cflID)
                    {
                        oConditions = oChooseFromList.GetConditions();

                        // A single condition means the card code condition has not been added yet.
                        // With an empty card code, the list is left as it is.
                        if (oConditions.Count == 1)
                        {
                            // add the card code condition
                            if (!string.IsNullOrEmpty(cardCode))
                            {
                                // The first condition's relationship joins it to the new one. Rows
                                // then match the first condition or the card code.
                                oConditions.Item(0).Relationship = SAPbouiCOM.BoConditionRelationship.cr_OR;
                                var second = oConditions.Add();
                                second.Alias = "CardCode";
                                second.Operation = SAPbouiCOM.BoConditionOperation.co_EQUAL;
                                second.CondVal = cardCode;
                                // Edits to the conditions take effect on the list only once they
                                // are passed back through SetConditions.
                                oChooseFromList.SetConditions(oConditions);
                            }
                        }
                        else if (oConditions.Count > 1)
                        {
                            // With no card code, None ends the chain after the first condition.
                            // The second condition stays in the collection but is no longer
                            // joined, and it keeps an empty value for a later call to fill.
                            if (string.IsNullOrEmpty(cardCode))
                            {
                                oConditions.Item(0).Relationship = SAPbouiCOM.BoConditionRelationship.cr_NONE;
                            }
                            else
                            {
                                // Index 1 is taken to be the card code condition added by the
                                // single-condition branch, so its value is simply replaced. For
                                // example, calling with a new card code swaps the value and keeps
                                // the OR link.
                                oConditions.Item(0).Relationship = SAPbouiCOM.BoConditionRelationship.cr_OR;
                            }
                            oConditions.Item(1).CondVal = cardCode;
                            oChooseFromList.SetConditions(oConditions);
                        }

                        // Only the first list with a matching ID is handled.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error(ex.Message);
            }
        }


        /// <summary>
        /// This appends a DocStatus = "O" condition to document lists TORDENIA_CL_01 and TORDENIA_CL_02. Each
        /// call adds one more condition with no check for an existing one, so it has to run once
        /// per form instance.
        /// </summary>
        private void SetChooseFromList()
        {
            try
            {
                //Set Item ChooseFromList for document line:
                SAPbouiCOM.ChooseFromListCollection oChooseFromListCollection = null;
                SAPbouiCOM.Conditions oConditions = null;

                oChooseFromListCollection = InternalSboFormObject.ChooseFromLists;
                SAPbouiCOM.ChooseFromList oChooseFromList = null;

                // Only the two document lists get the status condition; every other list is
                // skipped by the default branch.
                for (int i = 0; i < oChooseFromListCollection.Count; i++)
                {
                    oChooseFromList = oChooseFromListCollection.Item(i);
                    switch (oChooseFromList.UniqueID)
                    {
                        case "TORDENIA_CL_01":
                            oConditions = oChooseFromList.GetConditions();
                            var first = oConditions.Add();
                            first.Alias = "DocStatus";
                            first.Operation = SAPbouiCOM.BoConditionOperation.co_EQUAL;
                            first.CondVal = "O";
                            oChooseFromList.SetConditions(oConditions);
                            break;
                        case "TORDENIA_CL_02":
                            oConditions = oChooseFromList.GetConditions();
                            var OCN3First = oConditions.Add();
                            OCN3First.Alias = "DocStatus";
                            OCN3First.Operation = SAPbouiCOM.BoConditionOperation.co_EQUAL;
                            OCN3First.CondVal = "O";
                            oChooseFromList.SetConditions(oConditions);
                            break;
                        default:
                            continue;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception part-way through leaves conditions already added to earlier lists
                // in place, and only its message is logged.
                s_log.Error(ex.Message);
            }
        }

        /// <summary>
        /// Keys are single-letter status codes. The captions come from the localizer keys
        /// "TordeniaContainerStatus.O", ".T", ".D" and ".C".
        /// </summary>
        private void LoadStatusCombo()
        {
            // Clearing first lets the combo be reloaded without adding its keys twice.
            m_statusComboBox.ValidValues.Clear();
            m_statusComboBox.ValidValues.Add("O",
                                      LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaContainerStatus.{0}", "O"));
            m_statusComboBox.ValidValues.Add("T",
                                      LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaContainerStatus.{0}", "T"));
            m_statusComboBox.ValidValues.Add("D",
                                      LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaContainerStatus.{0}", "D"));
            m_statusComboBox.ValidValues.Add("C",
                                      LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaContainerStatus.{0}", "C"));
        }

        /// <summary>
        /// Uses the same pattern as the status combo, with keys "N" and "E" and captions from
        /// "TordeniaContainerDeliveryType.{0}".
        /// </summary>
        private void LoadDeliveryTypeCombo()
        {
            m_cmbDeliveryType.ValidValues.Clear();
            m_cmbDeliveryType.ValidValues.Add("N",
                                      LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaContainerDeliveryType.{0}", "N"));
            m_cmbDeliveryType.ValidValues.Add("E",
                                      LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaContainerDeliveryType.{0}", "E"));
        }

        private void LoadIncidentTypeCombo(TordeniaDbConnection dbConn)
        {
            m_cmbIncidentType.ValidValues.Clear();
            // The empty first entry lets the user leave the incident type unset.
            m_cmbIncidentType.ValidValues.Add("", "");

            // Reasons come from the reason provider, with "UseForContainer" passed to
            // GetAllReasonsView. The recordset is disposed when the block ends.
            using (ISboRecordset rs = new TordeniaReasonProvider(dbConn).GetAllReasonsView("UseForContainer"))
            {
                while (!rs.EoF)
                {
                    m_cmbIncidentType.ValidValues.Add(rs.GetTypedValue<string>("Code"), rs.GetTypedValue<string>("Name"));
                    rs.MoveNext();
                }
            }
        }

        private void LoadShippingTypeCombo(TordeniaDbConnection dbConn)
        {
            m_cmbShippingType.ValidValues.Clear();
            // The empty entry allows no shipping type. The query text is built with the
            // connection's culture.
            m_cmbShippingType.ValidValues.Add("", "");
            string sSql = SboCommands.GetAllShippingTypes(dbConn.DbCultureInfo);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sSql, dbConn))
            {
                while (!rs.EoF)
                {
                    // The integer TrnspCode is turned into a string because combo keys are
                    // strings; code 3 becomes "3".
                    m_cmbShippingType.ValidValues.Add(rs.GetTypedValue<int>("TrnspCode").ToString(), rs.GetTypedValue<string>("TrnspName"));
                    rs.MoveNext();
                }
            }
        }


        /// <summary>
        /// Fills origin and destination with the same port rows. It also records each port's
        /// express and normal lead times in days, keyed by port code.
        /// </summary>
        private void LoadPortCombo(TordeniaDbConnection dbConn)
        {
            m_cmbPortOfOrigin.ValidValues.Clear();
            m_cmbPortOfOrigin.ValidValues.Add("", "");
            m_cmbPortOfDestination.ValidValues.Clear();
            m_cmbPortOfDestination.ValidValues.Add("", "");
            string sSql = SboCommands.GetAllPorts(dbConn.DbCultureInfo);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sSql, dbConn))
            {
                while (!rs.EoF)
                {
                    // Code is both the combo key and the key into the lead time collections, so
                    // the two stay aligned.
                    var value = rs.GetTypedValue<string>("Code");
                    var name = rs.GetTypedValue<string>("Name");
                    m_cmbPortOfOrigin.ValidValues.Add(value, name);
                    m_cmbPortOfDestination.ValidValues.Add(value, name);
                    // These lead time collections are never cleared here. On a reload, a port code
                    // already present keeps its first lead time, and the ContainsKey check stops a
                    // second Add for that key.
                    if (!m_listOfLeadTimeByPortExpress.ContainsKey(value))
                    {
                        m_listOfLeadTimeByPortExpress.Add(value, rs.GetTypedValue<int>("U_ExprLeadTimeInDays"));
                    }
                    if (!m_listOfLeadTimeByPortNormal.ContainsKey(value))
                    {
                        m_listOfLeadTimeByPortNormal.Add(value, rs.GetTypedValue<int>("U_NormLeadTimeInDays"));
                    }
                    rs.MoveNext();
                }
            }
        }

        private void LoadShippingStatusCombo(TordeniaDbConnection dbConn)
        {
            m_cmbShippingStatus.ValidValues.Clear();
            m_cmbShippingStatus.ValidValues.Add("", "");
            // Shipping statuses are listed with an empty first entry, Code as key and Name as
            // caption.
            string sSql = SboCommands.GetAllContainerShippingStatusses(dbConn.DbCultureInfo);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sSql, dbConn))
            {
                while (!rs.EoF)
                {
                    var value = rs.GetTypedValue<string>("Code");
                    m_cmbShippingStatus.ValidValues.Add(value, rs.GetTypedValue<string>("Name"));
                    rs.MoveNext();
                }
            }
        }

        /// <summary>
        /// These keys must match the cases in TypeSelected; any other key falls into its default
        /// branch.
        /// </summary>
        private void LoadTypeCombo()
        {
            m_typeComboBox.ValidValues.Clear();
            m_typeComboBox.ValidValues.Add("TORDENIA_RTHE",
                                      LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaContainerType.{0}", "TORDENIA_RTHE"));
            m_typeComboBox.ValidValues.Add("22",
                                      LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaContainerType.{0}", "22"));
            m_typeComboBox.ValidValues.Add("17",
                                      LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaContainerType.{0}", "17"));
        }

        /// <summary>
        /// Rebuilds the length unit combo and m_listOfMeasuresInMM together, so the size lookup
        /// matches the combo after each call.
        /// </summary>
        private void LoadVolumeCombo(TordeniaDbConnection dbConn)
        {
            m_volumeUnitComboBox.ValidValues.Clear();
            m_listOfMeasuresInMM.Clear();

            var provider = new SboCompanyProvider(dbConn);
            // The company's standard length unit is read through the provider's cached call and
            // kept in m_defaultUOM.
            m_defaultUOM = provider.GetStandardUnitOfLengthCached();

            string sSql = SboCommands.GetLenghtMeasures();
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sSql, dbConn))
            {
                while (!rs.EoF)
                {
                    m_volumeUnitComboBox.ValidValues.Add(rs.GetTypedValue<int>("UnitCode").ToString(), rs.GetTypedValue<string>("VolDisply"));
                    // The size is keyed by the integer UnitCode, while the combo holds the same
                    // code as a string.
                    m_listOfMeasuresInMM.Add(rs.GetTypedValue<int>("UnitCode"), rs.GetTypedValue<double>("SizeInMM"));
                    rs.MoveNext();
                }
            }
        }

        /// <summary>
        /// Does for weight what LoadVolumeCombo does for length: the standard weight unit, the
        /// weight combo, and m_listOfMeasuresInMG keyed by UnitCode.
        /// </summary>
        private void LoadWeightCombo(TordeniaDbConnection dbConn)
        {
            m_weightUnitComboBox.ValidValues.Clear();
            m_listOfMeasuresInMG.Clear();

            var provider = new SboCompanyProvider(dbConn);
            m_defaultWeightUOM = provider.GetStandardUnitofWeightCached();

            string sSql = SboCommands.GetWeightMeasures();
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sSql, dbConn))
            {
                while (!rs.EoF)
                {
                    m_weightUnitComboBox.ValidValues.Add(rs.GetTypedValue<int>("UnitCode").ToString(), rs.GetTypedValue<string>("UnitDisply"));
                    m_listOfMeasuresInMG.Add(rs.GetTypedValue<int>("UnitCode"), rs.GetTypedValue<double>("WightInMG"));
                    rs.MoveNext();
                }
            }
        }

        private void LoadCurrency()
        {
            // The currency label shows the local currency from the client's start-up values.
            StartUpValues startUpValues = StartUpValues.GetStartUpValuesForClient();
            m_lblCurrency.Caption = startUpValues.LocalCurrency;
        }

        /// <summary>
        /// Replaces the form's container with a new business object from the provider, then reloads
        /// the form and picks its mode.
        /// </summary>
        private void AddNewObject()
        {

            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                TordeniaContainer tempBo = new TordeniaContainerProvider(dbConn).GetNewBO();
                // If the provider returns null, the form stays as it was, but the transaction is
                // still completed.
                if (tempBo != null)
                {
                    using (new Freezer(this))
                    {
                        CurrentContainer = tempBo;
                        // The new container's type comes from StartContainerType, not from
                        // whatever GetNewBO set.
                        CurrentContainer.ContainerType = StartContainerType;
                        ContainerEntry = null;
                        // Voyage days are reset before LoadFormData so the new container starts
                        // from "0".
                        m_txtVoyageDays.Value = "0";
                        LoadFormData();

                        // A container that already has a DocEntry opens in OK mode. Otherwise it
                        // opens in Add mode when SupportedModes equals 15, and in View mode for
                        // any other value.
                        if (CurrentContainer.DocEntry.HasValue)
                        {
                            FormMode = SboFormMode.OK;
                        }
                        else if (SupportedModes == 15)
                        {
                            FormMode = SboFormMode.Add;
                        }
                        else
                        {
                            FormMode = SboFormMode.View;
                        }

                        SetRefreshButton();
                    }
                }

                transaction.Complete();
            }
        }

        /// <summary>
        /// Runs a search built from the form's entry, code, description, type and date fields, and
        /// loads the first container found.
        /// </summary>
        private void FindContainer()
        {
            bool isFind = false;
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                DateTime? departureDateFrom = null;
                DateTime? departureDateTo = null;

                // An empty date field gives null, so that bound is not passed to the query.
                if (!string.IsNullOrEmpty(m_dateOfDepartureEditText.Value))
                {
                    departureDateFrom = m_dateOfDepartureEditText.Value.ConvertBoundEditTextValueToDate().ConvertDateToSboDate();
                }
                if (!string.IsNullOrEmpty(m_dateOfArrivalEditText.Value))
                {
                    // The arrival date field supplies the upper bound, departureDateTo.
                    departureDateTo = m_dateOfArrivalEditText.Value.ConvertBoundEditTextValueToDate().ConvertDateToSboDate();
                }

                // The type combo must have a selection here, since Selected.Value is read with no
                // null check.
                string sSql = SboCommands.GetQueryFindContainer(m_docEntryEditText.Value, m_codeEditText.Value, m_descriptionEditText.Value, m_typeComboBox.Selected.Value, departureDateFrom, departureDateTo, dbConn.DbCultureInfo);
                TordeniaContainerProvider provider = new TordeniaContainerProvider(dbConn);

                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sSql, dbConn))
                {
                    // Only the first row's DocEntry is used; any further matches are ignored.
                    if (!rs.EoF)
                    {
                        TordeniaContainer tempBo = provider.GetBO(rs.GetTypedValue<int>("DocEntry"));
                        if (tempBo != null)
                        {
                            CurrentContainer = tempBo;
                                
                            isFind = true;
                        }
                    }
                }
                transaction.Complete();
            }

            // The mode and form data are set after the transaction and connection have been
            // disposed. LoadFormData is given the container that was already read.
            if (isFind)
            {
                // FormMode is set to OK only when SupportedModes equals 15; otherwise the current
                // mode is kept.
                if (SupportedModes == 15)
                {
                    FormMode = SboFormMode.OK;
                }
                LoadFormData();
            }
            else
            {
                // The warning shows both when the query returns no rows and when GetBO returns
                // null for the row found.
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.TordeniaContainerManagementForm.NoResultsFound", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
            }
        }

    }
}
