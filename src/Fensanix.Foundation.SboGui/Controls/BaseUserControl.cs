using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.CommonUI;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.WinGui.Sbo;
using ComboBox = Fensanix.Foundation.WinGui.Sbo.ComboBox;
using Label = Fensanix.Foundation.WinGui.Sbo.Label;
using TextBox = Fensanix.Foundation.WinGui.Sbo.TextBox;
using UserControl = System.Windows.Forms.UserControl;
using Fensanix.Foundation.Globalization;

namespace Fensanix.Foundation.SboGui.Controls
{
	/// <summary>
	/// Base .NET control used for docking into SAP B1 forms
	/// </summary>
	public class BaseUserControl : UserControl
	{
		#region Fields

		private IShowFormProvider m_showFormProvider = null;

		private Localizer m_localizer;

		/// <summary>
		/// Parent sbo connector object.
		/// </summary>
		protected SboAddOn m_sboAddOn;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private TordeniaDictionary<string, TextBox> m_testerComboSelectionTextBoxes = new TordeniaDictionary<string, TextBox>();
		private TordeniaDictionary<string, WinGui.Sbo.ComboBox> m_testerComboSelectionComboBoxes = new TordeniaDictionary<string, WinGui.Sbo.ComboBox>();

		#endregion Fields

		#region Properties

		/// <summary>
		/// Gets a value indicating whether this control is resizable.
		/// </summary>
		/// <value><c>true</c> if resizable; otherwise, <c>false</c>.</value>
		public virtual bool IsResizable
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets or sets the show form provider.
		/// </summary>
		/// <value>
		/// The show form provider.
		/// </value>
		[Browsable(false)]
		public virtual IShowFormProvider ShowFormProvider
		{
			get
			{
				return m_showFormProvider;
			}

			set
			{
				m_showFormProvider = value;
			}
		}

		/// <summary>
		/// this way it is possible to set a Controls (BaseUserContrlol class instances) localizer and all of its child controls would be localized
		/// </summary>
		public virtual Localizer ScreenLocalizer
		{
			get
			{
				return m_localizer;
			}
			set
			{
				m_localizer = value;
				// The localizer is pushed only to direct children that are BaseUserControl. Each
				// such child's setter then passes it on to its own children. Children nested in
				// other containers are not reached. Setting null stores null here but leaves
				// children with their current localizer.
				if (m_localizer != null)
				{
					foreach (System.Windows.Forms.Control ctr in this.Controls)
					{
						if (ctr is BaseUserControl)
						{
														((BaseUserControl)ctr).ScreenLocalizer = m_localizer;
						}
					}
				}
			}
		}
		#endregion Properties

		/// <summary>
		/// Occurs when [dialog result changed].
		/// </summary>
		public event EventHandler<DialogResultChangedEventArgs> DialogResultChanged;

