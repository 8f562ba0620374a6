/*
 * Launches Visual Studio on solution files picked in a two-tab dialog. The Scan tab starts one
 * devenv process per checked solution under a chosen root, and the WMS tab starts one process for
 * a solution found under trunk, a branch or a custom project of the WMS root. All user choices
 * live in static CBool, CInt and string lists, so the parameterless constructor has to run first
 * to seed them; after that PerformSettings can restore saved values and GetSettings can read them
 * back. The display constructor only keeps its arguments, and the Shown handler pushes the static
 * values into the controls, builds the solution maps and fills the WMS combos. From then on the
 * checkbox and Visual Studio combo handlers write straight into the static objects, while
 * SetStartButtonEnableOnAnyChecked, tabDev_SelectedIndexChanged and FillSolutionCombo each
 * recompute whether the start button is enabled.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using RadioButton = System.Windows.Forms.RadioButton;
using TabPage = System.Windows.Forms.TabPage;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
	/// <summary>
	/// Form that starts Visual Studio on chosen solutions, either the Scan sources (first tab) or
	/// the WMS sources (second tab). User choices are kept in static fields, so they outlive a
	/// single form instance and are saved and restored through IFormSettingsBackup.
	/// </summary>
	public class VisualStudioStarterForm : Fensanix.Foundation.WinGui.Sbo.Form, IFormSettingsBackup
	{
		/// <summary>
		/// Returns what the read-only root text box shows, not m_scanDevRoot. Shown copies the
		/// constructor argument into the box, and m_btnSetRoot_Click can later replace it with a
		/// folder that contains BxFramework.
		/// </summary>
		public string ScanDevRoot
		{
			get
			{
				return this.m_tbRoot.Text;
			}
		}

		/// <summary>
		/// This constructor never calls InitializeComponent. It only finds the installed Visual
		/// Studio versions and seeds the static settings. The defaults are rebuilt only while the
		/// lists are missing or shorter than BOOL_COUNT (10) and INT_COUNT (3), so values restored
		/// by PerformSettings survive later instances.
		/// </summary>
		public VisualStudioStarterForm()
		{
			// Runs before the seeding check and fills the static Visual Studio lists only on its
			// first call in the process.
			this.SearchVisualStudioVersions();
			// If PerformSettings is called before this block has ever run, the lists are still
			// empty, its copy loops stop at index 0, and nothing but location and size is
			// restored.
			if (VisualStudioStarterForm.s_bxFramework == null || VisualStudioStarterForm.s_boolAttributes.Count < 10 || VisualStudioStarterForm.s_intAttributes.Count < 3)
			{
				VisualStudioStarterForm.s_bxFramework = new Fensanix.Foundation.CBool(false);
				VisualStudioStarterForm.s_bxMobileLMS = new Fensanix.Foundation.CBool(false);
				VisualStudioStarterForm.s_bxMobileClientLibraries = new Fensanix.Foundation.CBool(false);
				VisualStudioStarterForm.s_bxServiceBroker = new Fensanix.Foundation.CBool(true);
				VisualStudioStarterForm.s_bxMobileLMSServer = new Fensanix.Foundation.CBool(false);
				VisualStudioStarterForm.s_scan = new Fensanix.Foundation.CBool(false);
				VisualStudioStarterForm.s_bxMobileWMS = new Fensanix.Foundation.CBool(false);
				VisualStudioStarterForm.s_2008bxMobileClientLibraries = new Fensanix.Foundation.CBool(false);
				VisualStudioStarterForm.s_2008bxMobileLMSClient = new Fensanix.Foundation.CBool(false);
				VisualStudioStarterForm.s_noVs2008 = new Fensanix.Foundation.CBool(false);
				// The order of s_boolAttributes is the persisted layout. It must match the
				// checkbox list in ScanDevStarterForm_Shown index for index, e.g. index 8 is WMS
				// API and index 9 is "no VS2008". Reordering either list mixes up stored settings.
				VisualStudioStarterForm.s_boolAttributes.Clear();
				VisualStudioStarterForm.s_boolAttributes.Add(VisualStudioStarterForm.s_bxFramework);
				VisualStudioStarterForm.s_boolAttributes.Add(VisualStudioStarterForm.s_bxMobileLMS);
				VisualStudioStarterForm.s_boolAttributes.Add(VisualStudioStarterForm.s_bxMobileClientLibraries);
				VisualStudioStarterForm.s_boolAttributes.Add(VisualStudioStarterForm.s_bxServiceBroker);
				VisualStudioStarterForm.s_boolAttributes.Add(VisualStudioStarterForm.s_bxMobileLMSServer);
				VisualStudioStarterForm.s_boolAttributes.Add(VisualStudioStarterForm.s_scan);
				VisualStudioStarterForm.s_boolAttributes.Add(VisualStudioStarterForm.s_2008bxMobileClientLibraries);
				VisualStudioStarterForm.s_boolAttributes.Add(VisualStudioStarterForm.s_2008bxMobileLMSClient);
				VisualStudioStarterForm.s_boolAttributes.Add(VisualStudioStarterForm.s_bxMobileWMS);
				VisualStudioStarterForm.s_boolAttributes.Add(VisualStudioStarterForm.s_noVs2008);
				// Index 0 is the first entry of s_VsList, which is the first Visual Studio found
				// under Program Files, or an x86 one if none was found there.
				VisualStudioStarterForm.s_scanSelectedVS = new Fensanix.Foundation.CInt(0, null, null);
				VisualStudioStarterForm.s_wmsSelectedVS = new Fensanix.Foundation.CInt(0, null, null);
				// Holds the WMS source kind that m_btnStartVs_Click writes: 0 for trunk, 1 for
				// branch, 2 for custom project.
				VisualStudioStarterForm.s_wmsBranch = new Fensanix.Foundation.CInt(0, null, null);
				VisualStudioStarterForm.s_intAttributes.Clear();
				VisualStudioStarterForm.s_intAttributes.Add(VisualStudioStarterForm.s_scanSelectedVS);
				VisualStudioStarterForm.s_intAttributes.Add(VisualStudioStarterForm.s_wmsSelectedVS);
				VisualStudioStarterForm.s_intAttributes.Add(VisualStudioStarterForm.s_wmsBranch);
				// String slots: 0 is the selected branch, 1 is the selected custom project, 2 is
				// the last solution name.
				VisualStudioStarterForm.s_stringAttributes.Clear();
				// These three empty strings are the defaults that m_btnStartVs_Click pads back to
				// if a restored list ever holds fewer.
				VisualStudioStarterForm.s_stringAttributes.Add(string.Empty);
				VisualStudioStarterForm.s_stringAttributes.Add(string.Empty);
				VisualStudioStarterForm.s_stringAttributes.Add(string.Empty);
			}
		}

		/// <summary>
		/// Constructor used for display. The static settings are expected to have been seeded
		/// already by the parameterless constructor or PerformSettings. A StartMode above Scan
		/// opens on the WMS tab.
		/// </summary>
		public VisualStudioStarterForm(StartMode sm, string scanDevRoot, string wmsDevRoot, string branchOrProject = null, string cpBranch = null)
		{
			// InitializeComponent wires the CheckedChanged and SelectedIndexChanged handlers and
			// attaches the Shown handler, so every value set later in Shown runs through those
			// handlers.
			this.InitializeComponent();
			// The StartMode decides the opening tab and, together with m_branchOrProject, which
			// WMS radio button is preselected.
			this.m_startEnv = sm;
			this.m_scanDevRoot = scanDevRoot;
			this.m_wmsDevRoot = wmsDevRoot;
			this.m_branchOrProject = branchOrProject;
			this.m_cpBranch = cpBranch;
		}

		/// <summary>
		/// Pushes the stored settings into the controls. m_startMode is true during this, so the
		/// change handlers do not write values back or toggle the start button halfway through.
		/// </summary>
		private void ScanDevStarterForm_Shown(object sender, EventArgs e)
		{
			// Starts as true and is ANDed with each stored flag, so a single false flag leaves All
			// unchecked.
			bool allStoredChecked = true;
			List<Fensanix.Foundation.WinGui.Sbo.CheckBox> checkBoxes = new List<Fensanix.Foundation.WinGui.Sbo.CheckBox>
			{
				this.m_chbBxFramework,
				this.m_chbBxAddOn,
				this.m_chbBxMobileFramework,
				this.m_chbServiceBroker,
				this.m_chbLmsServer,
				this.m_chbScan,
				this.m_chbMobileClentLib,
				this.m_chbMobileLmsClient,
				this.m_chbMobileWms,
				this.m_chbNoVs2008
			};
			for (int i = 0; i < checkBoxes.Count; i++)
			{
				// Guards against a stored list shorter than the ten checkboxes, which happens when
				// the seeding block has not run.
				if (i >= VisualStudioStarterForm.s_boolAttributes.Count)
				{
					break;
				}
				// Setting Checked fires the CheckedChanged handlers, which store the same value
				// again.
				checkBoxes[i].Checked = VisualStudioStarterForm.s_boolAttributes[i];
				// "All" ends up checked only when all ten stored flags are true, including "no
				// VS2008", even though the All box itself does not toggle that one.
				allStoredChecked = (allStoredChecked && VisualStudioStarterForm.s_boolAttributes[i]);
			}
			// Maps each Scan checkbox to a solution path relative to the Scan root.
			// m_btnStartVs_Click reads these maps, so they exist only after Shown has run.
			this.m_newVsSolutions.Add(this.m_chbBxFramework, "BxFramework\\BXFramework.sln");
			this.m_newVsSolutions.Add(this.m_chbBxAddOn, "BxMobileLMSAddon\\BxMobileLMS.sln");
			this.m_newVsSolutions.Add(this.m_chbBxMobileFramework, "BxMobileFramework\\BXMobileClient\\BxMobileClientLibraries.WinForm.sln");
			this.m_newVsSolutions.Add(this.m_chbServiceBroker, "BxMobileFramework\\BXServiceBroker\\BxServiceBroker.sln");
			this.m_newVsSolutions.Add(this.m_chbLmsServer, "BxMobileLMS\\BXMobileLMS\\BXMobileLMSServer.sln");
			this.m_newVsSolutions.Add(this.m_chbScan, "Scan\\MobileApp\\Scan.sln");
			this.m_newVsSolutions.Add(this.m_chbMobileWms, "WMSServer\\WMSServer\\WMSServer.sln");
			// These two solutions open in VS 2008, or as their "_4" variant in the selected Visual
			// Studio when "no VS2008" is checked.
			this.m_Vs2008Solutions.Add(this.m_chbMobileClentLib, "BxMobileFramework\\BXMobileClient\\BXMobileClientLibraries.WM6.sln");
			this.m_Vs2008Solutions.Add(this.m_chbMobileLmsClient, "BxMobileLMS\\BXMobileLMS\\BXMobileLMSClient.sln");
			// From here the Visual Studio combo handlers do not store indices while the saved ones
			// are being applied.
			this.m_startMode = true;
			// The WMS combo gets a copy of the list, not the same object. In WinForms, binding two
			// combos to one list object shares a single position through the form's
			// BindingContext, so selecting in one combo would move the other.
			this.m_cmbVisualStudioScan.DataSource = VisualStudioStarterForm.s_VsList;
			// The stored index is only a position in s_VsList. If the installed versions change,
			// it can select a different Visual Studio or be skipped when it is out of range.
			if (VisualStudioStarterForm.s_scanSelectedVS < this.m_cmbVisualStudioScan.Items.Count)
			{
				// The SelectedIndexChanged handler runs but stores nothing, because m_startMode is
				// true.
				this.m_cmbVisualStudioScan.SelectedIndex = VisualStudioStarterForm.s_scanSelectedVS;
			}
			this.m_cmbVisualStudioWms.DataSource = new List<string>(VisualStudioStarterForm.s_VsList);
			if (VisualStudioStarterForm.s_wmsSelectedVS < this.m_cmbVisualStudioWms.Items.Count)
			{
				this.m_cmbVisualStudioWms.SelectedIndex = VisualStudioStarterForm.s_wmsSelectedVS;
			}
			// No BxFramework check is made on this value; only the folder dialog validates a root.
			this.m_tbRoot.Text = this.m_scanDevRoot;
			if (allStoredChecked)
			{
				// m_chbAll_CheckedChanged sets every solution box again and ends by setting
				// m_startMode to false, so the rest of this method then runs with the flag
				// cleared.
				this.m_chbAll.Checked = true;
			}
			// Any StartMode after Scan means a WMS start, so the WMS tab is shown. For Scan
			// without a WMS root, the WMS tab is disabled.
			if (this.m_startEnv > StartMode.Scan)
			{
				this.tabDev.SelectedTab = this.tabDev.TabPages[1];
			}
			else if (string.IsNullOrEmpty(this.m_wmsDevRoot))
			{
				// With the WMS tab disabled, tabDev_SelectedIndexChanged keeps the start button
				// off whenever that tab is selected.
				this.tabPageWms.Enabled = false;
			}
			// The lists are scanned only while empty. Once filled, they are reused by later form
			// instances, even if those get another WMS root or the folders on disk change.
			if (VisualStudioStarterForm.s_branches == null || VisualStudioStarterForm.s_branches.Count == 0)
			{
				this.FillBranchAndCpCombos();
			}
			if (!string.IsNullOrEmpty(this.m_wmsDevRoot))
			{
				// The trunk choice is offered only when the trunk's src\Logex folder exists.
				this.m_rbTrunk.Enabled = Directory.Exists(Path.Combine(this.m_wmsDevRoot, "PNG\\trunk\\src\\Logex"));
				// s_branches is filled here only when m_wmsDevRoot is set, because
				// FillBranchAndCpCombos returns early otherwise.
				this.m_rbBranch.Enabled = (VisualStudioStarterForm.s_branches.Count > 0);
				this.m_rbCustomProject.Enabled = (VisualStudioStarterForm.s_customProjects.Count > 0);
				// Binding a non-empty list can select its first item and fire the combo's handler,
				// which refills the solution combo. The radio button chosen below fills it again,
				// so the last fill decides the list.
				this.m_cmbBranch.DataSource = VisualStudioStarterForm.s_branches;
				this.m_cmbCustomProject.DataSource = VisualStudioStarterForm.s_customProjects;
				// An explicit branch or project name from the caller takes precedence over the
				// stored choice.
				if (!string.IsNullOrEmpty(this.m_branchOrProject))
				{
					// Only WmsBranch goes to the branch list; any other StartMode given with a
					// name, WmsTrunk included, is treated as a custom project.
					if (this.m_startEnv == StartMode.WmsBranch)
					{
						// Checking the radio button fills the solution combo for the branch the
						// combo currently shows. Selecting the matching branch below then fills it
						// again.
						this.m_rbBranch.Checked = true;
						if (!string.IsNullOrEmpty(this.m_branchOrProject))
						{
							foreach (string branch in VisualStudioStarterForm.s_branches)
							{
								// The match is exact and case-sensitive. If no branch matches, the
								// combo keeps the item it already shows.
								if (branch == this.m_branchOrProject)
								{
									this.m_cmbBranch.SelectedItem = branch;
									break;
								}
							}
						}
					}
					else
					{
						this.m_rbCustomProject.Checked = true;
						if (!string.IsNullOrEmpty(this.m_branchOrProject))
						{
							foreach (string customProject in VisualStudioStarterForm.s_customProjects)
							{
								// A custom project can be listed as the bare name or as "name -
								// branchname", so both forms are matched.
								if (customProject == this.m_branchOrProject || customProject == this.m_branchOrProject + " - " + this.m_cpBranch)
								{
									this.m_cmbCustomProject.SelectedItem = customProject;
									break;
								}
							}
						}
					}
				}
				else if (VisualStudioStarterForm.s_wmsBranch == 0 || this.m_startEnv == StartMode.WmsTrunk || VisualStudioStarterForm.s_stringAttributes == null || VisualStudioStarterForm.s_stringAttributes.Count == 0 || string.IsNullOrEmpty(VisualStudioStarterForm.s_stringAttributes[0]))
				{
					this.m_rbTrunk.Checked = true;
				}
				else if (VisualStudioStarterForm.s_wmsBranch == 1 || this.m_startEnv == StartMode.WmsBranch)
				{
					this.m_rbBranch.Checked = true;
					if (VisualStudioStarterForm.s_stringAttributes != null && VisualStudioStarterForm.s_stringAttributes.Count > 0 && !string.IsNullOrEmpty(VisualStudioStarterForm.s_stringAttributes[0]))
					{
						foreach (string branch in VisualStudioStarterForm.s_branches)
						{
							if (branch == VisualStudioStarterForm.s_stringAttributes[0])
							{
								this.m_cmbBranch.SelectedItem = VisualStudioStarterForm.s_stringAttributes[0];
								break;
							}
						}
					}
				}
				else
				{
					// Reached when the stored kind is 2 and neither earlier test matched. Slot 1
					// holds the full combo text, such as "X - branch".
					this.m_rbCustomProject.Checked = true;
					if (VisualStudioStarterForm.s_stringAttributes != null && VisualStudioStarterForm.s_stringAttributes.Count > 1 && !string.IsNullOrEmpty(VisualStudioStarterForm.s_stringAttributes[1]))
					{
						foreach (string customProject in VisualStudioStarterForm.s_customProjects)
						{
							if (customProject == VisualStudioStarterForm.s_stringAttributes[1])
							{
								this.m_cmbCustomProject.SelectedItem = VisualStudioStarterForm.s_stringAttributes[1];
								break;
							}
						}
					}
				}
			}
			this.m_startMode = false;
			// Called by hand because the initial tab selection raises no change event. It fixes
			// the start button state for the tab shown.
			this.tabDev_SelectedIndexChanged(null, null);
			// Sets the title once after setup, because the combo handler skipped it while
			// m_startMode was true.
			if (this.m_cmbVisualStudioScan.SelectedItem != null)
			{
				this.m_gbVs2008.Text = (this.m_chbNoVs2008.Checked ? this.m_cmbVisualStudioScan.SelectedItem.ToString() : "Visual Studio 2008");
			}
		}

		/// <summary>
		/// Rebuilds the cached branch and custom project lists from the WMS root. Insert(0) lists
		/// the branches in reverse of their enumeration order. A project with both trunk and branch
		/// folders gives two entries, "X - trunk" and "X - branch". A project with only trunk is
		/// listed by its bare name, which ProjectDir maps back to X\trunk.
		/// </summary>
		private void FillBranchAndCpCombos()
		{
			// Returning here leaves any lists cached by an earlier call untouched.
			if (string.IsNullOrEmpty(this.m_wmsDevRoot))
			{
				return;
			}
			VisualStudioStarterForm.s_branches = new List<string>();
			if (Directory.Exists(Path.Combine(this.m_wmsDevRoot, "PNG\\branches")))
			{
				// Example: if the folders are enumerated as A, B, C, the list becomes C, B, A.
				foreach (string path in Directory.GetDirectories(Path.Combine(this.m_wmsDevRoot, "PNG\\branches")))
				{
					VisualStudioStarterForm.s_branches.Insert(0, Path.GetFileName(path));
				}
			}
			VisualStudioStarterForm.s_customProjects = new List<string>();
			if (Directory.Exists(Path.Combine(this.m_wmsDevRoot, "Projects")))
			{
				foreach (string projectFolder in Directory.GetDirectories(Path.Combine(this.m_wmsDevRoot, "Projects")))
				{
					// Example: Projects\Foo with both subfolders gives "Foo - trunk" and "Foo -
					// branch", and ProjectDir turns them back into Foo\trunk and Foo\branch. A
					// folder with neither subfolder is not listed.
					if (Directory.Exists(Path.Combine(projectFolder, "trunk")) && Directory.Exists(Path.Combine(projectFolder, "branch")))
					{
						VisualStudioStarterForm.s_customProjects.Add(Path.GetFileName(projectFolder) + " - trunk");
						VisualStudioStarterForm.s_customProjects.Add(Path.GetFileName(projectFolder) + " - branch");
					}
					else if (Directory.Exists(Path.Combine(projectFolder, "trunk")))
					{
						VisualStudioStarterForm.s_customProjects.Add(Path.GetFileName(projectFolder));
					}
					else if (Directory.Exists(Path.Combine(projectFolder, "branch")))
					{
						VisualStudioStarterForm.s_customProjects.Add(Path.GetFileName(projectFolder) + " - branch");
					}
				}
			}
		}

		/// <summary>
		/// Runs once per process, because s_VsList is static and filled only when empty. Only
		/// Professional editions are found. Versions under Program Files are inserted at the front
		/// (reversing their order), x86 ones are appended, and VS 2015 goes last. VS 2008 is kept
		/// apart in s_vs2008 and never appears in the list.
		/// </summary>
		private void SearchVisualStudioVersions()
		{
			// The empty-list test makes later calls no-ops, even if Visual Studio was installed or
			// removed in the meantime.
			if (VisualStudioStarterForm.s_VsList.Count == 0)
			{
				// Only drive C is searched, and only the Professional edition folder inside each
				// version folder is checked.
				string text = "c:\\Program Files\\Microsoft Visual Studio\\";
				if (Directory.Exists(text))
				{
					// Example: version folders 2019 and 2022, enumerated in that order, give the
					// list "Visual Studio 2022", "Visual Studio 2019". The display name is the
					// version folder's name.
					foreach (string folder in Directory.EnumerateDirectories(text))
					{
						string path = Path.Combine(folder, "Professional\\Common7\\IDE\\devenv.exe");
						if (File.Exists(path))
						{
							string name = "Visual Studio " + Path.GetFileName(folder);
							VisualStudioStarterForm.s_VsList.Insert(0, name);
							// s_visualStudios maps the display name to the devenv.exe path that
							// m_btnStartVs_Click launches.
							VisualStudioStarterForm.s_visualStudios.Add(name, path);
						}
					}
				}
				// x86 versions are appended after all the Program Files entries.
				text = "c:\\Program Files (x86)\\Microsoft Visual Studio\\";
				if (Directory.Exists(text))
				{
					foreach (string folder in Directory.EnumerateDirectories(text))
					{
						string path = Path.Combine(folder, "Professional\\Common7\\IDE\\devenv.exe");
						if (File.Exists(path))
						{
							string name = "Visual Studio " + Path.GetFileName(folder);
							VisualStudioStarterForm.s_VsList.Add(name);
							VisualStudioStarterForm.s_visualStudios.Add(name, path);
						}
					}
				}
				// VS 2015 uses its own folder layout, with no edition subfolder, so it is probed
				// at a fixed path.
				text = "c:\\Program Files (x86)\\Microsoft Visual Studio 14.0\\Common7\\IDE\\devenv.exe";
				if (File.Exists(text))
				{
					string key = "Visual Studio 2015";
					VisualStudioStarterForm.s_VsList.Add(key);
					VisualStudioStarterForm.s_visualStudios.Add(key, text);
				}
				// s_vs2008 stays null when this file is missing, and m_btnStartVs_Click checks for
				// that before launching VS 2008.
				text = "c:\\Program Files (x86)\\Microsoft Visual Studio 9.0\\Common7\\IDE\\devenv.exe";
				if (File.Exists(text))
				{
					VisualStudioStarterForm.s_vs2008 = text;
				}
			}
		}

		/// <summary>
		/// The chosen folder is taken only if it contains a BxFramework subfolder; otherwise the
		/// selection is silently ignored.
		/// </summary>
		private void m_btnSetRoot_Click(object sender, EventArgs e)
		{
			// The dialog browses only for existing folders and opens at C:\.
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.Description = "Select the SCAN root directory";
			folderBrowserDialog.ShowNewFolderButton = false;
			folderBrowserDialog.SelectedPath = "C:\\";
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK && Directory.Exists(Path.Combine(folderBrowserDialog.SelectedPath, "BxFramework")))
			{
				this.m_tbRoot.Text = folderBrowserDialog.SelectedPath;
				// Recomputes the start button, which stays disabled for a Scan start while the
				// root is empty.
				this.tabDev_SelectedIndexChanged(null, null);
			}
		}

		/// <summary>
		/// Copies the static lists into plain values for saving. The lists keep their fixed order,
		/// so the index positions carry the meaning.
		/// </summary>
		public ChildForm GetSettings()
		{
			// CBool and CInt turn into plain bool and int values when added here, so the result
			// holds copies that later changes on the form do not affect.
			List<bool> boolAttributes = new List<bool>();
			List<int> intAttributes = new List<int>();
			List<string> stringAttributes = new List<string>();
			foreach (Fensanix.Foundation.CBool cbool in VisualStudioStarterForm.s_boolAttributes)
			{
				boolAttributes.Add(cbool);
			}
			foreach (Fensanix.Foundation.CInt cint in VisualStudioStarterForm.s_intAttributes)
			{
				intAttributes.Add(cint);
			}
			foreach (string item in VisualStudioStarterForm.s_stringAttributes)
			{
				stringAttributes.Add(item);
			}
			// The id must equal the one that PerformSettings accepts, or the saved block is
			// ignored on restore.
			return new ChildForm
			{
				FormId = "ScanDevStarter",
				FormLocation = VisualStudioStarterForm.s_Location,
				FormSize = VisualStudioStarterForm.s_Size,
				BoolAttributes = boolAttributes,
				IntAttributes = intAttributes,
				StringAttributes = stringAttributes
			};
		}

		/// <summary>
		/// Restores only as many entries as the current lists hold; extra stored values are
		/// dropped, and missing ones keep their defaults. The CBool and CInt objects are updated in
		/// place with Set, so the references held in the named static fields stay valid.
		/// </summary>
		public bool PerformSettings(ChildForm child)
		{
			// For a null child or another form's id, it returns false and changes nothing.
			if (child != null && child.FormId == "ScanDevStarter")
			{
				VisualStudioStarterForm.s_Location = child.FormLocation;
				VisualStudioStarterForm.s_Size = child.FormSize;
				if (child.BoolAttributes != null)
				{
					for (int i = 0; i < child.BoolAttributes.Count; i++)
					{
						if (i >= VisualStudioStarterForm.s_boolAttributes.Count)
						{
							break;
						}
						// Set changes the shared object, so the named field and the list entry
						// still refer to the same value.
						VisualStudioStarterForm.s_boolAttributes[i].Set(child.BoolAttributes[i]);
					}
				}
				if (child.IntAttributes != null)
				{
					for (int j = 0; j < child.IntAttributes.Count; j++)
					{
						if (j >= VisualStudioStarterForm.s_intAttributes.Count)
						{
							break;
						}
						VisualStudioStarterForm.s_intAttributes[j].Set(child.IntAttributes[j]);
					}
				}
				if (child.StringAttributes != null)
				{
					for (int k = 0; k < child.StringAttributes.Count; k++)
					{
						if (k >= VisualStudioStarterForm.s_stringAttributes.Count)
						{
							break;
						}
						// Strings are replaced outright, so a stored null can land in a slot;
						// later readers check with IsNullOrEmpty.
						VisualStudioStarterForm.s_stringAttributes[k] = child.StringAttributes[k];
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// The button's DialogResult is OK, so a modal form closes after this handler returns,
		/// including after the early returns.
		/// </summary>
		private void m_btnStartVs_Click(object sender, EventArgs e)
		{
			// The visible tab decides which combo picks the Visual Studio. Its index is mapped to
			// a display name and then to a devenv.exe path.
			string fileName = VisualStudioStarterForm.s_visualStudios[VisualStudioStarterForm.s_VsList[this.tabPageScan.Visible ? this.m_cmbVisualStudioScan.SelectedIndex : this.m_cmbVisualStudioWms.SelectedIndex]];
			// Stays 0 until the first solution file that exists is launched, and then stays at
			// 2000 for both loops.
			int delay = 0;
			if (this.tabPageScan.Visible)
			{
				if (string.IsNullOrEmpty(this.m_tbRoot.Text))
				{
					return;
				}
				foreach (KeyValuePair<Fensanix.Foundation.WinGui.Sbo.CheckBox, string> newVsSolution in this.m_newVsSolutions)
				{
					if (newVsSolution.Key.Checked)
					{
						// Each launch after the first existing solution waits 2000 ms before
						// starting the next instance. Solutions whose file is missing start
						// nothing and add no delay.
						if (delay > 0)
						{
							// This runs on the UI thread, so the form stays unresponsive while it
							// waits. Example: three checked solutions that all exist launch at 0,
							// 2 and 4 seconds.
							Thread.Sleep(delay);
						}
						string solution = Path.Combine(this.m_tbRoot.Text, newVsSolution.Value);
						if (File.Exists(solution))
						{
							delay = 2000;
							// The solution path is quoted so that a root with spaces reaches
							// devenv as one argument.
							Process.Start(fileName, "\"" + solution + "\"");
						}
					}
				}
				// delay carries over from the first loop, so the first VS2008 launch also waits if
				// a newer solution was started before it.
				foreach (KeyValuePair<Fensanix.Foundation.WinGui.Sbo.CheckBox, string> vs2008Solution in this.m_Vs2008Solutions)
				{
					if (vs2008Solution.Key.Checked)
					{
						if (delay > 0)
						{
							Thread.Sleep(delay);
						}
						// With "no VS2008", the "_4" variant of the solution is opened in the
						// selected Visual Studio instead, e.g. "BXMobileLMSClient.sln" becomes
						// "BXMobileLMSClient_4.sln".
						string solution = Path.Combine(this.m_tbRoot.Text, this.m_chbNoVs2008.Checked ? (vs2008Solution.Value.Substring(0, vs2008Solution.Value.Length - 4) + "_4" + ".sln") : vs2008Solution.Value);
						// Without "no VS2008", these solutions are skipped when VS 2008 was not
						// found.
						if (File.Exists(solution) && (this.m_chbNoVs2008.Checked || VisualStudioStarterForm.s_vs2008 != null))
						{
							delay = 2000;
							Process.Start(this.m_chbNoVs2008.Checked ? fileName : VisualStudioStarterForm.s_vs2008, "\"" + solution + "\"");
						}
					}
				}
				return;
			}
			// On the WMS tab, the stored kind and names are updated before launching, so they are
			// saved even if the process fails to start.
			string arguments = string.Empty;
			// Pads the string slots to three entries so the indexed writes below cannot go out of
			// range, since PerformSettings never grows the list.
			while (VisualStudioStarterForm.s_stringAttributes.Count < 3)
			{
				VisualStudioStarterForm.s_stringAttributes.Add(string.Empty);
			}
			if (this.m_rbTrunk.Checked)
			{
				VisualStudioStarterForm.s_wmsBranch.Set(0);
				VisualStudioStarterForm.s_stringAttributes[0] = string.Empty;
				VisualStudioStarterForm.s_stringAttributes[1] = string.Empty;
				// Example: root D:\Dev and solution Main give D:\Dev\PNG\trunk\src\Logex\Main.sln.
				arguments = Path.Combine(this.m_wmsDevRoot, "PNG\\trunk\\src\\Logex", this.m_cmbSolution.SelectedItem.ToString() + ".sln");
			}
			else if (this.m_rbBranch.Checked)
			{
				VisualStudioStarterForm.s_wmsBranch.Set(1);
				VisualStudioStarterForm.s_stringAttributes[0] = this.m_cmbBranch.SelectedItem.ToString();
				VisualStudioStarterForm.s_stringAttributes[1] = string.Empty;
				arguments = Path.Combine(new string[]
				{
					this.m_wmsDevRoot,
					"PNG\\branches",
					this.m_cmbBranch.SelectedItem.ToString(),
					"src\\Logex",
					this.m_cmbSolution.SelectedItem.ToString() + ".sln"
				});
			}
			else
			{
				VisualStudioStarterForm.s_wmsBranch.Set(2);
				VisualStudioStarterForm.s_stringAttributes[0] = string.Empty;
				VisualStudioStarterForm.s_stringAttributes[1] = this.m_cmbCustomProject.SelectedItem.ToString();
				// ProjectDir turns "X - branch" into X\branch, giving
				// root\Projects\X\branch\src\Logex\name.sln.
				arguments = Path.Combine(new string[]
				{
					this.m_wmsDevRoot,
					"Projects",
					this.ProjectDir(this.m_cmbCustomProject.SelectedItem.ToString()),
					"src\\Logex",
					this.m_cmbSolution.SelectedItem.ToString() + ".sln"
				});
			}
			// Stores the solution name so FillSolutionCombo can preselect it next time.
			VisualStudioStarterForm.s_stringAttributes[2] = this.m_cmbSolution.SelectedItem.ToString();
			// A single devenv process is started with no delay.
			Process.Start(fileName, arguments);
		}

		/// <summary>
		/// Outside of setup, stores the index and, in "no VS2008" mode, shows the chosen version as
		/// the group title.
		/// </summary>
		private void m_cmbVisualStudioScan_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!this.m_startMode)
			{
				// Outside Shown, the new index is stored at once and survives Cancel.
				VisualStudioStarterForm.s_scanSelectedVS.Set(this.m_cmbVisualStudioScan.SelectedIndex);
				this.m_gbVs2008.Text = (this.m_chbNoVs2008.Checked ? this.m_cmbVisualStudioScan.SelectedItem.ToString() : "Visual Studio 2008");
			}
		}

		private void m_cmbVisualStudioWms_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!this.m_startMode)
			{
				// Stores the WMS combo's index outside Shown. The WMS combo has no effect on the
				// group title.
				VisualStudioStarterForm.s_wmsSelectedVS.Set(this.m_cmbVisualStudioWms.SelectedIndex);
			}
		}

		/// <summary>
		/// Each checkbox handler writes to its static flag at once, so changes are kept even when
		/// the dialog is cancelled.
		/// </summary>
		private void m_chbBxFramework_CheckedChanged(object sender, EventArgs e)
		{
			VisualStudioStarterForm.s_bxFramework.Set(this.m_chbBxFramework.Checked);
			this.SetStartButtonEnableOnAnyChecked();
		}

		private void m_chbBxAddOn_CheckedChanged(object sender, EventArgs e)
		{
			VisualStudioStarterForm.s_bxMobileLMS.Set(this.m_chbBxAddOn.Checked);
			this.SetStartButtonEnableOnAnyChecked();
		}

		private void m_chbBxMobileFramework_CheckedChanged(object sender, EventArgs e)
		{
			VisualStudioStarterForm.s_bxMobileClientLibraries.Set(this.m_chbBxMobileFramework.Checked);
			this.SetStartButtonEnableOnAnyChecked();
		}

		private void m_chbServiceBroker_CheckedChanged(object sender, EventArgs e)
		{
			VisualStudioStarterForm.s_bxServiceBroker.Set(this.m_chbServiceBroker.Checked);
			this.SetStartButtonEnableOnAnyChecked();
		}

		private void m_chbLmsServer_CheckedChanged(object sender, EventArgs e)
		{
			VisualStudioStarterForm.s_bxMobileLMSServer.Set(this.m_chbLmsServer.Checked);
			this.SetStartButtonEnableOnAnyChecked();
		}

		private void m_chbScan_CheckedChanged(object sender, EventArgs e)
		{
			VisualStudioStarterForm.s_scan.Set(this.m_chbScan.Checked);
			this.SetStartButtonEnableOnAnyChecked();
		}

		private void m_chbMobileWms_CheckedChanged(object sender, EventArgs e)
		{
			VisualStudioStarterForm.s_bxMobileWMS.Set(this.m_chbMobileWms.Checked);
			this.SetStartButtonEnableOnAnyChecked();
		}

		private void m_chbMobileClentLib_CheckedChanged(object sender, EventArgs e)
		{
			VisualStudioStarterForm.s_2008bxMobileClientLibraries.Set(this.m_chbMobileClentLib.Checked);
			this.SetStartButtonEnableOnAnyChecked();
		}

		private void m_chbMobileLmsClient_CheckedChanged(object sender, EventArgs e)
		{
			VisualStudioStarterForm.s_2008bxMobileLMSClient.Set(this.m_chbMobileLmsClient.Checked);
			this.SetStartButtonEnableOnAnyChecked();
		}

		/// <summary>
		/// Sets the nine solution boxes, but not "no VS2008". m_startMode suppresses the button
		/// update for each box, so it is done once at the end.
		/// </summary>
		private void m_chbAll_CheckedChanged(object sender, EventArgs e)
		{
			List<Fensanix.Foundation.WinGui.Sbo.CheckBox> solutionBoxes = new List<Fensanix.Foundation.WinGui.Sbo.CheckBox>
			{
				this.m_chbBxFramework,
				this.m_chbBxAddOn,
				this.m_chbBxMobileFramework,
				this.m_chbServiceBroker,
				this.m_chbLmsServer,
				this.m_chbScan,
				this.m_chbMobileClentLib,
				this.m_chbMobileLmsClient,
				this.m_chbMobileWms
			};
			// Each box's handler still stores its value; only its button update is suppressed.
			this.m_startMode = true;
			for (int i = 0; i < solutionBoxes.Count; i++)
			{
				// Unchecking All unchecks all nine solution boxes, not only the ones All checked.
				solutionBoxes[i].Checked = this.m_chbAll.Checked;
			}
			this.m_startMode = false;
			this.SetStartButtonEnableOnAnyChecked();
		}

		/// <summary>
		/// The start button is enabled if at least one Scan solution is checked. With a Scan start
		/// and no root, it is always disabled.
		/// </summary>
		private void SetStartButtonEnableOnAnyChecked()
		{
			if (this.m_startMode)
			{
				return;
			}
			// For WMS start modes an empty Scan root does not block the button, and the checkbox
			// rule below still applies.
			if (string.IsNullOrEmpty(this.m_tbRoot.Text) && this.m_startEnv == StartMode.Scan)
			{
				this.m_btnStartVs.Enabled = false;
				return;
			}
			List<Fensanix.Foundation.WinGui.Sbo.CheckBox> solutionBoxes = new List<Fensanix.Foundation.WinGui.Sbo.CheckBox>
			{
				this.m_chbBxFramework,
				this.m_chbBxAddOn,
				this.m_chbBxMobileFramework,
				this.m_chbServiceBroker,
				this.m_chbLmsServer,
				this.m_chbScan,
				this.m_chbMobileClentLib,
				this.m_chbMobileLmsClient,
				this.m_chbMobileWms
			};
			bool enabled = false;
			// Stops at the first checked box. "no VS2008" is not in this list, so it alone never
			// enables the button.
			for (int i = 0; i < solutionBoxes.Count; i++)
			{
				if (solutionBoxes[i].Checked)
				{
					enabled = true;
					break;
				}
			}
			this.m_btnStartVs.Enabled = enabled;
		}

		/// <summary>
		/// A negative X means no location has been stored, so only a stored location is moved to
		/// the top left.
		/// </summary>
		public void ResetTopLeftPosition()
		{
			// Only X is tested; a stored location with a negative X is left as it is.
			if (VisualStudioStarterForm.s_Location.X >= 0)
			{
				VisualStudioStarterForm.s_Location = new Point
				{
					X = 0,
					Y = 0
				};
			}
		}

		private void m_rbTrunk_CheckedChanged(object sender, EventArgs e)
		{
			// CheckedChanged also fires on the radio button being unchecked, so only the newly
			// checked one acts.
			if (this.m_rbTrunk.Checked)
			{
				this.m_cmbBranch.Enabled = false;
				this.m_cmbCustomProject.Enabled = false;
				this.FillSolutionCombo(StartMode.WmsTrunk);
			}
		}

		private void m_rbBranch_CheckedChanged(object sender, EventArgs e)
		{
			if (this.m_rbBranch.Checked)
			{
				this.m_cmbBranch.Enabled = true;
				this.m_cmbCustomProject.Enabled = false;
				this.FillSolutionCombo(StartMode.WmsBranch);
			}
		}

		private void m_rbCustomProject_CheckedChanged(object sender, EventArgs e)
		{
			if (this.m_rbCustomProject.Checked)
			{
				this.m_cmbBranch.Enabled = false;
				this.m_cmbCustomProject.Enabled = true;
				this.FillSolutionCombo(StartMode.WmsCustomProject);
			}
		}

		private void m_cmbBranch_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Refills the solutions for the newly selected branch, whatever radio button is
			// checked.
			this.FillSolutionCombo(StartMode.WmsBranch);
		}

		private void m_cmbCustomProject_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.FillSolutionCombo(StartMode.WmsCustomProject);
		}

		private void m_cmbSolution_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Lists the .sln files under src\Logex of trunk, the selected branch or the selected
		/// project. Names containing Installer or ThinClient are left out. The stored solution is
		/// preselected if present. Otherwise the first one is selected, except that for a custom
		/// project a first entry containing FatClient is passed over in favour of the second.
		/// </summary>
		private void FillSolutionCombo(StartMode mode)
		{
			// Clearing also drops the selection, which the null test after the loop depends on.
			this.m_cmbSolution.Items.Clear();
			string path = Path.Combine(this.m_wmsDevRoot, "PNG\\trunk\\src\\Logex");
			if (mode != StartMode.WmsTrunk)
			{
				if (mode == StartMode.WmsBranch)
				{
					path = Path.Combine(this.m_wmsDevRoot, "PNG\\branches", this.m_cmbBranch.SelectedItem.ToString(), "src\\Logex");
				}
				else
				{
					path = Path.Combine(this.m_wmsDevRoot, "Projects", this.ProjectDir(this.m_cmbCustomProject.SelectedItem.ToString()), "src\\Logex");
				}
			}
			// A missing folder yields no entries, which disables the start button below.
			foreach (string text in (Directory.Exists(path) ? Directory.GetFiles(path, "*.sln") : new string[0]))
			{
				string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(text);
				// The test is case-sensitive. Example: "WmsInstaller" is left out, while
				// "wmsinstaller" is kept.
				if (!fileNameWithoutExtension.Contains("Installer") && !fileNameWithoutExtension.Contains("ThinClient"))
				{
					this.m_cmbSolution.Items.Add(fileNameWithoutExtension);
					// The stored name from slot 2 is selected as soon as it is added, and that is
					// the name saved by the last WMS launch.
					if (VisualStudioStarterForm.s_stringAttributes != null && VisualStudioStarterForm.s_stringAttributes.Count > 2 && VisualStudioStarterForm.s_stringAttributes[2] == fileNameWithoutExtension)
					{
						this.m_cmbSolution.SelectedItem = fileNameWithoutExtension;
					}
				}
			}
			if (this.m_cmbSolution.SelectedItem == null && this.m_cmbSolution.Items.Count > 0)
			{
				this.m_cmbSolution.SelectedIndex = 0;
				// Example: for a custom project listing "FatClientApp" and "Server", with no
				// stored match, "Server" is selected.
				if (mode == StartMode.WmsCustomProject && this.m_cmbSolution.Items.Count > 1 && this.m_cmbSolution.Items[0].ToString().Contains("FatClient"))
				{
					this.m_cmbSolution.SelectedIndex = 1;
				}
			}
			// No solutions found means there is nothing to start.
			this.m_btnStartVs.Enabled = (this.m_cmbSolution.Items.Count > 0);
		}

		/// <summary>
		/// Maps a combo entry to its folder under Projects: "X - branch" gives X\branch, and a bare
		/// "X" gives X\trunk.
		/// </summary>
		private string ProjectDir(string cp)
		{
			// Splits at the first " - ". Example: "Foo - branch" has the separator at 3, giving
			// "Foo" and "branch", so the result is Foo\branch.
			int separator = cp.IndexOf(" - ");
			if (separator >= 0)
			{
				return Path.Combine(cp.Substring(0, separator), cp.Substring(separator + 3));
			}
			// A bare name is always treated as a trunk-only project.
			return Path.Combine(cp, "trunk");
		}

		/// <summary>
		/// Tab 0 is Scan and follows the checkbox rule. On the WMS tab, the button needs an enabled
		/// tab and at least one solution.
		/// </summary>
		private void tabDev_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.tabDev.SelectedIndex == 0)
			{
				this.SetStartButtonEnableOnAnyChecked();
				return;
			}
			// The WMS tab is disabled only for a Scan start without a WMS root, as set in Shown.
			this.m_btnStartVs.Enabled = (this.tabPageWms.Enabled && this.m_cmbSolution.Items.Count > 0);
		}

		private void m_chbNoVs2008_CheckedChanged(object sender, EventArgs e)
		{
			// The title falls back to "Visual Studio 2008" while the Scan combo has no selection,
			// for example during Shown.
			VisualStudioStarterForm.s_noVs2008.Set(this.m_chbNoVs2008.Checked);
			this.m_gbVs2008.Text = ((this.m_chbNoVs2008.Checked && this.m_cmbVisualStudioScan.SelectedItem != null) ? this.m_cmbVisualStudioScan.SelectedItem.ToString() : "Visual Studio 2008");
		}

		protected override void Dispose(bool disposing)
		{
			// components is disposed only when it has been set; InitializeComponent creates the
			// controls without it.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the two tab pages, wires all handlers and attaches the Shown handler last, so
		/// stored settings reach the controls only when the form is first shown.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_lblRoot = new Fensanix.Foundation.WinGui.Sbo.Label();
			this.m_tbRoot = new Fensanix.Foundation.WinGui.Sbo.TextBox();
			this.m_btnSetRoot = new Fensanix.Foundation.WinGui.Sbo.Button();
			this.m_pnlScan = new Panel();
			this.m_chbMobileWms = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
			this.m_chbAll = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
			this.m_gbVs2008 = new Fensanix.Foundation.WinGui.Sbo.GroupBox();
			this.m_chbMobileLmsClient = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
			this.m_chbMobileClentLib = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
			this.m_chbScan = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
			this.m_chbLmsServer = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
			this.m_chbServiceBroker = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
			this.m_chbBxMobileFramework = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
			this.m_chbBxAddOn = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
			this.m_chbBxFramework = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
			this.m_cmbVisualStudioScan = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
			this.m_lblVSselect = new Fensanix.Foundation.WinGui.Sbo.Label();
			this.m_btnCancel = new Fensanix.Foundation.WinGui.Sbo.Button();
			this.m_btnStartVs = new Fensanix.Foundation.WinGui.Sbo.Button();
			this.tabDev = new Fensanix.Foundation.WinGui.Sbo.TabControl();
			this.tabPageScan = new TabPage();
			this.tabPageWms = new TabPage();
			this.m_pnlWms = new Panel();
			this.m_lblSolution = new Fensanix.Foundation.WinGui.Sbo.Label();
			this.m_cmbSolution = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
			this.m_cmbCustomProject = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
			this.m_cmbBranch = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
			this.m_rbCustomProject = new RadioButton();
			this.m_rbBranch = new RadioButton();
			this.m_rbTrunk = new RadioButton();
			this.m_cmbVisualStudioWms = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
			this.m_lblVSselectWMS = new Fensanix.Foundation.WinGui.Sbo.Label();
			this.m_chbNoVs2008 = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
			this.m_pnlScan.SuspendLayout();
			this.m_gbVs2008.SuspendLayout();
			this.tabDev.SuspendLayout();
			this.tabPageScan.SuspendLayout();
			this.tabPageWms.SuspendLayout();
			this.m_pnlWms.SuspendLayout();
			base.SuspendLayout();
			this.m_lblRoot.AutoSize = true;
			this.m_lblRoot.LocalizationKey = null;
			this.m_lblRoot.Location = new Point(15, 12);
			this.m_lblRoot.Margin = new Padding(0, 0, 0, 1);
			this.m_lblRoot.Name = "m_lblRoot";
			this.m_lblRoot.Padding = new Padding(0, 0, 0, 1);
			this.m_lblRoot.Size = new Size(110, 14);
			this.m_lblRoot.TabIndex = 15;
			this.m_lblRoot.Text = "Root of Scan sources";
			this.m_lblRoot.TextAlign = ContentAlignment.MiddleLeft;
			this.m_tbRoot.BackColor = Color.FromArgb(231, 231, 231);
			this.m_tbRoot.BorderStyle = BorderStyle.FixedSingle;
			this.m_tbRoot.Location = new Point(135, 11);
			this.m_tbRoot.Margin = new Padding(0, 0, 0, 1);
			this.m_tbRoot.Multiline = true;
			this.m_tbRoot.Name = "m_tbRoot";
			this.m_tbRoot.ReadOnly = true;
			this.m_tbRoot.Size = new Size(265, 20);
			this.m_tbRoot.TabIndex = 16;
			this.m_btnSetRoot.GradientColorOne = Color.FromArgb(245, 231, 188);
			this.m_btnSetRoot.GradientColorTwo = Color.FromArgb(240, 209, 98);
			this.m_btnSetRoot.Image = null;
			this.m_btnSetRoot.LocalizationKey = null;
			this.m_btnSetRoot.Location = new Point(403, 9);
			this.m_btnSetRoot.Name = "m_btnSetRoot";
			this.m_btnSetRoot.Size = new Size(28, 23);
			this.m_btnSetRoot.TabIndex = 17;
			this.m_btnSetRoot.Text = "...";
			this.m_btnSetRoot.UseVisualStyleBackColor = true;
			this.m_btnSetRoot.Click += new EventHandler(this.m_btnSetRoot_Click);
			this.m_pnlScan.Controls.Add(this.m_chbMobileWms);
			this.m_pnlScan.Controls.Add(this.m_chbAll);
			this.m_pnlScan.Controls.Add(this.m_gbVs2008);
			this.m_pnlScan.Controls.Add(this.m_chbScan);
			this.m_pnlScan.Controls.Add(this.m_chbLmsServer);
			this.m_pnlScan.Controls.Add(this.m_chbServiceBroker);
			this.m_pnlScan.Controls.Add(this.m_chbBxMobileFramework);
			this.m_pnlScan.Controls.Add(this.m_chbBxAddOn);
			this.m_pnlScan.Controls.Add(this.m_chbBxFramework);
			this.m_pnlScan.Controls.Add(this.m_cmbVisualStudioScan);
			this.m_pnlScan.Controls.Add(this.m_lblVSselect);
			this.m_pnlScan.Controls.Add(this.m_tbRoot);
			this.m_pnlScan.Controls.Add(this.m_btnSetRoot);
			this.m_pnlScan.Controls.Add(this.m_lblRoot);
			this.m_pnlScan.Dock = DockStyle.Fill;
			this.m_pnlScan.Location = new Point(3, 3);
			this.m_pnlScan.Name = "m_pnlScan";
			this.m_pnlScan.Size = new Size(460, 334);
			this.m_pnlScan.TabIndex = 18;
			this.m_chbMobileWms.AutoSize = true;
			this.m_chbMobileWms.FlatStyle = FlatStyle.Flat;
			this.m_chbMobileWms.LocalizationKey = null;
			this.m_chbMobileWms.Location = new Point(135, 230);
			this.m_chbMobileWms.Name = "m_chbMobileWms";
			this.m_chbMobileWms.Size = new Size(70, 17);
			this.m_chbMobileWms.TabIndex = 28;
			this.m_chbMobileWms.Text = "WMS API";
			this.m_chbMobileWms.UseVisualStyleBackColor = true;
			this.m_chbMobileWms.CheckedChanged += new EventHandler(this.m_chbMobileWms_CheckedChanged);
			this.m_chbAll.AutoSize = true;
			this.m_chbAll.FlatStyle = FlatStyle.Flat;
			this.m_chbAll.LocalizationKey = null;
			this.m_chbAll.Location = new Point(397, 161);
			this.m_chbAll.Name = "m_chbAll";
			this.m_chbAll.Size = new Size(34, 17);
			this.m_chbAll.TabIndex = 27;
			this.m_chbAll.Text = "All";
			this.m_chbAll.UseVisualStyleBackColor = true;
			this.m_chbAll.CheckedChanged += new EventHandler(this.m_chbAll_CheckedChanged);
			this.m_gbVs2008.Controls.Add(this.m_chbNoVs2008);
			this.m_gbVs2008.Controls.Add(this.m_chbMobileLmsClient);
			this.m_gbVs2008.Controls.Add(this.m_chbMobileClentLib);
			this.m_gbVs2008.LocalizationKey = null;
			this.m_gbVs2008.Location = new Point(18, 253);
			this.m_gbVs2008.Margin = new Padding(0, 0, 0, 1);
			this.m_gbVs2008.Name = "m_gbVs2008";
			this.m_gbVs2008.Size = new Size(413, 71);
			this.m_gbVs2008.TabIndex = 26;
			this.m_gbVs2008.TabStop = false;
			this.m_gbVs2008.Text = "Visual Studio 2008";
			this.m_chbMobileLmsClient.AutoSize = true;
			this.m_chbMobileLmsClient.FlatStyle = FlatStyle.Flat;
			this.m_chbMobileLmsClient.LocalizationKey = null;
			this.m_chbMobileLmsClient.Location = new Point(117, 42);
			this.m_chbMobileLmsClient.Name = "m_chbMobileLmsClient";
			this.m_chbMobileLmsClient.Size = new Size(108, 17);
			this.m_chbMobileLmsClient.TabIndex = 1;
			this.m_chbMobileLmsClient.Text = "Mobile LMS Client";
			this.m_chbMobileLmsClient.UseVisualStyleBackColor = true;
			this.m_chbMobileLmsClient.CheckedChanged += new EventHandler(this.m_chbMobileLmsClient_CheckedChanged);
			this.m_chbMobileClentLib.AutoSize = true;
			this.m_chbMobileClentLib.FlatStyle = FlatStyle.Flat;
			this.m_chbMobileClentLib.LocalizationKey = null;
			this.m_chbMobileClentLib.Location = new Point(117, 19);
			this.m_chbMobileClentLib.Name = "m_chbMobileClentLib";
			this.m_chbMobileClentLib.Size = new Size(123, 17);
			this.m_chbMobileClentLib.TabIndex = 0;
			this.m_chbMobileClentLib.Text = "Mobile Clent Libraries";
			this.m_chbMobileClentLib.UseVisualStyleBackColor = true;
			this.m_chbMobileClentLib.CheckedChanged += new EventHandler(this.m_chbMobileClentLib_CheckedChanged);
			this.m_chbScan.AutoSize = true;
			this.m_chbScan.FlatStyle = FlatStyle.Flat;
			this.m_chbScan.LocalizationKey = null;
			this.m_chbScan.Location = new Point(135, 207);
			this.m_chbScan.Name = "m_chbScan";
			this.m_chbScan.Size = new Size(87, 17);
			this.m_chbScan.TabIndex = 25;
			this.m_chbScan.Text = "Android Scan";
			this.m_chbScan.UseVisualStyleBackColor = true;
			this.m_chbScan.CheckedChanged += new EventHandler(this.m_chbScan_CheckedChanged);
			this.m_chbLmsServer.AutoSize = true;
			this.m_chbLmsServer.FlatStyle = FlatStyle.Flat;
			this.m_chbLmsServer.LocalizationKey = null;
			this.m_chbLmsServer.Location = new Point(135, 184);
			this.m_chbLmsServer.Name = "m_chbLmsServer";
			this.m_chbLmsServer.Size = new Size(113, 17);
			this.m_chbLmsServer.TabIndex = 24;
			this.m_chbLmsServer.Text = "Mobile LMS Server";
			this.m_chbLmsServer.UseVisualStyleBackColor = true;
			this.m_chbLmsServer.CheckedChanged += new EventHandler(this.m_chbLmsServer_CheckedChanged);
			this.m_chbServiceBroker.AutoSize = true;
			this.m_chbServiceBroker.FlatStyle = FlatStyle.Flat;
			this.m_chbServiceBroker.LocalizationKey = null;
			this.m_chbServiceBroker.Location = new Point(135, 161);
			this.m_chbServiceBroker.Name = "m_chbServiceBroker";
			this.m_chbServiceBroker.Size = new Size(93, 17);
			this.m_chbServiceBroker.TabIndex = 23;
			this.m_chbServiceBroker.Text = "Service Broker";
			this.m_chbServiceBroker.UseVisualStyleBackColor = true;
			this.m_chbServiceBroker.CheckedChanged += new EventHandler(this.m_chbServiceBroker_CheckedChanged);
			this.m_chbBxMobileFramework.AutoSize = true;
			this.m_chbBxMobileFramework.FlatStyle = FlatStyle.Flat;
			this.m_chbBxMobileFramework.LocalizationKey = null;
			this.m_chbBxMobileFramework.Location = new Point(135, 138);
			this.m_chbBxMobileFramework.Name = "m_chbBxMobileFramework";
			this.m_chbBxMobileFramework.Size = new Size(126, 17);
			this.m_chbBxMobileFramework.TabIndex = 22;
			this.m_chbBxMobileFramework.Text = "BX Mobile Framework";
			this.m_chbBxMobileFramework.UseVisualStyleBackColor = true;
			this.m_chbBxMobileFramework.CheckedChanged += new EventHandler(this.m_chbBxMobileFramework_CheckedChanged);
			this.m_chbBxAddOn.AutoSize = true;
			this.m_chbBxAddOn.FlatStyle = FlatStyle.Flat;
			this.m_chbBxAddOn.LocalizationKey = null;
			this.m_chbBxAddOn.Location = new Point(135, 115);
			this.m_chbBxAddOn.Name = "m_chbBxAddOn";
			this.m_chbBxAddOn.Size = new Size(81, 17);
			this.m_chbBxAddOn.TabIndex = 21;
			this.m_chbBxAddOn.Text = "LMS AddOn";
			this.m_chbBxAddOn.UseVisualStyleBackColor = true;
			this.m_chbBxAddOn.CheckedChanged += new EventHandler(this.m_chbBxAddOn_CheckedChanged);
			this.m_chbBxFramework.AutoSize = true;
			this.m_chbBxFramework.FlatStyle = FlatStyle.Flat;
			this.m_chbBxFramework.LocalizationKey = null;
			this.m_chbBxFramework.Location = new Point(135, 92);
			this.m_chbBxFramework.Name = "m_chbBxFramework";
			this.m_chbBxFramework.Size = new Size(92, 17);
			this.m_chbBxFramework.TabIndex = 20;
			this.m_chbBxFramework.Text = "BX Framework";
			this.m_chbBxFramework.UseVisualStyleBackColor = true;
			this.m_chbBxFramework.CheckedChanged += new EventHandler(this.m_chbBxFramework_CheckedChanged);
			this.m_cmbVisualStudioScan.BackColor = Color.White;
			this.m_cmbVisualStudioScan.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_cmbVisualStudioScan.FocusColor = Color.Khaki;
			this.m_cmbVisualStudioScan.FormattingEnabled = true;
			this.m_cmbVisualStudioScan.LinkedLabelID = null;
			this.m_cmbVisualStudioScan.Location = new Point(135, 58);
			this.m_cmbVisualStudioScan.Margin = new Padding(0, 0, 0, 1);
			this.m_cmbVisualStudioScan.Name = "m_cmbVisualStudioScan";
			this.m_cmbVisualStudioScan.Size = new Size(265, 21);
			this.m_cmbVisualStudioScan.TabIndex = 19;
			this.m_cmbVisualStudioScan.SelectedIndexChanged += new EventHandler(this.m_cmbVisualStudioScan_SelectedIndexChanged);
			this.m_lblVSselect.AutoSize = true;
			this.m_lblVSselect.LocalizationKey = null;
			this.m_lblVSselect.Location = new Point(15, 60);
			this.m_lblVSselect.Margin = new Padding(0, 0, 0, 1);
			this.m_lblVSselect.Name = "m_lblVSselect";
			this.m_lblVSselect.Padding = new Padding(0, 0, 0, 1);
			this.m_lblVSselect.Size = new Size(113, 14);
			this.m_lblVSselect.TabIndex = 18;
			this.m_lblVSselect.Text = "Visual Studio selection";
			this.m_lblVSselect.TextAlign = ContentAlignment.MiddleLeft;
			this.m_btnCancel.DialogResult = DialogResult.Cancel;
			this.m_btnCancel.GradientColorOne = Color.FromArgb(245, 231, 188);
			this.m_btnCancel.GradientColorTwo = Color.FromArgb(240, 209, 98);
			this.m_btnCancel.Image = null;
			this.m_btnCancel.LocalizationKey = null;
			this.m_btnCancel.Location = new Point(415, 423);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new Size(75, 23);
			this.m_btnCancel.TabIndex = 19;
			this.m_btnCancel.Text = "Cancel";
			this.m_btnCancel.UseVisualStyleBackColor = true;
			this.m_btnStartVs.DialogResult = DialogResult.OK;
			this.m_btnStartVs.GradientColorOne = Color.FromArgb(245, 231, 188);
			this.m_btnStartVs.GradientColorTwo = Color.FromArgb(240, 209, 98);
			this.m_btnStartVs.Image = null;
			this.m_btnStartVs.LocalizationKey = null;
			this.m_btnStartVs.Location = new Point(16, 423);
			this.m_btnStartVs.Name = "m_btnStartVs";
			this.m_btnStartVs.Size = new Size(75, 23);
			this.m_btnStartVs.TabIndex = 20;
			this.m_btnStartVs.Text = "Start VS";
			this.m_btnStartVs.UseVisualStyleBackColor = true;
			this.m_btnStartVs.Click += new EventHandler(this.m_btnStartVs_Click);
			this.tabDev.Controls.Add(this.tabPageScan);
			this.tabDev.Controls.Add(this.tabPageWms);
			this.tabDev.LocalizationKey = null;
			this.tabDev.Location = new Point(16, 36);
			this.tabDev.Name = "tabDev";
			this.tabDev.SelectedIndex = 0;
			this.tabDev.Size = new Size(474, 366);
			this.tabDev.TabIndex = 21;
			this.tabDev.SelectedIndexChanged += new EventHandler(this.tabDev_SelectedIndexChanged);
			this.tabPageScan.Controls.Add(this.m_pnlScan);
			this.tabPageScan.Location = new Point(4, 22);
			this.tabPageScan.Name = "tabPageScan";
			this.tabPageScan.Padding = new Padding(3);
			this.tabPageScan.Size = new Size(466, 340);
			this.tabPageScan.TabIndex = 0;
			this.tabPageScan.Text = "Scan";
			this.tabPageScan.UseVisualStyleBackColor = true;
			this.tabPageWms.Controls.Add(this.m_pnlWms);
			this.tabPageWms.Location = new Point(4, 22);
			this.tabPageWms.Name = "tabPageWms";
			this.tabPageWms.Padding = new Padding(3);
			this.tabPageWms.Size = new Size(466, 340);
			this.tabPageWms.TabIndex = 1;
			this.tabPageWms.Text = "WMS";
			this.tabPageWms.UseVisualStyleBackColor = true;
			this.m_pnlWms.Controls.Add(this.m_lblSolution);
			this.m_pnlWms.Controls.Add(this.m_cmbSolution);
			this.m_pnlWms.Controls.Add(this.m_cmbCustomProject);
			this.m_pnlWms.Controls.Add(this.m_cmbBranch);
			this.m_pnlWms.Controls.Add(this.m_rbCustomProject);
			this.m_pnlWms.Controls.Add(this.m_rbBranch);
			this.m_pnlWms.Controls.Add(this.m_rbTrunk);
			this.m_pnlWms.Controls.Add(this.m_cmbVisualStudioWms);
			this.m_pnlWms.Controls.Add(this.m_lblVSselectWMS);
			this.m_pnlWms.Dock = DockStyle.Fill;
			this.m_pnlWms.Location = new Point(3, 3);
			this.m_pnlWms.Name = "m_pnlWms";
			this.m_pnlWms.Size = new Size(460, 334);
			this.m_pnlWms.TabIndex = 22;
			this.m_lblSolution.AutoSize = true;
			this.m_lblSolution.LocalizationKey = null;
			this.m_lblSolution.Location = new Point(39, 215);
			this.m_lblSolution.Margin = new Padding(0, 0, 0, 1);
			this.m_lblSolution.Name = "m_lblSolution";
			this.m_lblSolution.Padding = new Padding(0, 0, 0, 1);
			this.m_lblSolution.Size = new Size(45, 14);
			this.m_lblSolution.TabIndex = 28;
			this.m_lblSolution.Text = "Solution";
			this.m_lblSolution.TextAlign = ContentAlignment.MiddleLeft;
			this.m_cmbSolution.BackColor = Color.White;
			this.m_cmbSolution.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_cmbSolution.FocusColor = Color.Khaki;
			this.m_cmbSolution.FormattingEnabled = true;
			this.m_cmbSolution.LinkedLabelID = null;
			this.m_cmbSolution.Location = new Point(159, 213);
			this.m_cmbSolution.Margin = new Padding(0, 0, 0, 1);
			this.m_cmbSolution.Name = "m_cmbSolution";
			this.m_cmbSolution.Size = new Size(265, 21);
			this.m_cmbSolution.TabIndex = 27;
			this.m_cmbSolution.SelectedIndexChanged += new EventHandler(this.m_cmbSolution_SelectedIndexChanged);
			this.m_cmbCustomProject.BackColor = Color.White;
			this.m_cmbCustomProject.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_cmbCustomProject.FocusColor = Color.Khaki;
			this.m_cmbCustomProject.FormattingEnabled = true;
			this.m_cmbCustomProject.LinkedLabelID = null;
			this.m_cmbCustomProject.Location = new Point(159, 173);
			this.m_cmbCustomProject.Margin = new Padding(0, 0, 0, 1);
			this.m_cmbCustomProject.Name = "m_cmbCustomProject";
			this.m_cmbCustomProject.Size = new Size(265, 21);
			this.m_cmbCustomProject.TabIndex = 26;
			this.m_cmbCustomProject.SelectedIndexChanged += new EventHandler(this.m_cmbCustomProject_SelectedIndexChanged);
			this.m_cmbBranch.BackColor = Color.White;
			this.m_cmbBranch.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_cmbBranch.FocusColor = Color.Khaki;
			this.m_cmbBranch.FormattingEnabled = true;
			this.m_cmbBranch.LinkedLabelID = null;
			this.m_cmbBranch.Location = new Point(159, 133);
			this.m_cmbBranch.Margin = new Padding(0, 0, 0, 1);
			this.m_cmbBranch.Name = "m_cmbBranch";
			this.m_cmbBranch.Size = new Size(265, 21);
			this.m_cmbBranch.TabIndex = 25;
			this.m_cmbBranch.SelectedIndexChanged += new EventHandler(this.m_cmbBranch_SelectedIndexChanged);
			this.m_rbCustomProject.AutoSize = true;
			this.m_rbCustomProject.Location = new Point(42, 174);
			this.m_rbCustomProject.Name = "m_rbCustomProject";
			this.m_rbCustomProject.Size = new Size(96, 17);
			this.m_rbCustomProject.TabIndex = 24;
			this.m_rbCustomProject.TabStop = true;
			this.m_rbCustomProject.Text = "Custom Project";
			this.m_rbCustomProject.UseVisualStyleBackColor = true;
			this.m_rbCustomProject.CheckedChanged += new EventHandler(this.m_rbCustomProject_CheckedChanged);
			this.m_rbBranch.AutoSize = true;
			this.m_rbBranch.Location = new Point(42, 134);
			this.m_rbBranch.Name = "m_rbBranch";
			this.m_rbBranch.Size = new Size(58, 17);
			this.m_rbBranch.TabIndex = 23;
			this.m_rbBranch.TabStop = true;
			this.m_rbBranch.Text = "branch";
			this.m_rbBranch.UseVisualStyleBackColor = true;
			this.m_rbBranch.CheckedChanged += new EventHandler(this.m_rbBranch_CheckedChanged);
			this.m_rbTrunk.AutoSize = true;
			this.m_rbTrunk.Location = new Point(42, 94);
			this.m_rbTrunk.Name = "m_rbTrunk";
			this.m_rbTrunk.Size = new Size(49, 17);
			this.m_rbTrunk.TabIndex = 22;
			this.m_rbTrunk.TabStop = true;
			this.m_rbTrunk.Text = "trunk";
			this.m_rbTrunk.UseVisualStyleBackColor = true;
			this.m_rbTrunk.CheckedChanged += new EventHandler(this.m_rbTrunk_CheckedChanged);
			this.m_cmbVisualStudioWms.BackColor = Color.White;
			this.m_cmbVisualStudioWms.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_cmbVisualStudioWms.FocusColor = Color.Khaki;
			this.m_cmbVisualStudioWms.FormattingEnabled = true;
			this.m_cmbVisualStudioWms.LinkedLabelID = null;
			this.m_cmbVisualStudioWms.Location = new Point(159, 18);
			this.m_cmbVisualStudioWms.Margin = new Padding(0, 0, 0, 1);
			this.m_cmbVisualStudioWms.Name = "m_cmbVisualStudioWms";
			this.m_cmbVisualStudioWms.Size = new Size(265, 21);
			this.m_cmbVisualStudioWms.TabIndex = 21;
			this.m_cmbVisualStudioWms.SelectedIndexChanged += new EventHandler(this.m_cmbVisualStudioWms_SelectedIndexChanged);
			this.m_lblVSselectWMS.AutoSize = true;
			this.m_lblVSselectWMS.LocalizationKey = null;
			this.m_lblVSselectWMS.Location = new Point(39, 20);
			this.m_lblVSselectWMS.Margin = new Padding(0, 0, 0, 1);
			this.m_lblVSselectWMS.Name = "m_lblVSselectWMS";
			this.m_lblVSselectWMS.Padding = new Padding(0, 0, 0, 1);
			this.m_lblVSselectWMS.Size = new Size(113, 14);
			this.m_lblVSselectWMS.TabIndex = 20;
			this.m_lblVSselectWMS.Text = "Visual Studio selection";
			this.m_lblVSselectWMS.TextAlign = ContentAlignment.MiddleLeft;
			this.m_chbNoVs2008.AutoSize = true;
			this.m_chbNoVs2008.FlatStyle = FlatStyle.Flat;
			this.m_chbNoVs2008.LocalizationKey = null;
			this.m_chbNoVs2008.Location = new Point(255, 19);
			this.m_chbNoVs2008.Name = "m_chbNoVs2008";
			this.m_chbNoVs2008.Size = new Size(142, 17);
			this.m_chbNoVs2008.TabIndex = 2;
			this.m_chbNoVs2008.Text = "Better not to use VS2008";
			this.m_chbNoVs2008.UseVisualStyleBackColor = true;
			this.m_chbNoVs2008.CheckedChanged += new EventHandler(this.m_chbNoVs2008_CheckedChanged);
			base.AcceptButton = this.m_btnStartVs;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = this.m_btnCancel;
			base.ClientSize = new Size(510, 462);
			base.Controls.Add(this.tabDev);
			base.Controls.Add(this.m_btnStartVs);
			base.Controls.Add(this.m_btnCancel);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "VisualStudioStarterForm";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			this.Text = "Visual Studio Starter";
			base.Shown += new EventHandler(this.ScanDevStarterForm_Shown);
			base.Controls.SetChildIndex(this.m_btnCancel, 0);
			base.Controls.SetChildIndex(this.m_btnStartVs, 0);
			base.Controls.SetChildIndex(this.tabDev, 0);
			this.m_pnlScan.ResumeLayout(false);
			this.m_pnlScan.PerformLayout();
			this.m_gbVs2008.ResumeLayout(false);
			this.m_gbVs2008.PerformLayout();
			this.tabDev.ResumeLayout(false);
			this.tabPageScan.ResumeLayout(false);
			this.tabPageWms.ResumeLayout(false);
			this.m_pnlWms.ResumeLayout(false);
			this.m_pnlWms.PerformLayout();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Same id as the "ScanDevStarter" literals that GetSettings and PerformSettings use.
		/// </summary>
		private const string CS_FORM_ID = "ScanDevStarter";

		/// <summary>
		/// (-1, -1) means no location is stored; ResetTopLeftPosition tests X against this.
		/// </summary>
		private static Point s_Location = new Point(-1, -1);

		/// <summary>
		/// Size kept as a Point; (-1, -1) means no size is stored.
		/// </summary>
		private static Point s_Size = new Point(-1, -1);

		/// <summary>
		/// Each of these CBool fields is also an entry of s_boolAttributes, so a Set through either
		/// one changes both.
		/// </summary>
		private static Fensanix.Foundation.CBool s_bxFramework;

		private static Fensanix.Foundation.CBool s_bxMobileLMS;

		private static Fensanix.Foundation.CBool s_bxMobileClientLibraries;

		private static Fensanix.Foundation.CBool s_bxServiceBroker;

		private static Fensanix.Foundation.CBool s_bxMobileLMSServer;

		private static Fensanix.Foundation.CBool s_scan;

		private static Fensanix.Foundation.CBool s_bxMobileWMS;

		private static Fensanix.Foundation.CBool s_2008bxMobileClientLibraries;

		private static Fensanix.Foundation.CBool s_2008bxMobileLMSClient;

		private static Fensanix.Foundation.CBool s_noVs2008;

		/// <summary>
		/// Order is the saved layout, seeded once in the parameterless constructor.
		/// </summary>
		private static List<Fensanix.Foundation.CBool> s_boolAttributes = new List<Fensanix.Foundation.CBool>();

		/// <summary>
		/// Null until FillBranchAndCpCombos runs with a WMS root; Shown binds m_cmbBranch to it.
		/// </summary>
		private static List<string> s_branches;

		/// <summary>
		/// Entries are "X", "X - trunk" or "X - branch", as built by FillBranchAndCpCombos.
		/// </summary>
		private static List<string> s_customProjects;

		/// <summary>
		/// Matches the literal 10 in the constructor's seeding check.
		/// </summary>
		private const int BOOL_COUNT = 10;

		private static Fensanix.Foundation.CInt s_scanSelectedVS;

		private static Fensanix.Foundation.CInt s_wmsSelectedVS;

		/// <summary>
		/// 0 is trunk, 1 is branch, 2 is custom project.
		/// </summary>
		private static Fensanix.Foundation.CInt s_wmsBranch;

		private static List<Fensanix.Foundation.CInt> s_intAttributes = new List<Fensanix.Foundation.CInt>();

		/// <summary>
		/// Matches the literal 3 in the constructor's seeding check.
		/// </summary>
		private const int INT_COUNT = 3;

		/// <summary>
		/// Three slots: branch name, custom project entry, last WMS solution name.
		/// </summary>
		private static List<string> s_stringAttributes = new List<string>();

		/// <summary>
		/// Display names in combo order; the stored Visual Studio indices are positions in this
		/// list.
		/// </summary>
		private static List<string> s_VsList = new List<string>();

		/// <summary>
		/// Keyed by the display names in s_VsList, with the full devenv.exe path as the value.
		/// </summary>
		private static TordeniaDictionary<string, string> s_visualStudios = new TordeniaDictionary<string, string>();

		/// <summary>
		/// Null when VS 2008 was not found.
		/// </summary>
		private static string s_vs2008;

		/// <summary>
		/// Filled per instance in Shown; the key is the checkbox and the value is a path relative
		/// to the Scan root.
		/// </summary>
		private TordeniaDictionary<Fensanix.Foundation.WinGui.Sbo.CheckBox, string> m_newVsSolutions = new TordeniaDictionary<Fensanix.Foundation.WinGui.Sbo.CheckBox, string>();

		/// <summary>
		/// Same shape as m_newVsSolutions, for the two solutions in the VS 2008 group.
		/// </summary>
		private TordeniaDictionary<Fensanix.Foundation.WinGui.Sbo.CheckBox, string> m_Vs2008Solutions = new TordeniaDictionary<Fensanix.Foundation.WinGui.Sbo.CheckBox, string>();

		/// <summary>
		/// While true, the Visual Studio combo handlers store nothing and
		/// SetStartButtonEnableOnAnyChecked returns early.
		/// </summary>
		private bool m_startMode;

		private StartMode m_startEnv;

		/// <summary>
		/// Read only in Shown to fill the root box; later code uses m_tbRoot instead.
		/// </summary>
		private string m_scanDevRoot;

		/// <summary>
		/// Null or empty disables the WMS tab on a Scan start and leaves the WMS radio buttons
		/// unset.
		/// </summary>
		private string m_wmsDevRoot;

		/// <summary>
		/// A branch name for WmsBranch; for any other mode, a custom project name.
		/// </summary>
		private string m_branchOrProject;

		/// <summary>
		/// Used only to match a custom project listed as "name - m_cpBranch".
		/// </summary>
		private string m_cpBranch;

		private IContainer components;

		private Fensanix.Foundation.WinGui.Sbo.Label m_lblRoot;

		/// <summary>
		/// Read-only, so the folder dialog is the only way to change the root after Shown.
		/// </summary>
		private Fensanix.Foundation.WinGui.Sbo.TextBox m_tbRoot;

		private Fensanix.Foundation.WinGui.Sbo.Button m_btnSetRoot;

		private Panel m_pnlScan;

		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbVisualStudioScan;

		private Fensanix.Foundation.WinGui.Sbo.Label m_lblVSselect;

		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbBxAddOn;

		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbBxFramework;

		private Fensanix.Foundation.WinGui.Sbo.Button m_btnCancel;

		/// <summary>
		/// Its enabled state comes from the Scan checkboxes on the first tab and from the solution
		/// count on the WMS tab.
		/// </summary>
		private Fensanix.Foundation.WinGui.Sbo.Button m_btnStartVs;

		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbServiceBroker;

		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbBxMobileFramework;

		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbScan;

		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbLmsServer;

		private Fensanix.Foundation.WinGui.Sbo.GroupBox m_gbVs2008;

		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbMobileLmsClient;

		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbMobileClentLib;

		/// <summary>
		/// Not in s_boolAttributes, so its state is not saved; Shown derives it from the ten stored
		/// flags.
		/// </summary>
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbAll;

		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbMobileWms;

		private Fensanix.Foundation.WinGui.Sbo.TabControl tabDev;

		private TabPage tabPageScan;

		private TabPage tabPageWms;

		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbVisualStudioWms;

		private Fensanix.Foundation.WinGui.Sbo.Label m_lblVSselectWMS;

		private Panel m_pnlWms;

		private RadioButton m_rbCustomProject;

		private RadioButton m_rbBranch;

		private RadioButton m_rbTrunk;

		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbCustomProject;

		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbBranch;

		private Fensanix.Foundation.WinGui.Sbo.Label m_lblSolution;

		/// <summary>
		/// Holds solution names without ".sln"; m_btnStartVs_Click adds the extension back.
		/// </summary>
		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbSolution;

		/// <summary>
		/// Stored at index 9 of s_boolAttributes; All does not toggle it.
		/// </summary>
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbNoVs2008;
	}
}
