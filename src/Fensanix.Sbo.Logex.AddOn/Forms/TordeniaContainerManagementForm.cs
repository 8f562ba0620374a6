/*
 * Runs the container maintenance form: it copies the header fields and the item matrix into
 * CurrentContainer, saves it through TordeniaContainerProvider, and reloads the matrix from the
 * container's line table. SaveData works inside one transaction scope. It fills the header, adds
 * or refreshes lines row by row, drops lines listed in m_listOfDeletedLines, and then either adds
 * or updates the document. RefreshFormData recalculates the totals, reloads the data table behind
 * the matrix and rebinds every matrix column before loading it. ValidateForm is the gate for code,
 * description and volume, and GetCompanyInfo caches company data in m_companyInfo after the first
 * lookup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

using Fensanix.Foundation;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Licensing;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Gui.Controls;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{    
    public partial class TordeniaContainerManagementForm : SboForm
    {
        /// <summary>
        /// Switches menu "1304" on or off from the current form mode, so it should be called again
        /// whenever FormMode changes.
        /// </summary>
        private void SetRefreshButton()
        {
            // Add and Find mode disable the menu, and every other mode enables it.
            if (FormMode.Equals(SboFormMode.Add) || FormMode.Equals(SboFormMode.Find))
            {
                DisableMenu("1304");
            }
            else
            {
                EnableMenu("1304");
            }
        }

        /// <summary>
        /// Loads the company info lazily on the first call and returns the cached m_companyInfo
        /// afterwards. If the provider returns null, the lookup repeats on every call.
        /// </summary>
        private TordeniaOseCompanyInfo GetCompanyInfo()
        {
            if (m_companyInfo == null)
            {
                TordeniaOseCompanyProvider tordeniaOseCompanyProvider = new TordeniaOseCompanyProvider(Parent.SboConnection);
                m_companyInfo = tordeniaOseCompanyProvider.GetCompanyInfo();
                return m_companyInfo;
            }

            return m_companyInfo;
        }

        /// <summary>
        /// Copies the form fields into CurrentContainer and persists it. Nothing is committed
        /// unless the whole method reaches ts.Complete, so an exception from any parse or provider
        /// call leaves the scope uncompleted.
        /// </summary>
        private void SaveData()
        {
            using (var ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Arrival and departure are converted without an empty check, unlike the five
                // optional dates below, which become null when their field is blank.
                CurrentContainer.EstimatedDateOfArrival = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_dateOfArrivalEditText.Value));
                CurrentContainer.EstimatedDateOfDeparture = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_dateOfDepartureEditText.Value));

                if (string.IsNullOrEmpty(m_txtETAPort.Value))
                {
                    CurrentContainer.ETAPort = null;
                }
                else
                {
                    CurrentContainer.ETAPort = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txtETAPort.Value));
                }

                if (string.IsNullOrEmpty(m_txtReportEmptyDate.Value))
                {
                    CurrentContainer.ReportEmptyDate = null;
                }
                else
                {
                    CurrentContainer.ReportEmptyDate = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txtReportEmptyDate.Value));
                }

                if (string.IsNullOrEmpty(m_txtActualArrivalToPortDate.Value))
                {
                    CurrentContainer.ActualArrivalDateToPort = null;
                }
                else
                {
                    CurrentContainer.ActualArrivalDateToPort = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txtActualArrivalToPortDate.Value));
                }

                if (string.IsNullOrEmpty(m_txtActualDehireDate.Value))
                {
                    CurrentContainer.ActualDehireDate = null;
                }
                else
                {
                    CurrentContainer.ActualDehireDate = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txtActualDehireDate.Value));
                }

                if (string.IsNullOrEmpty(m_txtActualDeliveryDate.Value))
                {
                    CurrentContainer.ActualDeliveryDate = null;
                }
                else
                {
                    CurrentContainer.ActualDeliveryDate = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txtActualDeliveryDate.Value));
                }

                CurrentContainer.ContainerCode = m_codeEditText.Value;
                CurrentContainer.ContainerDescription = m_descriptionEditText.Value;

                // The three combo values go through their convertors into enum values, and each
                // combo's Selected is dereferenced directly.
                CurrentContainer.ContainerStatus = (TordeniaContainerStatus)m_statusConvertor.ConvertColumnToBOProperty(m_statusComboBox.Selected.Value);
                CurrentContainer.ContainerType = (TordeniaContainerType)m_typeConvertor.ConvertColumnToBOProperty(m_typeComboBox.Selected.Value);
                CurrentContainer.DeliveryType = (TordeniaContainerDeliveryType)m_deliveryTypeConvertor.ConvertColumnToBOProperty(m_cmbDeliveryType.Selected.Value);
                // Shipping status is optional: no selection or an empty value stores null instead
                // of an empty string.
                if (m_cmbShippingStatus.Selected != null && !string.IsNullOrEmpty(m_cmbShippingStatus.Selected.Value))
                {
                    CurrentContainer.ShippingStatus = m_cmbShippingStatus.Selected.Value;
                }
                else
                {
                    CurrentContainer.ShippingStatus = null;
                }

                CurrentContainer.PortOfOrigin = m_cmbPortOfOrigin.GetSelectedValue();
                CurrentContainer.PortOfDestination = m_cmbPortOfDestination.GetSelectedValue();

                // Int32.Parse throws a FormatException if a unit combo value is not an integer,
                // which aborts the save before anything is written.
                CurrentContainer.UnitCode = Int32.Parse(m_volumeUnitComboBox.Selected.Value);
                CurrentContainer.WeightUnitCode = Int32.Parse(m_weightUnitComboBox.Selected.Value);
                CurrentContainer.ExpeditionNumber = m_txtExpeditionNumber.Value;
                CurrentContainer.PODReference = m_txtPODRef.Value;
                CurrentContainer.BillOfLadingNumber = m_txtBillOfLadingNumber.Value;
                CurrentContainer.IncidentType = m_cmbIncidentType.GetSelectedValue();

                // Shipping type is optional, and it is parsed only when a non-empty value is
                // selected.
                if (m_cmbShippingType.Selected != null && !string.IsNullOrEmpty(m_cmbShippingType.Selected.Value))
                {
                    CurrentContainer.ShippingType = Int32.Parse(m_cmbShippingType.Selected.Value);
                }
                else
                {
                    CurrentContainer.ShippingType = null;
                }

                int numberOfPackages;
                // A package count that does not parse, such as an empty field or "3.5", is stored
                // as 0 rather than rejected.
                if (Int32.TryParse(m_txtNumberOfPackages.Value, out numberOfPackages))
                {
                    CurrentContainer.NumberOfPackages = numberOfPackages;
                }
                else
                {
                    CurrentContainer.NumberOfPackages = 0;
                }

                // The same out variable is reused for voyage days, and unparsable input again
                // stores 0.
                if (Int32.TryParse(m_txtVoyageDays.Value, out numberOfPackages))
                {
                    CurrentContainer.VoyageDays = numberOfPackages;
                }
                else
                {
                    CurrentContainer.VoyageDays = 0;
                }

                // An empty card code is stored as null so the container has no business partner.
                if (!string.IsNullOrEmpty(m_txtCardCode.Value))
                {
                    CurrentContainer.CardCode = m_txtCardCode.Value;
                }
                else
                {
                    CurrentContainer.CardCode = null;
                }

                double volume = 0;
                // Numbers are parsed with the database culture, so with a comma-decimal culture
                // "2,5" gives 2.5. Text that does not parse, or an empty field, stores 0.
                if (double.TryParse(m_volumeEditText.Value, NumberStyles.Float, Parent.SboConnection.DbCultureInfo, out volume))
                {
                    CurrentContainer.MaxVolume = volume;
                }
                else
                {
                    CurrentContainer.MaxVolume = 0;
                }

                double weight = 0;
                // Weight and price are not checked by ValidateForm, so here they silently fall
                // back to 0.
                if (double.TryParse(m_txtWeight.Value, NumberStyles.Float, Parent.SboConnection.DbCultureInfo, out weight))
                {
                    CurrentContainer.MaxWeight = weight;
                }
                else
                {
                    CurrentContainer.MaxWeight = 0;
                }

                double price = 0;
                if (double.TryParse(m_txtPrice.Value, NumberStyles.Float, Parent.SboConnection.DbCultureInfo, out price))
                {
                    CurrentContainer.MaxPrice = price;
                }
                else
                {
                    CurrentContainer.MaxPrice = 0;
                }

                using (TordeniaDbConnection tordeniaDbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                {
                    TordeniaContainerProvider containerProvider = new TordeniaContainerProvider(tordeniaDbConnection);
                    // Matrix rows are 1-based, while the data table behind them is 0-based, hence
                    // the i - 1 used for the hidden document type.
                    for (int i = 1, rowCount = m_itemsMatrix.RowCount; i <= rowCount; i++)
                    {
                        // Base entry and base line come from the matrix cells and, with the
                        // document type, identify the source document line of each row.
                        int baseEntry = Convert.ToInt32(m_itemsMatrix.GetCell<SboMatrixEditTextCell>("TORDENIA_C_001", i).Value);
                        int baseLine = Convert.ToInt32(m_itemsMatrix.GetCell<SboMatrixEditTextCell>("TORDENIA_C_007", i).Value);
                        // The document type is read from the data table row behind the matrix
                        // row, because documents of different types can share base entry and
                        // number.
                        string baseType = Convert.ToString(m_dataTable.GetValue("DocumentTypeHidden", i - 1));

                        // Only matrix rows whose TORDENIA_C_000 cell is -1 get a new container line.
                        // Other rows keep their existing line and only have OpenQuantity refreshed
                        // below.
                        if (Convert.ToInt32(m_itemsMatrix.GetCell<SboMatrixEditTextCell>("TORDENIA_C_000", i).Value) == -1)
                        {
                            // A new line is created through the provider and linked to its source
                            // document line by type, entry and line.
                            TordeniaContainerLine tordeniaContainerLine = containerProvider.GetNewAddedLine(CurrentContainer);
                            tordeniaContainerLine.BaseType = baseType;
                            tordeniaContainerLine.BaseEntry = baseEntry;
                            tordeniaContainerLine.BaseLine = baseLine;

                            // Containers of type Route never get Quantity or QuantityPerUom set on
                            // new lines, and their open quantity is left unchanged.
                            if (CurrentContainer.ContainerType != TordeniaContainerType.Route)
                            {
                                tordeniaContainerLine.Quantity = Convertor.ConvertToDoubleNullable(m_itemsMatrix.GetCell<SboMatrixEditTextCell>("TORDENIA_C_018", i).Value, Parent.SboConnection.DbCultureInfo);
                                tordeniaContainerLine.QuantityPerUom = Convertor.ConvertToDoubleNullable(m_itemsMatrix.GetCell<SboMatrixEditTextCell>("TORDENIA_C_014", i).Value, Parent.SboConnection.DbCultureInfo);
                            }
                        }

                        // Each non-Route row, new or existing, copies the TORDENIA_C_018 cell into
                        // OpenQuantity of the container line with the same type, entry and line.
                        if (CurrentContainer.ContainerType != TordeniaContainerType.Route)
                        {
                            // SingleOrDefault returns null when no line matches, and that row is
                            // then skipped. It throws if two lines share the same triple.
                            TordeniaContainerLine containerLine = CurrentContainer.Lines.Where(c => c.BaseType == baseType && c.BaseLine == baseLine && c.BaseEntry == baseEntry).SingleOrDefault();
                            if (containerLine != null)
                            {
                                containerLine.OpenQuantity = Convertor.ConvertToDoubleNullable(m_itemsMatrix.GetCell<SboMatrixEditTextCell>("TORDENIA_C_018", i).Value, Parent.SboConnection.DbCultureInfo);
                            }
                        }
                    }

                    // Removes every line whose LineNum is listed in m_listOfDeletedLines. Lines
                    // with a null LineNum are never removed here.
                    for (int i = 0; i < CurrentContainer.Lines.Count; i++)
                    {
                        TordeniaContainerLine tordeniaContainerLine = CurrentContainer.Lines[i];
                        if (tordeniaContainerLine.LineNum != null && m_listOfDeletedLines.Contains((int)tordeniaContainerLine.LineNum))
                        {
                            CurrentContainer.Lines.Remove(tordeniaContainerLine);
                            // Stepping i back keeps the next element from being skipped: removing
                            // index 2 moves index 3 down to 2, and i-- followed by i++ revisits
                            // index 2.
                            i--;
                        }
                    }

                    try
                    {
                        // A null DocEntry means the container has not been stored yet, so it is
                        // added. Otherwise it is updated.
                        if (CurrentContainer.DocEntry != null)
                        {
                            containerProvider.UpdateBO(CurrentContainer, false, false);
                            // Closing happens only after a successful update of an existing
                            // document, so a new container saved as Closed is only added, not
                            // closed.
                            if (CurrentContainer.ContainerStatus == TordeniaContainerStatus.Closed)
                            {
                                containerProvider.CloseDocument(CurrentContainer);
                            }
                        }
                        else
                        {
                            containerProvider.AddBO(CurrentContainer);
                        }
                    }
                    catch
                    {
                        // When the save fails, lines whose LineNum is -1 are dropped from the
                        // in-memory container, and the original exception is rethrown with its
                        // stack intact.
                        for (int i = 0; i < CurrentContainer.Lines.Count; i++)
                        {
                            TordeniaContainerLine tordeniaContainerLine = CurrentContainer.Lines[i];
                            if ((tordeniaContainerLine.LineNum != null) && (tordeniaContainerLine.LineNum == -1))
                            {
                                CurrentContainer.Lines.Remove(tordeniaContainerLine);
                                i--;
                            }
                        }

                        throw;
                    }
                }

                // Completing the scope is reached only when every step above succeeded.
                ts.Complete();
            }
        }

        /// <summary>
        /// Reloads the items matrix from m_currentContainerLines. When that table is null, only the
        /// type combo is re-enabled and nothing else is refreshed.
        /// </summary>
        private void RefreshFormData()
        {
            // The container type is locked while lines exist and editable only when there are
            // none.
            if (m_currentContainerLines != null && m_currentContainerLines.Rows.Count > 0)
            {
                m_typeComboBox.Enabled = false;
            }
            else
            {
                m_typeComboBox.Enabled = true;
            }

            if (m_currentContainerLines != null)
            {
                // The three calculations share one direct connection and one transaction scope
                // that is completed after all of them return.
                using (var ts = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    {
                        TordeniaContainerProvider containerProvider = new TordeniaContainerProvider(dbConnection);
                        CalculateVolume(containerProvider);
                        CalculateWeight(containerProvider);
                        CalculatePrice(containerProvider);
                    }
                    ts.Complete();
                }
                // Loads the lines with no filter, sorted by BaseEntry ascending, so matrix row
                // order follows base entry.
                m_dataTable.SetDataSourceAndLoad(m_currentContainerLines, "", string.Format("{0} ASC", "BaseEntry"));

                // Only when the type combo value is "22" and the table has rows is each
                // DocumentType replaced with a localized text. A hidden type value X becomes the
                // message key "SboObjectType.X".
                if (m_typeComboBox.Selected.Value == "22" && !m_dataTable.InternalSboDataTableObject.IsEmpty)
                {
                    for (int i = 0; i < m_dataTable.Rows.Count; i++)
                    {
                        m_dataTable.Rows[i]["DocumentType"] = Parent.ScreenLocalizer.GetMessage(string.Format("SboObjectType.{0}", m_dataTable.Rows[i]["DocumentTypeHidden"]));
                    }
                }

                // Each matrix column is bound to its column in data table TORDENIA_0002, and these
                // bindings must be in place before LoadFromDataSource fills the matrix.
                m_itemsMatrixLineNumberColumn.BindDataTable("TORDENIA_0002", "LineNum");
                m_itemsMatrixBaseEntryColumn.BindDataTable("TORDENIA_0002", "BaseEntry");
                m_itemsMatrixBaseDocNumColumn.BindDataTable("TORDENIA_0002", "BaseDocNum");
                m_itemsMatrixCardCodeColumn.BindDataTable("TORDENIA_0002", "CardCode");
                m_itemsMatrixCardNameColumn.BindDataTable("TORDENIA_0002", "CardName");
                m_itemsMatrixTotalVolumeColumn.BindDataTable("TORDENIA_0002", "TotalVolume");
                m_itemsMatrixDueDateColumn.BindDataTable("TORDENIA_0002", "DueDate");
                m_itemsMatrixBaseLineColumn.BindDataTable("TORDENIA_0002", "BaseLine");
                m_itemsMatrixItemCodeColumn.BindDataTable("TORDENIA_0002", "ItemCode");
                m_itemsMatrixItemNameColumn.BindDataTable("TORDENIA_0002", "ItemName");
                m_itemsMatrixTotalPriceColumn.BindDataTable("TORDENIA_0002", "TotalPrice");
                m_itemsMatrixTotalWeightColumn.BindDataTable("TORDENIA_0002", "TotalWeight");
                m_itemsMatrixTotalQuantityColumn.BindDataTable("TORDENIA_0002", "TotalQuantity");
                m_itemsMatrixTotalOpenQuantityColumn.BindDataTable("TORDENIA_0002", "TotalOpenQuantity");
                m_itemsMatrixUomColumn.BindDataTable("TORDENIA_0002", "Uom");
                m_itemsMatrixQtyPerUomColumn.BindDataTable("TORDENIA_0002", "QuantityPerUom");
                m_itemsMatrixOpenPriceColumn.BindDataTable("TORDENIA_0002", "OpenPrice");
                m_itemsMatrixOpenWeightColumn.BindDataTable("TORDENIA_0002", "OpenWeight");
                m_itemsMatrixOpenVolumeColumn.BindDataTable("TORDENIA_0002", "OpenVolume");
                m_itemsMatrixDocumentTypeColumn.BindDataTable("TORDENIA_0002", "DocumentType");
                m_itemsMatrixWhsColumn.BindDataTable("TORDENIA_0002", "SapWhs");

                // Clearing first keeps rows from an earlier load out of the freshly loaded matrix.
                m_itemsMatrix.Clear();
                m_itemsMatrix.LoadFromDataSource();
            }
        }

        /// <summary>
        /// Checks the fields in order and stops at the first failure, posting a localized status
        /// bar error and returning false.
        /// </summary>
        private Boolean ValidateForm()
        {
            if (string.IsNullOrEmpty(m_codeEditText.Value))
            {
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.CodeRequiredField", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                return false;
            }

            if (string.IsNullOrEmpty(m_descriptionEditText.Value))
            {
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.DescriptionRequiredField", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                return false;
            }

            // The parsed value is discarded: only whether the volume parses in the database
            // culture matters, so an empty volume field also fails.
            double tempValue = 0;

            if (!double.TryParse(m_volumeEditText.Value, NumberStyles.Float, Parent.SboConnection.DbCultureInfo, out tempValue))
            {
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                return false;
            }

            return true;
        }
    }
}
