/*
 * Lists and edits the parameter values stored for one property code. SetData supplies the
 * extension and property codes. LoadBOs then fills the grid's binding list with that property's
 * values and the combo box with the extension's parameters. Selecting a grid row copies that row's
 * value and parameter into the text box and combo box. CopyInputData writes the inputs back into a
 * business object.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
	public partial class ParameterValueControl : BaseListUserControl
	{
		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbParameter;

		private Fensanix.Foundation.WinGui.Sbo.Label m_lblValue;

		private Fensanix.Foundation.WinGui.Sbo.Label m_lblInformation;

		private string m_extensionCode;

		private string m_propertyCode;

		private Fensanix.Foundation.WinGui.Sbo.DataGridView m_grdParameterValues;

		private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtValue;

		private Fensanix.Foundation.WinGui.Sbo.Label m_lblParameter;

		private DataGridViewTextBoxColumn internalKeyDataGridViewTextBoxColumn;

		private DataGridViewTextBoxColumn PropertyCode;

		private DataGridViewTextBoxColumn ExtensionParameterCode;

		private DataGridViewTextBoxColumn ParameterValue;

		public ParameterValueControl()
		{
			this.InitializeComponent();
			base.BusinessObjectType = typeof(TordeniaParameterValue);
		}

		protected override void LoadExtraData(TordeniaDbConnection connection)
		{
		}

		private void LoadComboParameters(TordeniaDbConnection connection)
		{
			// Cleared first so that each reload replaces the entries instead of appending them.
			this.m_cmbParameter.Items.Clear();
			TordeniaExtensionParameterProvider provider = new TordeniaExtensionParameterProvider(connection);
			// The recordset is read forward until EoF, adding one code/name item per row; the
			// using block disposes it afterwards.
			using (ISboRecordset parameters = provider.GetParameters(this.m_extensionCode))
			{
				while (!parameters.EoF)
				{
					this.m_cmbParameter.Items.Add(new Fensanix.Foundation.CommonUI.ComboBoxItemCodeName(parameters.GetTypedValue<string>("Code"), parameters.GetTypedValue<string>("Name")));
					parameters.MoveNext();
				}
			}
		}

		protected override void RefreshGrid()
		{
			this.m_grdParameterValues.Refresh();
		}

		protected override void LoadBOs(TordeniaDbConnection connection)
		{
			TordeniaParameterValueProvider provider = new TordeniaParameterValueProvider(connection);
			Collection<TordeniaParameterValue> input = provider.GetParameterValues(this.m_propertyCode, false, true);
			// The fetched values are wrapped in a BindingList, and the combo box is refilled on
			// each load.
			this.BindingListBO = new BindingList<TordeniaParameterValue>(input);
			this.LoadComboParameters(connection);
		}

		protected override void LoadDetailsBO(SboBusinessObject bo)
		{
			// bo must be a TordeniaParameterValue.
			TordeniaParameterValue parameterValue = bo as TordeniaParameterValue;
			this.m_txtValue.Text = parameterValue.ParameterValue;
			// Selects the combo box item whose code equals the value's parameter code.
			ComboBoxHelper.SetSelectedIndexComboBoxItemCodeName(parameterValue.ParameterCode, this.m_cmbParameter);
		}

		/// <summary>
		/// Takes the value text and the selected parameter code from the inputs, and the property
		/// code from SetData; always returns true.
		/// </summary>
		protected override bool CopyInputData(SboBusinessObject bo)
		{
			(bo as TordeniaParameterValue).ParameterValue = this.m_txtValue.Text;
			(bo as TordeniaParameterValue).ParameterCode = ComboBoxHelper.GetCodeSelectedComboBoxItem(this.m_cmbParameter);
			(bo as TordeniaParameterValue).PropertyCode = this.m_propertyCode;
			return true;
		}

		private void m_grdParameterValues_SelectionChanged(object sender, EventArgs e)
		{
			base.GridSelectionChanged(sender, e);
		}

		/// <summary>
		/// Both codes are only stored here, so this must run before LoadBOs, which reads them.
		/// </summary>
		public void SetData(string extensionCode, string propertyCode)
		{
			this.m_extensionCode = extensionCode;
			this.m_propertyCode = propertyCode;
		}
	}
}