		/// <summary>
		/// Occurs when [user control changed].
		/// </summary>
		public event EventHandler<EventArgs> UserControlChanged;

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseUserControl"/> class.
		/// </summary>
		public BaseUserControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Creates the fields for tester.
		/// </summary>
		/// <param name="baseControl">The base control.</param>
		protected void CreateFieldsForComboBoxTesting(System.Windows.Forms.Control baseControl)
		{
			// The tester helpers are created only while the script runner process, or its vshost
			// variant, is running. Otherwise the method returns without touching any control.
			Process[] proc = Process.GetProcessesByName("Fensanix.Tester.ScriptRunnerUI");
			if (proc == null || proc.Length == 0)
			{
				proc = Process.GetProcessesByName("Fensanix.Tester.ScriptRunnerUI.vshost");
				if (proc == null || proc.Length == 0)
				{
					return;
				}
			}
			// Recurses into every child. A combo's linked label is looked up only among the
			// controls of the same container as the combo.
			foreach (System.Windows.Forms.Control ctrl in baseControl.Controls)
			{
				if (ctrl is WinGui.Sbo.ComboBox)
				{
					WinGui.Sbo.ComboBox combo_box = (WinGui.Sbo.ComboBox)ctrl;
					if (!string.IsNullOrEmpty(combo_box.LinkedLabelID))
					{
						foreach (System.Windows.Forms.Control lbl in baseControl.Controls)
						{
							if (lbl.Name == combo_box.LinkedLabelID && lbl is Label)
							{
								Label label = (Label)lbl;
								TextBox text_box = new TextBox();
								// The helper box is tiny, disabled and hidden. It sits just left
								// of the combo and appears only when its label is clicked.
								text_box.Font = new Font("Microsoft Sans Serif", 1.5f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
								text_box.Location = new Point(combo_box.Location.X - 2, combo_box.Location.Y);
								text_box.Name = combo_box.Name + "_TesterComboSelection";
								text_box.Size = new Size(1, 10);
								text_box.Enabled = false;
								text_box.Visible = false;
								text_box.Multiline = false;
								text_box.KeyDown += new KeyEventHandler(ComboBoxSelectionTextBoxKeyDownHandler);
								text_box.AcceptsReturn = true;
								label.Parent.Controls.Add(text_box);

								// The text box is keyed by label name and the combo by text box
								// name. This lets a label click find the box and the Enter key
								// find the combo.
								m_testerComboSelectionTextBoxes.Add(label.Name, text_box);
								m_testerComboSelectionComboBoxes.Add(text_box.Name, combo_box);

								// A click on the label reveals the helper box, and Enter in that
								// box selects the matching combo item.
								label.Click += new EventHandler(LabelClickHandler);
							}
						}
					}
				}
				CreateFieldsForComboBoxTesting(ctrl);
			}
		}

		private void ComboBoxSelectionTextBoxKeyDownHandler(object sender, KeyEventArgs e)
		{
			// Only Enter acts; any other key leaves the box open for more typing.
			if (e.KeyCode != Keys.Return)
			{
				return;
			}

			if (!(sender is TextBox))
			{
				return;
			}

			TextBox text_box = (TextBox)sender;

			if (m_testerComboSelectionComboBoxes.ContainsKey(text_box.Name))
			{
				WinGui.Sbo.ComboBox combo_box = m_testerComboSelectionComboBoxes[text_box.Name];
				string itemToSelect = text_box.Text;

				// Empty text selects nothing, but the box is still hidden below.
				if (!string.IsNullOrEmpty(itemToSelect))
				{
					foreach (object item in combo_box.Items)
					{
						if (item is ComboBoxItemCodeName)
						{
							ComboBoxItemCodeName it = (ComboBoxItemCodeName)item;
							// Code/name items match on exact Code or Name text. Key items match
							// only when the text parses as an int equal to Key. The first match
							// wins, and the committed-selection event is raised so listeners react
							// as to a user choice.
							if (it.Code == itemToSelect || it.Name == itemToSelect)
							{
								combo_box.SelectedItem = item;
								combo_box.RaiseSelectionChangeCommitted();
								break;
							}
						}
						else if (item is ComboBoxItemKeyName)
						{
							ComboBoxItemKeyName it = (ComboBoxItemKeyName)item;
							int key;
							if (int.TryParse(itemToSelect, out key) && it.Key == key)
							{
								combo_box.SelectedItem = item;
								combo_box.RaiseSelectionChangeCommitted();
								break;
							}
						}
					}
				}
			}

			// The box is hidden and cleared whether or not an item matched.
			text_box.Enabled = false;
			text_box.Visible = false;
			text_box.Text = null;
		}

		private void LabelClickHandler(object sender, EventArgs e)
		{
			if (!(sender is Label))
			{
				return;
			}

			Label label = (Label)sender;
			if (m_testerComboSelectionTextBoxes.ContainsKey(label.Name))
			{
				System.Windows.Forms.Control text_box = m_testerComboSelectionTextBoxes[label.Name];
				text_box.Enabled = true;
				text_box.Visible = true;
				// Cleared on every open so earlier input is never resubmitted.
				text_box.Text = null;
				text_box.BringToFront();
			}
		}

		/// <summary>
		/// Occurs when [dialog result changed].
		/// </summary>
		/// <param name="result">The result.</param>
		protected void OnDialogResultChanged(DialogResult result)
		{
			if (this.DialogResultChanged != null)
			{
				DialogResultChanged(this, new DialogResultChangedEventArgs(result));
			}
		}

		/// <summary>
		/// Occurs when [show user form].
		/// </summary>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected void OnShowUserForm(SboShowUserFormEventArgs e)
		{
			// Without a provider the show request is dropped silently.
			if (this.m_showFormProvider != null)
			{
				this.m_showFormProvider.ShowUserForm(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="E:UserControlChanged"/> event.
		/// </summary>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected virtual void OnUserControlChanged(EventArgs e)
		{
			if (this.UserControlChanged != null)
			{
				this.UserControlChanged(this, e);
			}
		}

		/// <summary>
		/// Loads the data.
		/// </summary>
		/// <param name="connection">The connection.</param>
		public virtual void LoadData(TordeniaDbConnection connection)
		{
		}

		/// <summary>
		/// Validates the data.
		/// </summary>
		/// <param name="connection">The connection.</param>
		public virtual void ValidateData(TordeniaDbConnection connection)
		{
		}

		/// <summary>
		/// Saves the data.
		/// </summary>
		/// <param name="connection">The connection.</param>
		public virtual void SaveData(TordeniaDbConnection connection)
		{
		}

		/// <summary>
		/// Gets the parent form as Fensanix.Foundation.WinGui.Sbo.Form
		/// </summary>
		protected Fensanix.Foundation.WinGui.Sbo.Form ParentFormAsFensanixWinGuiForm
		{
			get
			{
				// Throws when the control sits on any other form type or on no form at all.
				if (!(this.ParentForm is Fensanix.Foundation.WinGui.Sbo.Form))
				{
					throw new FensanixException("ParentForm is not of type Fensanix.Foundation.WinGui.Sbo.Form");
				}

				return this.ParentForm as Fensanix.Foundation.WinGui.Sbo.Form;
			}
		}

		/// <summary>
		/// Parent sbo connector object.
		/// </summary>
		public SboAddOn SboAddOn
		{
			get
			{
				return m_sboAddOn;
			}
			set
			{
				m_sboAddOn = value;
			}
		}

		/// <summary>
		/// Does the minimize if needed.
		/// </summary>
		protected void DoMinimizeIfNeeded()
		{
			// Minimizes when there is no add-on or embedding is disabled. ParentForm must not be
			// null here.
			if (m_sboAddOn == null || !m_sboAddOn.IsDotNetFormEmbeddingEnabled)
			{
				ParentForm.WindowState = FormWindowState.Minimized;
			}
		}

		#region change backcolor methods

		private void BaseUserControl_BackColorChanged(object sender, EventArgs e)
		{
			// Runs on every BackColorChanged of this control and recolours descendants to match.
			ChangeBackColor(this, 0);
		}

		private void ChangeBackColor(System.Windows.Forms.Control ctrl, int depth)
		{
			// Recursion stops ten levels below this control. A Transparent back colour here skips
			// recolouring altogether.
			if (depth > 10 || this.BackColor == Color.Transparent) //hack for a custom grid
				return;

			depth++;

			foreach (System.Windows.Forms.Control child in ctrl.Controls)
			{
				// Only children still on the default Control colour or White take the new colour;
				// explicitly coloured children keep theirs. Recursion continues through them
				// either way.
				if (child.BackColor == SystemColors.Control || child.BackColor == Color.White)
					child.BackColor = this.BackColor;
				ChangeBackColor(child, depth);
			}
		}
		#endregion

		#region IDisposable Members

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be 
		/// disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion IDisposable Members

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // BaseUserControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "BaseUserControl";
            this.BackColorChanged += new System.EventHandler(this.BaseUserControl_BackColorChanged);
            this.ResumeLayout(false);

		}
		#endregion Component Designer generated code
	}
}
