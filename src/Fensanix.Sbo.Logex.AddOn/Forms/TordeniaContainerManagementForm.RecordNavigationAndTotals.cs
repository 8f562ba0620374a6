/*
 * Lets the container management form step through containers and compute its totals.
 * GetWhereClause builds a SQL filter that keeps only containers whose lines are based on RDR1 or
 * POR1 rows in a visible warehouse. The four record-navigation handlers share this filter, add a
 * DocEntry bound and a sort order, put the first match into CurrentContainer and call
 * LoadFormData. The close handler offers to save, discard or stay when the form holds unsaved
 * input. CalculateVolume, CalculateWeight and CalculatePrice sum m_currentContainerLines into the
 * total text boxes and color them from the provider's ratio, and the add button opens a selection
 * dialog of open documents.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Transactions;
using System.Windows.Forms;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Gui;
using SAPbouiCOM;

#endregion

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    public partial class TordeniaContainerManagementForm : SboForm
    {
        #region Private Methods

        /// <summary>
        /// Returns a condition on TORDENIA_COHE.DocEntry, or an empty builder when no warehouse is
        /// visible, so callers test Length before appending with AND. The subquery keeps a header
        /// only if one of its lines joins, by BaseEntry and BaseLine, to an RDR1 line (BaseType
        /// '17') or a POR1 line (BaseType '22') whose WhsCode is among the visible warehouse keys;
        /// headers with no such line, including headers with no lines at all, are left out.
        /// </summary>
        private System.Text.StringBuilder GetWhereClause(TordeniaDbConnection dbConn)
        {
            System.Text.StringBuilder whereClause = new System.Text.StringBuilder();

            // With no visible warehouses no warehouse condition is written at all, and the
            // caller's own bounds are the only filter.
            if (LogexGuiData.GI.VisibleSboWarehouses.Count > 0)
            {
                whereClause.AppendFormat("{0} IN ( ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "DocEntry"));

                whereClause.AppendFormat("\r\n    SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "DocEntry"));
                whereClause.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_COLI"));
                // Both joins are LEFT, so a line matches through whichever table its BaseType
                // names while the other side stays NULL and fails its IN test.
                whereClause.AppendFormat("\r\n    LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("RDR1"));
                // The type code is written as a literal in the database culture and compared with
                // the line's BaseType inside the join, not in the WHERE.
                whereClause.AppendFormat(" ON {0} = {1}", SqlCommandHelper.FormatAndEscapeColumnValue("17", dbConn.DbCultureInfo), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseType"));
                whereClause.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry"));
                whereClause.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseLine"));
                whereClause.AppendFormat("\r\n    LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("POR1"));
                whereClause.AppendFormat(" ON {0} = {1}", SqlCommandHelper.FormatAndEscapeColumnValue("22", dbConn.DbCultureInfo), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseType"));
                whereClause.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("POR1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry"));
                whereClause.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("POR1", "LineNum"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseLine"));
                // The same warehouse key list is tested against both joined tables, so a line
                // passes if either of its base lines sits in a visible warehouse.
                whereClause.AppendFormat("\r\n    WHERE {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("RDR1", "WhsCode"), SqlCommandHelper.FormatAndEscapeColumnValue(LogexGuiData.GI.VisibleSboWarehouses.Keys, dbConn.DbCultureInfo));
                whereClause.AppendFormat("\r\n    OR {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("POR1", "WhsCode"), SqlCommandHelper.FormatAndEscapeColumnValue(LogexGuiData.GI.VisibleSboWarehouses.Keys, dbConn.DbCultureInfo));
                // Closes the "IN (" opened by the first append.
                whereClause.Append("\r\n )");
            }
            return whereClause;
        }

        #region Form Events

        #region MENU CLICK
        /// <summary>
        /// Loads the container with the lowest DocEntry that passes GetWhereClause. The base
        /// handler runs in both phases; the lookup happens only in the before-action call.
        /// </summary>
        protected override void OnFirstRecordPressed(bool beforeAction)
        {
            base.OnFirstRecordPressed(beforeAction);
            if (beforeAction)
            {
                #region check form mode and container
                //if edit mode and changes are made ask if the changes may be lost
                if (this.FormMode == SboFormMode.Add || (this.FormMode == SboFormMode.Update &&
                                                         (!string.IsNullOrEmpty(m_codeEditText.Value) ||
                                                          !string.IsNullOrEmpty(m_descriptionEditText.Value))))
                {
                    // Reached in Add mode, or in Update mode when the code or description field
                    // holds text; Cancel aborts before any query runs, while OK drops the edits by
                    // loading another record.
                    if (
                        Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost",
                                                       MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                #endregion
                // The lookup and LoadFormData both run inside a new transaction scope; if either
                // throws, Complete is skipped and disposing the scope rolls the transaction back.
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                    {
                        var whereClause = GetWhereClause(dbConn);

                        var orderBy = new StringBuilder();
                        orderBy.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "DocEntry"));
                        var list = new List<TordeniaContainer>();
                        // Ascending DocEntry order with no bound puts the lowest entry first, and
                        // only the first returned container is used.
                        new TordeniaContainerProvider(dbConn).GetBOsByWhereClause(s_log, whereClause.ToString(), orderBy.ToString(), 1, false, list, true);
                        // If no container passes the filter, the form keeps showing what it had.
                        if (list.Count > 0)
                        {
                            this.CurrentContainer = list[0];
                            this.LoadFormData();
                        }
                    }
                    scope.Complete();
                }
            }
        }

        /// <summary>
        /// Loads the container whose DocEntry is the nearest one below CurrentContainer's, by
        /// searching in descending order.
        /// </summary>
        protected override void OnPreviousRecordPressed(bool beforeAction)
        {
            base.OnPreviousRecordPressed(beforeAction);
            if (beforeAction)
            {
                #region check form mode and container
                //if edit mode and changes are made ask if the changes may be lost
                if (this.FormMode == SboFormMode.Add || (this.FormMode == SboFormMode.Update &&
                                                         (!string.IsNullOrEmpty(m_codeEditText.Value) ||
                                                          !string.IsNullOrEmpty(m_descriptionEditText.Value))))
                {
                    if (
                        Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost",
                                                       MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                #endregion
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                    {
                        var whereClause = GetWhereClause(dbConn);

                        // Without a current container or a saved DocEntry no bound is added, so
                        // Previous falls back to the highest entry, just like Last.
                        if (this.CurrentContainer != null)
                        {
                            if (CurrentContainer.DocEntry.HasValue)
                            {
                                // The AND is needed only when GetWhereClause produced a condition;
                                // otherwise the bound stands alone. For DocEntry 42 this adds
                                // DocEntry < 42, and with DESC order the first row is 41 or the
                                // nearest lower entry that passes the warehouse filter.
                                whereClause.AppendFormat("\r\n {0} {1} < {2}", whereClause.Length > 0 ? " AND " : "", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(CurrentContainer.DocEntry.Value, dbConn.DbCultureInfo));
                            }
                        }

                        var orderBy = new StringBuilder();
                        orderBy.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "DocEntry"));
                        orderBy.Append(" DESC");
                        var list = new List<TordeniaContainer>();
                        new TordeniaContainerProvider(dbConn).GetBOsByWhereClause(s_log, whereClause.ToString(), orderBy.ToString(), 1, false, list, true);
                        if (list.Count > 0)
                        {
                            this.CurrentContainer = list[0];
                            this.LoadFormData();
                        }
                    }
                    // Complete commits only after the new record has been loaded into the form.
                    scope.Complete();
                }
            }
        }

        /// <summary>
        /// Mirror of OnPreviousRecordPressed: a greater-than bound with ascending order yields the
        /// nearest higher DocEntry.
        /// </summary>
        protected override void OnNextRecordPressed(bool beforeAction)
        {
            base.OnNextRecordPressed(beforeAction);
            if (beforeAction)
            {
                #region check form mode and container
                //if edit mode and changes are made ask if the changes may be lost
                if (this.FormMode == SboFormMode.Add || (this.FormMode == SboFormMode.Update &&
                                                         (!string.IsNullOrEmpty(m_codeEditText.Value) ||
                                                          !string.IsNullOrEmpty(m_descriptionEditText.Value))))
                {
                    if (
                        Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost",
                                                       MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                #endregion

                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                    {
                        var whereClause = GetWhereClause(dbConn);

                        // With no current container or no DocEntry, Next behaves like First.
                        if (this.CurrentContainer != null)
                        {
                            if (CurrentContainer.DocEntry.HasValue)
                            {
                                // For DocEntry 42 this adds DocEntry > 42, and ascending order
                                // makes the first match the closest higher entry; at the last
                                // record nothing matches and the form is left as it is.
                                whereClause.AppendFormat("\r\n {0} {1} > {2}", whereClause.Length > 0 ? " AND " : "", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(CurrentContainer.DocEntry.Value, dbConn.DbCultureInfo));
                            }
                        }

                        var orderBy = new StringBuilder();
                        orderBy.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "DocEntry"));
                        var list = new List<TordeniaContainer>();
                        new TordeniaContainerProvider(dbConn).GetBOsByWhereClause(s_log, whereClause.ToString(), orderBy.ToString(), 1, false, list, true);
                        if (list.Count > 0)
                        {
                            this.CurrentContainer = list[0];
                            this.LoadFormData();
                        }
                    }

                    scope.Complete();
                }
            }
        }

        /// <summary>
        /// Loads the container with the highest DocEntry allowed by the warehouse filter, using
        /// descending order and no bound.
        /// </summary>
        protected override void OnLastRecordPressed(bool beforeAction)
        {
            base.OnLastRecordPressed(beforeAction);
            if (beforeAction)
            {
                #region check form mode and container
                //if edit mode and changes are made ask if the changes may be lost
                if (this.FormMode == SboFormMode.Add || (this.FormMode == SboFormMode.Update &&
                                                         (!string.IsNullOrEmpty(m_codeEditText.Value) ||
                                                          !string.IsNullOrEmpty(m_descriptionEditText.Value))))
                {
                    if (
                        Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost",
                                                       MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                #endregion
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                    {
                        var whereClause = GetWhereClause(dbConn);

                        var orderBy = new StringBuilder();
                        orderBy.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "DocEntry"));
                        orderBy.Append(" DESC");
                        var list = new List<TordeniaContainer>();
                        new TordeniaContainerProvider(dbConn).GetBOsByWhereClause(s_log, whereClause.ToString(), orderBy.ToString(), 1, false, list, true);
                        if (list.Count > 0)
                        {
                            this.CurrentContainer = list[0];
                            this.LoadFormData();
                        }
                    }
                    scope.Complete();
                }
            }
        }
        #endregion

        /// <summary>
        /// Decides whether the form may close. Using the same unsaved-input test as navigation, it
        /// offers to save, discard or stay; any path that sets e.Cancel keeps the form open and
        /// skips the base close handler.
        /// </summary>
        protected override void OnFormClose(SboForm sender, CancelEventArgs e)
        {
            #region OPTIONALS
            //this code is for optional on form close actions (for example releasing marked data in database, saving changes, ...)
            if (this.FormMode == SboFormMode.Add || (this.FormMode == SboFormMode.Update &&
                                                     (!string.IsNullOrEmpty(m_codeEditText.Value) ||
                                                      !string.IsNullOrEmpty(m_descriptionEditText.Value))))
            {
                // When m_lastButtonClicked is "2" no question is asked and the container is
                // disposed, the same as choosing No.
                if (m_lastButtonClicked != "2")
                {
                    switch (Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.SaveChanges", MessageBoxButtons.YesNoCancel))
                    {
                        // Yes closes only after ValidateForm passes and SaveData returns; a failed
                        // validation or an exception keeps the form open, and the exception is
                        // logged at debug level and shown as an error in the status bar.
                        case DialogResult.Yes:
                            try
                            {
                                if (ValidateForm())
                                {
                                    SaveData();
                                }
                                else
                                {
                                    e.Cancel = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                s_log.Debug(ex.Message, ex);
                                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                                e.Cancel = true;
                            }
                            break;
                        // No drops the edits by disposing the current container before the form
                        // closes.
                        case DialogResult.No:
                            if (CurrentContainer != null)
                            {
                                CurrentContainer.Dispose();
                            }
                            break;
                        case DialogResult.Cancel:
                            e.Cancel = true;
                            break;
                        default:
                            break;
                    }
                }
                else if (this.CurrentContainer != null)
                {
                    this.CurrentContainer.Dispose();
                }
            }
            else if (this.CurrentContainer != null)
            {
                // Nothing unsaved, so the container is simply disposed.
                this.CurrentContainer.Dispose();
            }
            #endregion
            // The base handler runs only when closing goes ahead, so a cancelled close leaves the
            // form as it was.
            if (!e.Cancel)
            {
                //this code is mandatory, when closing the form
                base.OnFormClose(sender, e);
            }
        }
        #endregion

        #region Private Methods Region
        /// <summary>
        /// Converts each line's stored volume into the unit chosen in m_volumeUnitComboBox, writes
        /// the results back to the row's TotalVolume and OpenVolume columns, and puts the container
        /// sums into the total text boxes.
        /// </summary>
        private void CalculateVolume(TordeniaContainerProvider prov)
        {
            double containerTotalVolume = 0.0;
            double containerTotalOpenVolume = 0.0;
            // With no lines table both totals stay 0, but they are still written and colored.
            if (m_currentContainerLines != null)
            {
                foreach (DataRow row in m_currentContainerLines.Rows)
                {
                    double totalVolumeInMM = 0.0;
                    double openVolumeInMM = 0.0;
                    // Missing values count as zero, so a line without a stored volume adds nothing
                    // to the totals.
                    if (row["TotalVolumeInMM"] != DBNull.Value)
                    {
                        totalVolumeInMM = Convert.ToDouble(row["TotalVolumeInMM"]);
                    }
                    if (row["OpenVolumeInMM"] != DBNull.Value)
                    {
                        openVolumeInMM = Convert.ToDouble(row["OpenVolumeInMM"]);
                    }

                    // The combo's value is an index into m_listOfMeasuresInMM, and the entry is a
                    // length, so it is cubed to convert the stored volume. With an entry of 1000,
                    // a stored 2,000,000,000 becomes 2.
                    double measure = m_listOfMeasuresInMM[Convert.ToInt32(m_volumeUnitComboBox.Selected.Value)];
                    row["TotalVolume"] = totalVolumeInMM / (measure * measure * measure);
                    row["OpenVolume"] = openVolumeInMM / (measure * measure * measure);

                    containerTotalVolume += totalVolumeInMM / (measure * measure * measure);
                    containerTotalOpenVolume += openVolumeInMM / (measure * measure * measure);
                }
            }
            // Totals are formatted and the maximum parsed with the same DbCultureInfo, so the
            // decimal separator matches both ways.
            m_txtTotalVolume.Value = containerTotalVolume.ToString(Parent.SboConnection.DbCultureInfo);
            m_txtTotalOpenVolume.Value = containerTotalOpenVolume.ToString(Parent.SboConnection.DbCultureInfo);

            double totalMax = 0;
            // An empty or unparsable maximum becomes 0 and is passed to GetVolumeRatio like any
            // other value.
            if (!Double.TryParse(m_volumeEditText.Value, NumberStyles.Float, Parent.SboConnection.DbCultureInfo, out totalMax))
            {
                totalMax = 0;
            }

            // Total and open volume are each rated against the same maximum; only the returned
            // Color is used, as the background of the box.
            var totalVolumeInfo = prov.GetVolumeRatio(containerTotalVolume, totalMax, m_volumeUnitComboBox.Selected.Description);
            m_txtTotalVolume.BackColor = totalVolumeInfo.Color;

            var totalOpenVolumeInfo = prov.GetVolumeRatio(containerTotalOpenVolume, totalMax, m_volumeUnitComboBox.Selected.Description);
            m_txtTotalOpenVolume.BackColor = totalOpenVolumeInfo.Color;
        }

        /// <summary>
        /// Same flow as CalculateVolume for weight, with the maximum read from m_txtWeight and
        /// rated by GetWeightRatio.
        /// </summary>
        private void CalculateWeight(TordeniaContainerProvider prov)
        {
            double containerTotalWeight = 0.0;
            double containerTotalOpenWeight = 0.0;
            if (m_currentContainerLines != null)
            {
                foreach (DataRow row in m_currentContainerLines.Rows)
                {
                    double totalWeightInMG = 0.0;
                    double openWeightInMG = 0.0;
                    if (row["TotalWeightInMG"] != DBNull.Value)
                    {
                        totalWeightInMG = Convert.ToDouble(row["TotalWeightInMG"]);
                    }
                    if (row["OpenWeightInMG"] != DBNull.Value)
                    {
                        openWeightInMG = Convert.ToDouble(row["OpenWeightInMG"]);
                    }

                    // The measure divides linearly here, not cubed: with an entry of 1000, a
                    // stored 2500 becomes 2.5.
                    double measure = m_listOfMeasuresInMG[Convert.ToInt32(m_weightUnitComboBox.Selected.Value)];
                    row["TotalWeight"] = totalWeightInMG / (measure);
                    row["OpenWeight"] = openWeightInMG / (measure);

                    containerTotalWeight += totalWeightInMG / (measure);
                    containerTotalOpenWeight += openWeightInMG / (measure);
                }
            }
            m_txtTotalWeight.Value = containerTotalWeight.ToString(Parent.SboConnection.DbCultureInfo);
            m_txtTotalOpenWeight.Value = containerTotalOpenWeight.ToString(Parent.SboConnection.DbCultureInfo);

            double totalMax = 0;
            if (!Double.TryParse(m_txtWeight.Value, NumberStyles.Float, Parent.SboConnection.DbCultureInfo, out totalMax))
            {
                totalMax = 0;
            }
            var totalWeightInfo = prov.GetWeightRatio(containerTotalWeight, totalMax, m_weightUnitComboBox.Selected.Description);
            m_txtTotalWeight.BackColor = totalWeightInfo.Color;

            var totalOpenWeightInfo = prov.GetWeightRatio(containerTotalOpenWeight, totalMax, m_weightUnitComboBox.Selected.Description);
            m_txtTotalOpenWeight.BackColor = totalOpenWeightInfo.Color;
        }

        /// <summary>
        /// Sums line prices as stored, with no unit conversion, so the row columns are left
        /// unchanged; the maximum comes from m_txtPrice.
        /// </summary>
        private void CalculatePrice(TordeniaContainerProvider prov)
        {
            double containerTotalPrice = 0.0;
            double containerTotalOpenPrice = 0.0;
            if (m_currentContainerLines != null)
            {
                foreach (DataRow row in m_currentContainerLines.Rows)
                {
                    double totalPrice = 0.0;
                    double openPrice = 0.0;
                    if (row["TotalPrice"] != DBNull.Value)
                    {
                        totalPrice = Convert.ToDouble(row["TotalPrice"]);
                    }
                    if (row["OpenPrice"] != DBNull.Value)
                    {
                        openPrice = Convert.ToDouble(row["OpenPrice"]);
                    }
                    containerTotalPrice += totalPrice;
                    containerTotalOpenPrice += openPrice;
                }
            }
            m_txtTotalPrice.Value = containerTotalPrice.ToString(Parent.SboConnection.DbCultureInfo);
            m_txtTotalOpenPrice.Value = containerTotalOpenPrice.ToString(Parent.SboConnection.DbCultureInfo);

            double totalMax = 0;
            if (!Double.TryParse(m_txtPrice.Value, NumberStyles.Float, Parent.SboConnection.DbCultureInfo, out totalMax))
            {
                totalMax = 0;
            }
            // The currency caption is passed to GetPriceRatio in place of a unit description.
            var totalPriceInfo = prov.GetPriceRatio(containerTotalPrice, totalMax, m_lblCurrency.Caption);
            m_txtTotalPrice.BackColor = totalPriceInfo.Color;

            var totalOpenPriceInfo = prov.GetPriceRatio(containerTotalOpenPrice, totalMax, m_lblCurrency.Caption);
            m_txtTotalOpenPrice.BackColor = totalOpenPriceInfo.Color;
        }
        #endregion

        #region Event
        /// <summary>
        /// After the add button is pressed, opens a selection dialog of open documents of the kind
        /// chosen in m_typeComboBox, limited to the card code in m_txtCardCode and the visible
        /// warehouses; picks come back through tordeniaSelectionListDialog_ItemsSelected.
        /// </summary>
        protected override void OnItemPressed(string itemUID, bool beforeAction)
        {
            base.OnItemPressed(itemUID, beforeAction);
            if (itemUID == "TORDENIA_BTN_AD" && !beforeAction)
            {
                TordeniaSelectionListDialog dialog = new TordeniaSelectionListDialog(Parent, SboApplicationHelper.GetUniqueID(), this);
                DbQueryBuilder query = null;
                // The SBO connection is needed only to build the query text and is disposed before
                // the dialog is shown.
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                {
                    switch (m_typeComboBox.Selected.Value)
                    {
                        // Type "22" lists open purchase orders, also passing
                        // m_reserveInvoicesAllowed and the columns DocEntry, ObjType and
                        // ObjTHidden; type "17" lists open sales orders with DocEntry only. Any
                        // other value leaves query null and the dialog unprepared.
                        case "22":
                            query = SboCommands.GetOpenPurchaseOrders(LogexGuiData.GI.VisibleSboWarehouses.Keys, m_reserveInvoicesAllowed, m_txtCardCode.Value, dbConn.DbTool);
                            // The localization key embeds the type value, so each type gets its
                            // own localized text.
                            dialog.Prepare(query.ToString(), SboMatrixSelectionMode.Auto, new string[] { "DocEntry", "ObjType", "ObjTHidden" }, "Logex.AddOn.SelectionListDialog[ObjectType." + m_typeComboBox.Selected.Value + "]");
                            break;
                        case "17":
                            query = SboCommands.GetOpenSalesOrders(LogexGuiData.GI.VisibleSboWarehouses.Keys, m_txtCardCode.Value, dbConn.DbTool);
                            dialog.Prepare(query.ToString(), SboMatrixSelectionMode.Auto, new string[] { "DocEntry" }, "Logex.AddOn.SelectionListDialog[ObjectType." + m_typeComboBox.Selected.Value + "]");
                            break;
                    }
                }
                dialog.ItemsSelected += new EventHandler<TordeniaSelectionListDialog.ItemsSelectedEventArgs>(tordeniaSelectionListDialog_ItemsSelected);
                Parent.AddUserForm(dialog);
                // Only the purchase list carries ObjTHidden, so only it needs the raw object type
                // turned into readable text.
                if (m_typeComboBox.Selected.Value == "22")
                {
                    using (new SboForm.Freezer(dialog))
                    {
                        if (!dialog.DataTable.InternalSboDataTableObject.IsEmpty)
                        {
                            for (int i = 0; i < dialog.DataTable.Rows.Count; i++)
                            {
                                // ObjType is overwritten with the message for
                                // SboObjectType.<ObjTHidden>, while ObjTHidden keeps the raw
                                // value.
                                dialog.DataTable.Rows[i]["ObjType"] = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, string.Format("SboObjectType.{0}", dialog.DataTable.Rows[i]["ObjTHidden"]));
                            }
                        }
                        // The matrix is cleared and reloaded so it shows the rewritten data table,
                        // then the raw column is hidden; all of this happens while the dialog is
                        // frozen.
                        dialog.Matrix.Clear();
                        dialog.Matrix.LoadFromDataSource();
                        dialog.Matrix.Columns["ObjTHidden"].Visible = false;
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
