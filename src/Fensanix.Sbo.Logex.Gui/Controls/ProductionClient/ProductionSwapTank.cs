/*
 * Shows a small dialog for swapping production from an old tank to a new tank, where the user
 * enters the quantity, and for catch-weight items the weight, left in the old tank. The hosting
 * code must call SetFormParameters before the control loads, since OnLoad only initialises data
 * and hooks the close event once a FormHelper is set. On OK, DoConsume reads stock inside a
 * transaction and derives the consumed quantity from the old tank plus the production line minus
 * the user's rest. It compares that figure with the stock already marked consumed, posts the
 * consumption against the production order, and records the new tank as the line's lined-up
 * location. Closing with OK makes the calling detail form refresh.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.Sbo;

using Label = Fensanix.Foundation.WinGui.Sbo.Label;
using TextBox = Fensanix.Foundation.WinGui.Sbo.TextBox;
using Button = Fensanix.Foundation.WinGui.Sbo.Button;
using MessageBox = Fensanix.Foundation.WinGui.Sbo.MessageBox;
using Form = System.Windows.Forms.Form;
using Fensanix.Sbo.Logex.Gui.Controls.ProductionClient;

namespace Fensanix.Sbo.Garratec.Gui.Controls.ProductionClient
{
	/// <summary>
	/// The production swap tank user control.
	/// </summary>
	public class ProductionSwapTank : BaseUserControl, IFormControl
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Set only by SetFormParameters; null until then, which makes OnLoad skip data
		/// initialisation.
		/// </summary>
		private FormHelper m_formHelper;

		private readonly string m_prodLineCode;
		private readonly int m_prodOrderDocEntry;
		private readonly int m_prodOrderLineNum;
		private readonly string m_itemCode;

		/// <summary>
		/// Decimal places used only when formatting quantities in the error and deviation messages.
		/// </summary>
		private readonly int m_nrOfDecimals;
		
		/// <summary>
		/// Tank codes shown in the read-only boxes; the old tank code is read back from its box as
		/// the stock location, and the new one is stored as the lined-up location.
		/// </summary>
		private readonly string m_oldTankCode;
		private readonly string m_newTankCode;

		private readonly ProductionLineDetail m_callerForm;

		/// <summary>
		/// Set by the button handlers just before closing, and read in OnFormClosed to decide
		/// whether the caller refreshes.
		/// </summary>
		private DialogResult m_dialogResult;

		/// <summary>
		/// Loaded in InitData; the OK and text-changed handlers depend on it, so they assume
		/// InitData has run.
		/// </summary>
		private TordeniaItemInfo m_itemInfo;

		public ProductionSwapTank(SboAddOn sboAddOn, string prodLineCode, int prodOrderDocEntry, int prodOrderLineNum, string itemCode, string oldTankCode, string newTankCode, int nrOfDecimals, ProductionLineDetail callerForm)
		{
			m_sboAddOn = sboAddOn;
			m_prodLineCode = prodLineCode;
			m_prodOrderDocEntry = prodOrderDocEntry;
			m_prodOrderLineNum = prodOrderLineNum;
			m_itemCode = itemCode;

			m_oldTankCode = oldTankCode;
			m_newTankCode = newTankCode;

			m_nrOfDecimals = nrOfDecimals;
			
			m_callerForm = callerForm;

			InitializeComponent();
			m_txtRestQuantity.Focus();
		}

		protected void OnFormClosed(object sender, FormClosedEventArgs e)
		{
			// Only a close through the OK path refreshes the caller; Cancel or any other close
			// leaves it untouched.
			if (m_callerForm != null && m_dialogResult == DialogResult.OK)
			{
				m_callerForm.RefreshAll_ThreadSafe(false);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			if (m_formHelper != null)
			{
				ParentFormAsFensanixWinGuiForm.FormClosed += OnFormClosed;
				this.InitData();
			}
			base.OnLoad(e);
		}

		public void SetFormParameters(FormHelper formHelper, Form wrapperForm)
		{
			m_formHelper = formHelper;

			Fensanix.Foundation.WinGui.Sbo.Form sboForm = wrapperForm as Fensanix.Foundation.WinGui.Sbo.Form;
			if (sboForm != null)
			{
				// A Fensanix SBO form is sized by its client area, while a plain form gets this
				// control's size as its outer size and a fixed dialog border.
				sboForm.SetClientSize(this.Size);
			}
			else
			{
				wrapperForm.FormBorderStyle = FormBorderStyle.FixedDialog;
				wrapperForm.Size = this.Size;
			}
			wrapperForm.Text = m_formHelper.Localizer.ResourceStore.GetValue<string>("Garratec.AddOn.ProductionSwapTank.FormText");
			wrapperForm.ControlBox = false;
			wrapperForm.MaximizeBox = false;
			wrapperForm.MinimizeBox = false;
			this.Dock = DockStyle.Fill;

			this.Parent = wrapperForm;
			this.BringToFront();
		}

		public void InitData()
		{
			m_txtNewTank.Text = m_newTankCode;
			m_txtOldTank.Text = m_oldTankCode;
			// The weight box stays disabled because m_txtRestQuantity_TextChanged computes its
			// value from the piece count.
			m_txtRestQuantityUom2.Enabled = false;
			
			using (var conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
			{
				TordeniaItemAllConnectionsProvider itemProv = new TordeniaItemAllConnectionsProvider(conn);
				m_itemInfo = itemProv.GetCachedItemInfo(m_itemCode);
				m_lblUom.Text = m_itemInfo.InventoryUom;
				if (m_itemInfo.IsCatchWeightItem)
				{
					m_lblUom2.Text = m_itemInfo.Uom2;
				}
			}
			
			m_txtRestQuantity.Select();
		}

		/// <summary>
		/// The ref quantities are both input and output: on a forced call the incoming values are
		/// consumed as given, and after any completed transaction the computed values are written
		/// back so the caller can tell why false was returned. If an exception occurs, the refs
		/// keep their old values and true is returned.
		/// </summary>
		private bool DoConsume(bool forced, ref double qtyToConsumeFromDb, ref double qtyToConsumeFromUser, ref double? qtyUom2ToConsumeFromDb, ref double? qtyUom2ToConsumeFromUser)
		{
			try
			{
				using (new CursorHelper(Cursors.WaitCursor))
				{
					using (var sboConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
					{
						//create tmp to ref qty, if transaction fails,qty variables should be unchanged
						double tmpQtyToConsumeFromDb = qtyToConsumeFromDb;
						double tmpQtyToConsumeFromUser = qtyToConsumeFromUser;
						double? tmpQtyUom2ToConsumeFromDb = qtyUom2ToConsumeFromDb;
						double? tmpQtyUom2ToConsumeFromUser = qtyUom2ToConsumeFromUser;

						bool consumed = sboConn.InvokeMethodInTransactionWithRetries((conn, args) =>
						{
							// quantities are read within the transaction and actions are executed in
							// the same transaction, to prevent possible deadlocks by locking records
							// while performing actions outside transaction

							TordeniaInventoryProvider invProv = new TordeniaInventoryProvider(sboConn);

							//first get qty to consume from the tanks
							double invEntryQuantityOld = invProv.GetStockQuantity(m_itemCode, itemTransactionalInfoKey: null, checkSpecificItemTransactionalInfoKey: false, batchNumber: null, bestBeforeDate: null, locationCode: m_txtOldTank.Text, qualityStatusCode: null, luid: null, checkSpecificBatchBestBefore: false, checkSpecificLUID: false, updateLock: false, quantityUom2: out var invEntryQuantityUom2Old);
							double invEntryQuantityNew = invProv.GetStockQuantity(m_itemCode, itemTransactionalInfoKey: null, checkSpecificItemTransactionalInfoKey: false, batchNumber: null, bestBeforeDate: null, locationCode: m_prodLineCode, qualityStatusCode: null, luid: null, checkSpecificBatchBestBefore: false, checkSpecificLUID: false, updateLock: false, quantityUom2: out var invEntryQuantityUom2New);
							
							// Total stock at the old tank and at the production line; the user's
							// rest is subtracted from this, so the consumed quantity counts both
							// locations.
							double invEntryQuantity = invEntryQuantityOld + invEntryQuantityNew;
							
							// The old-tank variable now holds the combined secondary quantity;
							// being nullable, the sum is null if either location reports null.
							invEntryQuantityUom2Old = invEntryQuantityUom2Old + invEntryQuantityUom2New;
							
							//check if quantity that was taken from old tank is equal to quantity that was given to new tank
							//do this only if user wasn't asked about quantity deviation
							if (!forced)
							{
								//quantity that was actually taken from new tank
								tmpQtyToConsumeFromDb = invProv.GetStockQuantity(m_itemCode, itemTransactionalInfoKey: null, checkSpecificItemTransactionalInfoKey: false, batchNumber: null, bestBeforeDate: null, locationCode: m_prodLineCode, qualityStatusCode: "CONSUMED", luid: null, checkSpecificBatchBestBefore: false, checkSpecificLUID: false, updateLock: false, quantityUom2: out tmpQtyUom2ToConsumeFromDb);
								
								//quantity that user gave to consume
								tmpQtyToConsumeFromUser = invEntryQuantity - Convert.ToDouble(m_txtRestQuantity.Text);
								
								if (m_itemInfo.IsCatchWeightItem)
								{
									double weightFromUser = Convert.ToDouble(m_txtRestQuantityUom2.Text);
									// With a null combined weight the result is null as well, by
									// nullable arithmetic.
									tmpQtyUom2ToConsumeFromUser = invEntryQuantityUom2Old - weightFromUser;
								}
								
								//if consumption is < 0 there is a problem, because our calculation for qtyToConsumeFromUser
								//calculates how much user took, but the number he gave us has to be smaller than quantity from tank
								if (tmpQtyToConsumeFromUser <= -0.000001)
								{
									 //inform user that he has moved too much quantities and no further processing is required
									return false;
								}
			
								if (tmpQtyToConsumeFromUser < (tmpQtyToConsumeFromDb * 0.9) || tmpQtyToConsumeFromUser > (tmpQtyToConsumeFromDb * 1.1))
								{
									//inform user that quantities differ
									return false;
								}
							}
							
							Collection<ConsumeItemInfo> consumItemInfos = new Collection<ConsumeItemInfo>();
							ConsumeItemInfo consumItemInfo = new ConsumeItemInfo();
							consumItemInfo.ItemCode = m_itemCode;
							// On a forced call this is the user quantity computed by the earlier
							// unforced call and passed back in.
							consumItemInfo.QuantityUsed = tmpQtyToConsumeFromUser;
							consumItemInfo.QuantityUom2Used = tmpQtyUom2ToConsumeFromUser;
							consumItemInfo.LocationCode = m_txtOldTank.Text;
							consumItemInfos.Add(consumItemInfo);

							TordeniaProductionOrderProvider prodOrderProv = new TordeniaProductionOrderProvider(sboConn);
							prodOrderProv.ConsumeUsingLockedItems(m_prodLineCode, m_prodOrderDocEntry, consumItemInfos, true);
							
							TordeniaLinedUpLocationProvider locProv = new TordeniaLinedUpLocationProvider(sboConn);
							Collection<TordeniaLinedUpLocation> locationsForProductionLine = locProv.GetLinedUpLocationsForProductionLine(m_prodLineCode, m_prodOrderLineNum, m_prodOrderDocEntry);
							// With no lined-up location for this line and order, a new record is
							// created; otherwise the first record found is repointed to the new
							// tank.
							if (locationsForProductionLine == null || locationsForProductionLine.Count < 1)
							{
								using (var location = locProv.GetNewBO())
								{
									location.ProductionLineCode = m_prodLineCode;
									location.LinedUpLocationCode = m_txtNewTank.Text;
									location.ProductionOrderLineNum = m_prodOrderLineNum;
									location.ProductionOrderDocEntry = m_prodOrderDocEntry;
									locProv.AddBO(location);
								}
							}
							else
							{
								locationsForProductionLine[0].LinedUpLocationCode = m_txtNewTank.Text;
								locProv.UpdateBO(locationsForProductionLine[0], false, false);
							}

							return true;
						}, null);
						
						// Copied back even when the lambda returned false, which is how
						// m_btnOk_Click sees the figures behind the rejection.
						qtyToConsumeFromDb = tmpQtyToConsumeFromDb;
						qtyToConsumeFromUser = tmpQtyToConsumeFromUser;
						qtyUom2ToConsumeFromDb = tmpQtyUom2ToConsumeFromDb;
						qtyUom2ToConsumeFromUser = tmpQtyUom2ToConsumeFromUser;
						return consumed;
					}
				}
			}
			catch (Exception exc)
			{
				s_log.Error("", exc);
				MessageBox.Show(m_formHelper.Localizer, exc.Message, "Garratec.AddOn.ErrorPopup.Title", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			
			return true;
		}

		private void m_btnCancel_Click(object sender, EventArgs e)
		{
			Form parentForm = this.Parent as Form;
			m_dialogResult = DialogResult.Cancel;
			parentForm.Close();
		}

		private void m_btnOk_Click(object sender, EventArgs e)
		{
			try
			{
				double qtyToConsumeFromDb = 0;
				double qtyToConsumeFromUser = 0;
				double? qtyUom2ToConsumeFromDb = null;
				double? qtyUom2ToConsumeFromUser = null;
				
				//if cw item, check if weight is in boundaries
				if (m_itemInfo.IsCatchWeightItem)
				{
					double uom2, qty;
					// An unparsable entry returns silently and leaves the dialog open.
					if (!double.TryParse(m_txtRestQuantity.Text, out qty) || !double.TryParse(m_txtRestQuantityUom2.Text, out uom2))
					{
						return;
					}
					if (!TordeniaItemAllConnectionsProvider.IsCatchWeightWithinTolerance(qty, uom2, m_itemInfo))
					{
						//weight is not within the weight tolerance
						MessageBox.Show(m_formHelper.Localizer, "Garratec.AddOn.ProductionSwapTank.MSG_CatchWeightIncorrect", "Garratec.AddOn.ProductionSwapTank.MSG_CatchWeightIncorrect.Title", MessageBoxButtons.OK, MessageBoxIcon.Error, uom2, qty, m_itemInfo.CatchWeightWeightTolerancePercentage);
						return;
					}
				}
					
				// A false result is diagnosed by repeating DoConsume's two checks on the
				// written-back quantities: a negative consumption is an error, and a deviation
				// offers the user a forced retry.
				if (!DoConsume(false, ref qtyToConsumeFromDb, ref qtyToConsumeFromUser, ref qtyUom2ToConsumeFromDb, ref qtyUom2ToConsumeFromUser))
				{
					if (qtyToConsumeFromUser <= -0.000001)
					{
						MessageBox.Show(m_formHelper.Localizer, "Garratec.AddOn.ProductionSwapTank.MSG_ConsumptionIncorrect", "Garratec.AddOn.ProductionSwapTank.MSG_ConsumptionIncorrect.Title", MessageBoxButtons.OK, MessageBoxIcon.Error, FormattingHelper.FormatQuantity(qtyToConsumeFromUser, m_nrOfDecimals, null, 0d));
						return;
					}
					else if (qtyToConsumeFromUser < (qtyToConsumeFromDb * 0.9) || qtyToConsumeFromUser > (qtyToConsumeFromDb * 1.1))
					{
						if (MessageBox.Show(m_formHelper.Localizer, "Garratec.AddOn.ProductionSwapTank.MSG_ConsumptionDeviates", "Garratec.AddOn.ProductionSwapTank.MSG_ConsumptionDeviates.Title", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, FormattingHelper.FormatQuantity(qtyToConsumeFromUser, m_nrOfDecimals, null, 0d), FormattingHelper.FormatQuantity(qtyToConsumeFromDb, m_nrOfDecimals, null, 0d)) != DialogResult.OK)
						{
							return;
						}
						// The forced call skips the checks and consumes the quantities from the
						// first call; its return value is not inspected, and the dialog closes
						// with OK.
						DoConsume(true, ref qtyToConsumeFromDb, ref qtyToConsumeFromUser, ref qtyUom2ToConsumeFromDb, ref qtyUom2ToConsumeFromUser);
					}
					else
					{
						// Reached when DoConsume returned false without either check failing here;
						// the dialog stays open.
						return;
					}
				}
			}
			catch (Exception exc)
			{
				// After logging and showing the exception, execution falls through, so the dialog
				// still closes with OK and the caller refreshes.
				s_log.Error("", exc);
				MessageBox.Show(m_formHelper.Localizer, exc.Message, "Garratec.AddOn.ErrorPopup.Title", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			Form parentForm = this.Parent as Form;
			m_dialogResult = DialogResult.OK;
			parentForm.Close();
		}

		private void m_txtRestQuantity_TextChanged(object sender, EventArgs e)
		{
			if (m_itemInfo.IsCatchWeightItem && !string.IsNullOrEmpty(this.m_txtRestQuantity.Text))
			{
				// Keeps the disabled weight box in step with the piece count for catch-weight
				// items; this feeds the weight that DoConsume subtracts.
				m_txtRestQuantityUom2.Text = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces((double)m_txtRestQuantity.GetValue(), m_itemInfo).ToString();
			}
		}

		#region Components

		private IContainer components = null;

		/// <summary>
		/// Release the resources used by the form.
		/// </summary>
		/// <param name="disposing">Indicates if managed resources should be released.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Initialize the form controls.
		/// </summary>
		private void InitializeComponent()
		{
			m_lblNewTank = new Label();
			m_lblOldTank = new Label();
			m_lblRestInOldTank = new Label();
			m_txtNewTank = new TextBox();
			m_txtOldTank = new TextBox();
			m_txtRestQuantity = new NumericEdit();
			m_btnOk = new Button();
			m_btnCancel = new Button();
			m_lblRestUom2InOldTank = new Label();
			m_txtRestQuantityUom2 = new NumericEdit();
			m_lblUom = new System.Windows.Forms.Label();
			m_lblUom2 = new System.Windows.Forms.Label();
			SuspendLayout();
			//
			// m_lblNewTank
			//
			this.m_lblNewTank.LocalizationKey = "Garratec.AddOn.ProductionSwapTank.LblNewTank";
			this.m_lblNewTank.Location = new System.Drawing.Point(8, 8);
			this.m_lblNewTank.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.m_lblNewTank.Name = "m_lblNewTank";
			this.m_lblNewTank.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.m_lblNewTank.Size = new System.Drawing.Size(181, 20);
			this.m_lblNewTank.TabIndex = 0;
			this.m_lblNewTank.Text = "Nieuwe tank";
			this.m_lblNewTank.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// m_lblOldTank
			//
			this.m_lblOldTank.LocalizationKey = "Garratec.AddOn.ProductionSwapTank.LblOldTank";
			this.m_lblOldTank.Location = new System.Drawing.Point(8, 29);
			this.m_lblOldTank.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.m_lblOldTank.Name = "m_lblOldTank";
			this.m_lblOldTank.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.m_lblOldTank.Size = new System.Drawing.Size(181, 20);
			this.m_lblOldTank.TabIndex = 2;
			this.m_lblOldTank.Text = "Oude tank";
			this.m_lblOldTank.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// m_lblRestInOldTank
			//
			this.m_lblRestInOldTank.LocalizationKey = "Garratec.AddOn.ProductionSwapTank.LblRestInOldTank";
			this.m_lblRestInOldTank.Location = new System.Drawing.Point(8, 50);
			this.m_lblRestInOldTank.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.m_lblRestInOldTank.Name = "m_lblRestInOldTank";
			this.m_lblRestInOldTank.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.m_lblRestInOldTank.Size = new System.Drawing.Size(181, 20);
			this.m_lblRestInOldTank.TabIndex = 4;
			this.m_lblRestInOldTank.Text = "Rest in oude tank";
			this.m_lblRestInOldTank.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// m_txtNewTank
			//
			this.m_txtNewTank.BackColor = System.Drawing.Color.White;
			this.m_txtNewTank.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_txtNewTank.Enabled = false;
			this.m_txtNewTank.Location = new System.Drawing.Point(189, 8);
			this.m_txtNewTank.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.m_txtNewTank.Name = "m_txtNewTank";
			this.m_txtNewTank.ReadOnly = true;
			this.m_txtNewTank.Size = new System.Drawing.Size(120, 20);
			this.m_txtNewTank.TabIndex = 1;
			//
			// m_txtOldTank
			//
			this.m_txtOldTank.BackColor = System.Drawing.Color.White;
			this.m_txtOldTank.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_txtOldTank.Enabled = false;
			this.m_txtOldTank.Location = new System.Drawing.Point(189, 29);
			this.m_txtOldTank.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.m_txtOldTank.Name = "m_txtOldTank";
			this.m_txtOldTank.ReadOnly = true;
			this.m_txtOldTank.Size = new System.Drawing.Size(120, 20);
			this.m_txtOldTank.TabIndex = 3;
			//
			// m_txtRestQuantity
			//
			this.m_txtRestQuantity.BackColor = System.Drawing.Color.White;
			this.m_txtRestQuantity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_txtRestQuantity.InputType = Fensanix.Foundation.WinGui.Sbo.NumEditType.Decimal;
			this.m_txtRestQuantity.Location = new System.Drawing.Point(189, 50);
			this.m_txtRestQuantity.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.m_txtRestQuantity.Name = "m_txtRestQuantity";
			this.m_txtRestQuantity.Size = new System.Drawing.Size(120, 20);
			this.m_txtRestQuantity.TabIndex = 5;
			this.m_txtRestQuantity.Text = "0";
			this.m_txtRestQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_txtRestQuantity.TextChanged += new System.EventHandler(this.m_txtRestQuantity_TextChanged);
			//
			// m_btnOk
			//
			this.m_btnOk.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
			this.m_btnOk.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
			this.m_btnOk.Image = null;
			this.m_btnOk.LocalizationKey = "Garratec.AddOn.ProductionSwapTank.BtnOk";
			this.m_btnOk.Location = new System.Drawing.Point(106, 101);
			this.m_btnOk.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.m_btnOk.Name = "m_btnOk";
			this.m_btnOk.Size = new System.Drawing.Size(75, 23);
			this.m_btnOk.TabIndex = 6;
			this.m_btnOk.Text = "OK";
			this.m_btnOk.UseVisualStyleBackColor = true;
			this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
			//
			// m_btnCancel
			//
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
			this.m_btnCancel.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
			this.m_btnCancel.Image = null;
			this.m_btnCancel.LocalizationKey = "Garratec.AddOn.ProductionSwapTank.BtnCancel";
			this.m_btnCancel.Location = new System.Drawing.Point(181, 101);
			this.m_btnCancel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.m_btnCancel.TabIndex = 7;
			this.m_btnCancel.Text = "Annuleren";
			this.m_btnCancel.UseVisualStyleBackColor = true;
			this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
			//
			// m_lblRestUom2InOldTank
			//
			this.m_lblRestUom2InOldTank.LocalizationKey = "Garratec.AddOn.ProductionSwapTank.LblRestUom2InOldTank";
			this.m_lblRestUom2InOldTank.Location = new System.Drawing.Point(8, 71);
			this.m_lblRestUom2InOldTank.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.m_lblRestUom2InOldTank.Name = "m_lblRestUom2InOldTank";
			this.m_lblRestUom2InOldTank.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.m_lblRestUom2InOldTank.Size = new System.Drawing.Size(181, 20);
			this.m_lblRestUom2InOldTank.TabIndex = 4;
			this.m_lblRestUom2InOldTank.Text = "Rest gewicht in oude tank";
			this.m_lblRestUom2InOldTank.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// m_txtRestQuantityUom2
			//
			this.m_txtRestQuantityUom2.BackColor = System.Drawing.Color.White;
			this.m_txtRestQuantityUom2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_txtRestQuantityUom2.Enabled = false;
			this.m_txtRestQuantityUom2.InputType = Fensanix.Foundation.WinGui.Sbo.NumEditType.Decimal;
			this.m_txtRestQuantityUom2.Location = new System.Drawing.Point(189, 71);
			this.m_txtRestQuantityUom2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.m_txtRestQuantityUom2.Name = "m_txtRestQuantityUom2";
			this.m_txtRestQuantityUom2.Size = new System.Drawing.Size(120, 20);
			this.m_txtRestQuantityUom2.TabIndex = 5;
			this.m_txtRestQuantityUom2.Text = "0";
			this.m_txtRestQuantityUom2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			//
			// m_lblUom
			//
			this.m_lblUom.Location = new System.Drawing.Point(312, 54);
			this.m_lblUom.Name = "m_lblUom";
			this.m_lblUom.Size = new System.Drawing.Size(51, 23);
			this.m_lblUom.TabIndex = 8;
			//
			// m_lblUom2
			//
			this.m_lblUom2.Location = new System.Drawing.Point(312, 74);
			this.m_lblUom2.Name = "m_lblUom2";
			this.m_lblUom2.Size = new System.Drawing.Size(51, 23);
			this.m_lblUom2.TabIndex = 9;
			//
			// ProductionSwapTank
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_lblUom2);
			this.Controls.Add(this.m_lblUom);
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnOk);
			this.Controls.Add(this.m_txtRestQuantityUom2);
			this.Controls.Add(this.m_txtRestQuantity);
			this.Controls.Add(this.m_txtOldTank);
			this.Controls.Add(this.m_lblRestUom2InOldTank);
			this.Controls.Add(this.m_txtNewTank);
			this.Controls.Add(this.m_lblRestInOldTank);
			this.Controls.Add(this.m_lblOldTank);
			this.Controls.Add(this.m_lblNewTank);
			this.Name = "ProductionSwapTank";
			this.Padding = new System.Windows.Forms.Padding(8);
			this.Size = new System.Drawing.Size(363, 133);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private Label m_lblNewTank;
		private Label m_lblOldTank;
		private Label m_lblRestInOldTank;
		private TextBox m_txtNewTank;
		private TextBox m_txtOldTank;
		private NumericEdit m_txtRestQuantity;
		private Button m_btnOk;
		private Button m_btnCancel;
		private Label m_lblRestUom2InOldTank;
		private NumericEdit m_txtRestQuantityUom2;
		/// <summary>
		/// Plain WinForms labels with no localisation key; InitData fills them with the unit texts.
		/// </summary>
		private System.Windows.Forms.Label m_lblUom;
		private System.Windows.Forms.Label m_lblUom2;
	}
}
