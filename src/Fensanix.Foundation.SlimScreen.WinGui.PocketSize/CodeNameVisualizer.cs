using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	/// <summary>
	/// Represents visulatization element used for presenting code and name info.
	/// </summary>
	public partial class CodeNameVisualizer : VisualizerBase, ISupportInitialize
	{
		private string m_code;
		private string m_name;

		/// <summary>
		/// Creates new instance of <see cref="CodeNameVisualizer"/> class.
		/// </summary>
		public CodeNameVisualizer()
		{
		}

		/// <summary>
		/// Initializes CodeNameVisualizer.
		/// </summary>
		protected override void Init()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gets or sets code.
		/// </summary>
		public string CodeValue
		{
			get { return m_code; }
			// The label is not refreshed here; it changes only in EndInit.
			set
			{
				m_code = value;
			}
		}

		/// <summary>
		/// Gets or sets name.
		/// </summary>
		public string NameValue
		{
			get { return m_name; }
			set
			{
				m_name = value;
			}
		}

		/// <summary>
		/// Signals the object that initialization is starting.
		/// </summary>
		public void BeginInit()
		{
		}

		/// <summary>
		/// Signals the object that initialization is complete.
		/// </summary>
		public void EndInit()
		{
			// Name and code must be set before this call. Null values show as empty, e.g. "Pallet"
			// and "P1" give "Pallet (P1)", while both null give " ()".
			this.m_lblDescription.Text = string.Format("{0} ({1})", this.m_name, this.m_code);
		}

		/// <summary>
		/// Description label text is loaded in <see cref="EndInit"/>.
		/// </summary>
		protected override void LoadLabelText()
		{
		}
	}
}
