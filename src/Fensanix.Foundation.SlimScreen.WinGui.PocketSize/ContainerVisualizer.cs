using System;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	/// <summary>
	/// Represents visulatization element used for presenting container names.
	/// </summary>
	public partial class ContainerVisualizer : VisualizerBase
	{
		private string m_containerDescription;
		private int m_docEntry;
		private string m_containerCode;
		private DateTime m_eta;

		/// <summary>
		/// Initializes a new instance of <see cref="ContainerVisualizer"/> class.
		/// </summary>
		public ContainerVisualizer()
		{
		}

		/// <summary>
		/// Initializes ContainerVisualizer.
		/// </summary>
		protected override void Init()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gets or sets container description.
		/// </summary>
		public string ContainerDescription
		{
			get
			{
				return m_containerDescription;
			}
			set
			{
				m_containerDescription = value;
				// Every setter rewrites all four labels, so this needs Init to have created them
				// first.
				LoadLabelText();
			}
		}

		/// <summary>
		/// Gets or sets container doc entry.
		/// </summary>
		public int DocEntry
		{
			get
			{
				return m_docEntry;
			}
			set
			{
				m_docEntry = value;
				LoadLabelText();
			}
		}

		/// <summary>
		/// Gets or sets container code.
		/// </summary>
		public string ContainerCode
		{
			get
			{
				return m_containerCode;
			}
			set
			{
				m_containerCode = value;
				LoadLabelText();
			}
		}

		/// <summary>
		/// Gets or sets estimated time of arrival.
		/// </summary>
		public DateTime ETA
		{
			get
			{
				return m_eta;
			}
			set
			{
				m_eta = value;
				LoadLabelText();
			}
		}

		/// <summary>
		/// Loads description label text.
		/// </summary>
		protected override void LoadLabelText()
		{
			this.m_lblContainerDescription.Text = m_containerDescription;
			// The short date follows the current culture. An unset value shows DateTime.MinValue,
			// i.e. year 1.
			this.m_lblEta.Text = m_eta.ToShortDateString();
			// An unset value shows "0".
			this.m_lblDocEntry.Text = m_docEntry.ToString();
			this.m_lblContainerCode.Text = m_containerCode;
		}
	}
}
