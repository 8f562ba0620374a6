/*
 * Compares workflow scripts held in a database table against reference hashes kept in an XML
 * store, and draws their call structure in a tree view. CollectWorkflowScriptDataFromBranches
 * fills that store by hashing script files found in matching branch folders, keyed by version.
 * CheckWorkflowScriptsInSboDb hashes each database workflow's source, matches it to known versions
 * and builds a text report. When given a dictionary instead, it fills it with WfDetails and
 * returns null without stopping the progress bar. BuildWorkflowStruct relies on that second mode:
 * it links callers to called flows, adds devices, builds the tree, then stops the shared static
 * progress helper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using log4net;
using Fensanix.Foundation;
using Fensanix.Foundation.Updater;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;

// usings must use only tabs
namespace Fensanix.Sbo.Logex.Tools.SupportTool.Providers
{
	using Fensanix.Foundation.Collections;
	using Fensanix.Foundation.WinGui.Sbo;

	public class WorkflowScriptProvider
	{
		/// <summary>
		/// Step total for the progress helper, which is stepped once per database row, once after
		/// each of three build phases and once per unused flow.
		/// </summary>
		private const int MAXVALUE_FOR_PROGRESSBAR = 150;
		/// <summary>
		/// Shared between calls: CheckWorkflowScriptsInSboDb creates it, and BuildWorkflowStruct
		/// keeps stepping and stops that same instance, so a call made in between would replace it.
		/// </summary>
		private static ProgressBarHelper s_pBarHelper;

		//------------------------------------------------------------------------
		public static Boolean CollectWorkflowScriptDataFromBranches()
		{
			XMLStorage<XmlWorkFlowScripts> storage = new XMLStorage<XmlWorkFlowScripts>( false );
			XmlWorkFlowScripts wfData = storage.Load();

			// With no stored data, collection starts from an empty structure instead of failing.
			if (wfData == null)
				wfData = new XmlWorkFlowScripts();

			// store existing data in the dictionary
			wfData.LoadDict();

			// get the path of the branch parent folder
			var pngBranches = Path.Combine( MainFormProvider.Me.DevRoot, @"PNG\branches" );
			// The only false result. Once this folder exists the data is saved and true returned,
			// even if no branch matched.
			if (!Directory.Exists( pngBranches ))
				return false;

			// iterate through branch folders
			foreach (var branchPath in Directory.EnumerateDirectories( pngBranches ))
			{
				// check the branch folder name has filter rule <V20123_VVV_WMS>
				var branchName = Path.GetFileName( branchPath );
				if (branchName.StartsWith( "V20", StringComparison.OrdinalIgnoreCase ) &&
					branchName.EndsWith( "_WMS", StringComparison.OrdinalIgnoreCase ))
				{
					// construct the path of WorkflowScripts folder
					var scrFolder = Path.Combine( branchPath, @"Src\Logex\Fensanix.Sbo.Logex.WorkflowScripts" );
					// Example: branch V2023_01_WMS gives Substring(1, 7) = 2023_01 and version key
					// 2023.01. Each stored name drops the first 15 characters of the file name,
					// the length of the WorkflowScript_ prefix. The hash is taken over the file
					// text's UTF-8 bytes.
					if (Directory.Exists( scrFolder ))
					{
						// extract the version number from the folder's name
						var version = branchName.Substring( 1, 7 ).Replace( '_', '.' );

						// prepare the dictionary for new data
						wfData.CleanVersion( version );

						// iterate through subfolders
						foreach (var wfFolder in Directory.EnumerateDirectories( scrFolder ))
						{
							// only useable subfolders
							if (Path.GetFileName( wfFolder ).StartsWith( "WorkflowScript_" ))
							{
								// iterate through C# files in subfolder
								foreach (var csFile in Directory.EnumerateFiles( wfFolder ))
								{
									// only useable files
									if (csFile.EndsWith( "Script.cs", StringComparison.OrdinalIgnoreCase ) ||
										csFile.EndsWith( "Flow.cs", StringComparison.OrdinalIgnoreCase ))
									{
										// load file content
										var content = File.ReadAllText( csFile );

										// add new data
										wfData.Add( Path.GetFileNameWithoutExtension( csFile ).Substring( 15 ),
													version,
													TordeniaUpdaterHelper.HashBuffer( Encoding.UTF8.GetBytes( content ) ) );
									}
								}
							}
						}
					}
				}
			}

			// store new data in the dictionary
			wfData.SaveDict();

			// save extended data collection
			storage.Save( wfData );

			// result
			return true;
		}

		//------------------------------------------------------------------------

		// status string:
		// no XML data		 ->  "Missing information (no XML data)"
		// wfStruct != null	 ->  null
		// otherwise		 ->  "Result of the Workflow verification in the '<dbName>' DB ..."

		// wfStruct: builds a dictionary of workflow dependencies (calls sub-flow, hook flow, uses a mobile device configuration)

		public static string CheckWorkflowScriptsInSboDb( string dbName,
														  ProgressBar pbBuildTree = null,
														  TordeniaDictionary<string, WfDetails> wfStruct = null )
		{
			// get all data from the produced xml files by the build process
			XMLStorage<XmlWorkFlowScripts> storage = new XMLStorage<XmlWorkFlowScripts>( false );
			// Unlike the collector, this path cannot run without stored reference hashes.
			var wfData = storage.Load();

			// error information
			if (wfData == null)
				return "Missing information (no XML data)";

			// progress bar initialization
			s_pBarHelper = new ProgressBarHelper( pbBuildTree );
			s_pBarHelper.StartProcess( MAXVALUE_FOR_PROGRESSBAR );

			// fill dictionary
			wfData.LoadDict();

			// get all workflow data from the target db
			List<DbTableField> selectedFields = new List<DbTableField>();
			selectedFields.Add( new DbTableField { FieldName = @"InternalKey" } );
			selectedFields.Add( new DbTableField { FieldName = @"Name" } );
			selectedFields.Add( new DbTableField { FieldName = @"Type" } );
			selectedFields.Add( new DbTableField { FieldName = @"UpdateDate" } );
			selectedFields.Add( new DbTableField { FieldName = @"UpdateTime" } );

			// Rows come sorted by name. UpdateDate is read as DateTime and UpdateTime as Int16
			// holding hours*100+minutes.
			DataTable dt = DbConn.GetTableData( dbName, @"TORDENIA_WOFL", selectedFields, null, sortField: "\"Name\"" );

			// Counts, per known version, how many database workflows match that version's hash
			// exactly; used below to guess the installed version.
			TordeniaDictionary<String, int> pVersWf = new TordeniaDictionary<String, int>();
			// Database workflows with no entry in the XML store, mapped to their timestamps and
			// reported as unknown custom flows.
			TordeniaDictionary<String, String> pCustWf = new TordeniaDictionary<String, String>();

			// fill missing information from db
			foreach (DataRow row in dt.Rows)
			{
				var WFKey = (int)row["InternalKey"];
				var WFName = row["Name"].ToString();
				var WFType = row["Type"].ToString();
				var workflow = wfData.ElementWithName( WFName );
				var updateTime = (Int16)row["UpdateTime"];
				// Example: UpdateTime 905 gives 9:05 and 1435 gives 14:35, appended after the date
				// and two spaces.
				var timeStamp = ((DateTime)row["UpdateDate"]).ToString( "yyyy-MM-dd" ) + String.Format( "  {0}:{1:D2}", updateTime / 100, updateTime % 100 );

				if (workflow != null)
				{
					var src = DbConn.GetWorkflowSource( dbName, WFKey );
					// Md5, UpdateTime and Version are written onto the loaded entry so the report
					// loop below can read them.
					workflow.Md5 = TordeniaUpdaterHelper.HashBuffer( Encoding.UTF8.GetBytes( src ) );
					workflow.UpdateTime = timeStamp;

					var isModified = true;
					// Every version whose hash equals the source is counted, so a script identical
					// in several versions adds one to each. Version ends as the last match in
					// VerInf's order, and with no match the flow stays modified.
					foreach (var wfVer in workflow.VerInf)
					{
						if (wfVer.Value == workflow.Md5)
						{
							workflow.Version = wfVer.Key;
							isModified = false;
							if (pVersWf.ContainsKey( wfVer.Key ))
								pVersWf[wfVer.Key]++;
							else
								pVersWf.Add( wfVer.Key, 1 );
						}
					}
					if (wfStruct != null)
						wfStruct.Add( WFName, new WfDetails( WFName, WFType, true, isModified, timeStamp, src ) );
				}
				else
				{
					// v1_3
					pCustWf.Add( WFName, timeStamp );
					// A custom flow's source is fetched only when building the structure, since
					// the report needs just its name and time.
					if (wfStruct != null)
					{
						var src = DbConn.GetWorkflowSource( dbName, WFKey );
						wfStruct.Add( WFName, new WfDetails( WFName, WFType, false, false, timeStamp, src ) );
					}
				}
				s_pBarHelper.PerformStep();
			}

			// Structure mode returns here, before the report and before the progress bar is
			// stopped; BuildWorkflowStruct finishes it.
			if (wfStruct != null)
				return null;

			// get the actual version from the xml structure data
			Int32 vCount = 0;
			String actVers = String.Empty;

			foreach (var vCounter in pVersWf)
			{
				// Picks the version with most matches, and on a tie the one that sorts later by
				// CompareTo. Example: {2022.04: 3, 2023.01: 5, 2023.02: 5} gives 2023.02. With no
				// matches at all, actVers stays empty.
				if (vCounter.Value > vCount || (vCounter.Value == vCount && actVers.CompareTo( vCounter.Key ) < 0))
				{
					vCount = vCounter.Value;
					actVers = vCounter.Key;
				}
			}

			StringBuilder sb = new StringBuilder( "Result of the Workflow verification in the '" + dbName + "' DB (possible version: " + actVers + ")" );
			// A dash line as long as the header, reused as separator.
			String hideLine = new String( '-', sb.Length );
			sb.Append( Environment.NewLine + hideLine + Environment.NewLine );

			Int32 countMis = 0;
			Int32 countDif = 0;
			Int32 countMod = 0;
			Int32 countUnk = 0;

			foreach (var workflow in wfData.Workflows)
			{
				// A stored workflow without a hash is reported missing only if the guessed version
				// lists it, so flows belonging only to other versions are not counted.
				if (String.IsNullOrEmpty( workflow.Md5 ))
				{
					// verify the missing workflow standard
					if (workflow.VerInf.ContainsKey( actVers )) // possible source?
					{
						sb.Append( workflow.Name + "\tis missing" + Environment.NewLine );
						countMis++;
					}
				}
				else if (String.IsNullOrEmpty( workflow.Version ))
				{
					// A hash with no version means no stored version matched, so the database copy
					// was changed.
					sb.Append( workflow.Name + "\tModified - update time: " + workflow.UpdateTime + Environment.NewLine );
					countMod++;
				}
				else if (workflow.Version != actVers && (!workflow.VerInf.ContainsKey( actVers ) || workflow.VerInf[actVers] != workflow.Md5))
				{
					// Reported only when its version differs and its hash is not also the guessed
					// version's; this covers a source identical in both, whose Version was set to
					// another matching key.
					sb.Append( workflow.Name + "\tdifferent version: " + workflow.Version + " - update time: " + workflow.UpdateTime + Environment.NewLine );
					countDif++;
				}
			}

			// v1_3
			foreach (var workflow in pCustWf)
			{
				sb.Append( workflow.Key + "\tUnknown (custom) - update time: " + workflow.Value + Environment.NewLine );
				countUnk++;
			}

			if (countMis == 0 && countDif == 0 && countMod == 0 && countUnk == 0)
				sb.Append( String.Format( @"All Workflows correspond to the original version ({0} pieces)", dt.Rows.Count ) );
			else
			{
				sb.Append( hideLine + Environment.NewLine );
				if (countMis > 0)
					sb.Append( String.Format( @"Number of missing workflows: {0}", countMis ) + Environment.NewLine );
				if (countDif > 0)
					sb.Append( String.Format( @"Number of workflows with other versions: {0}", countDif ) + Environment.NewLine );
				if (countMod > 0)
					sb.Append( String.Format( @"Number of modified workflows: {0}", countMod ) + Environment.NewLine );
				if (countUnk > 0)
					sb.Append( String.Format( @"Number of unknown workflows: {0}", countUnk ) + Environment.NewLine );
				// The total is the number of database rows, custom flows included.
				sb.Append( String.Format( @"Number of all verified workflows: {0}", dt.Rows.Count ) );
			}

			s_pBarHelper.StopProcess();
			return sb.ToString();
		}

		//-----------------------------------------------------------------------------
		public static void BuildWorkflowStruct( string dbName, TreeView tv, ProgressBar pbBuildTree = null )
		{
			// Filled by CheckWorkflowScriptsInSboDb in structure mode, keyed by workflow name, one
			// WfDetails per database row.
			TordeniaDictionary<String, WfDetails> wfStruct = new TordeniaDictionary<string, WfDetails>();
			CheckWorkflowScriptsInSboDb( dbName, pbBuildTree, wfStruct );

			// sub flows that could not be registered on the first run
			TordeniaDictionary<string, List<string>> tordeniaWfsToAssign = new TordeniaDictionary<string, List<string>>();

			// update information on flow dependencies
			foreach (var wfdetail in wfStruct)
			{
				if (wfdetail.Value.CalledSubFlows != null)
				{
					foreach (var subflow in wfdetail.Value.CalledSubFlows)
					{
						// is it a standard script in the db?
						if (wfStruct.ContainsKey( subflow ))
						{
							// The callee becomes used, and the caller's flag follows the callee's
							// type. BuildTreeNode uses the same HOOK prefix test to pick the group
							// node, so the node it fills always exists. This pass must therefore
							// run before any tree is built.
							wfStruct[subflow].Used = true;
							// HOOK flows are treated separately, this does not mean a direct connection
							if (wfStruct[subflow].Type.StartsWith( "HOOK" ))
								wfdetail.Value.CalledHookWf = true;
							else
								wfdetail.Value.CalledSubWf = true;
						}
						else
						{
							if (!tordeniaWfsToAssign.ContainsKey( subflow ))
								tordeniaWfsToAssign.Add( subflow, new List<string>() );

							if (!tordeniaWfsToAssign[subflow].Contains( wfdetail.Key ))
								tordeniaWfsToAssign[subflow].Add( wfdetail.Key );
						}
					}
				}
			}

			s_pBarHelper.PerformStep();

			// get used mobile device configurations
			var dtDeviceData = DbConn.GetDevices( dbName );

			foreach (DataRow dw in dtDeviceData.Rows)
			{
				var wfName = dw["Workflow Name"].ToString();
				// Device rows naming a flow not in the structure are ignored; a matching device
				// marks its flow used.
				if (!String.IsNullOrEmpty( wfName ) && wfStruct.ContainsKey( wfName ))
				{
					wfStruct[wfName].Used = true;
					if (wfStruct[wfName].Devices == null)
						wfStruct[wfName].Devices = new SortedList<string, string>();
					// Device code is the key and device name the value; BuildTreeNode builds the
					// label from both.
					wfStruct[wfName].Devices.Add( dw["Device Code"].ToString(), dw["Device Name"].ToString() );
				}
			}

			s_pBarHelper.PerformStep();

			Boolean notUsedMFlow = false;
			Boolean notUsedSFlow = false;
			Boolean notUsedHFlow = false;

			// build tree view from dictionary data
			foreach (var wfdetail in wfStruct)
			{
				// Only used MAIN flows become roots; used SUB and HOOK flows appear only beneath
				// their callers.
				if (wfdetail.Value.Type.StartsWith( "MAIN" ))
				{
					// !!!: main flow automatically displayed
					if (wfdetail.Value.Used)
					{
						TreeNode wfNode = new TreeNode( wfdetail.Key );
						wfNode.ImageIndex = (Int32)TreeImages.MainFlow;
						BuildTreeNode( wfNode, wfdetail.Value, wfStruct, 0 );
						tv.Nodes.Add( wfNode );
					}
					else
						notUsedMFlow = true;
				}
				else if (!wfdetail.Value.Used)
				{
					if (wfdetail.Value.Type.StartsWith( "HOOK" ))
						notUsedHFlow = true;
					else
						notUsedSFlow = true;
				}
			}

			s_pBarHelper.PerformStep();

			// unused flows
			TreeNode tnNotUsedMFlow = null;
			TreeNode tnNotUsedSFlow = null;
			TreeNode tnNotUsedHFlow = null;

			// Each group node exists only if an unused flow of that kind was seen above.
			if (notUsedMFlow)
			{
				tnNotUsedMFlow = new TreeNode( "Not used MAIN flows" );
				tnNotUsedMFlow.ImageIndex = (Int32)TreeImages.NotUsedMF;
				tv.Nodes.Add( tnNotUsedMFlow );
			}

			if (notUsedSFlow)
			{
				tnNotUsedSFlow = new TreeNode( "Not used SUB flows" );
				tnNotUsedSFlow.ImageIndex = (Int32)TreeImages.NotUsedSF;
				tv.Nodes.Add( tnNotUsedSFlow );
			}

			if (notUsedHFlow)
			{
				tnNotUsedHFlow = new TreeNode( "Not used HOOK flows" );
				tnNotUsedHFlow.ImageIndex = (Int32)TreeImages.NotUsedHF;
				tv.Nodes.Add( tnNotUsedHFlow );
			}

			foreach (var wfdetail in wfStruct)
			{
				TreeNode wfNode;
				// Unused flows are sorted by the same MAIN, then HOOK, otherwise SUB order that
				// set the flags, so the group node they are added to is never null.
				if (!wfdetail.Value.Used)
				{
					wfNode = new TreeNode( wfdetail.Key );
					BuildTreeNode( wfNode, wfdetail.Value, wfStruct, 0 );
					if (wfdetail.Value.Type.StartsWith( "MAIN" ))
					{
						wfNode.ImageIndex = (Int32)TreeImages.MainFlow;
						tnNotUsedMFlow.Nodes.Add( wfNode );
					}
					else if (wfdetail.Value.Type.StartsWith( "HOOK" ))
					{
						wfNode.ImageIndex = (Int32)TreeImages.HookFlow;
						tnNotUsedHFlow.Nodes.Add( wfNode );
					}
					else
					{
						wfNode.ImageIndex = (Int32)TreeImages.SubFlow;
						tnNotUsedSFlow.Nodes.Add( wfNode );
					}
					s_pBarHelper.PerformStep();
				}
			}

			s_pBarHelper.StopProcess();
		}

		//-----------------------------------------------------------------------------
		private enum TreeImages { MainFlow, SubFlow, HookFlow, Devices, Device, NotUsedMF, NotUsedSF, NotUsedHF, Parameters, ReadOnlyParam, ReadWriteParam, Screens, Screen };
		/// <summary>
		/// Fills one node from a WfDetails and recurses into the flows it calls. TreeImages values
		/// are image-list indexes in declaration order, MainFlow = 0 to Screen = 12.
		/// </summary>
		private static void BuildTreeNode( TreeNode node, WfDetails wfdetail, TordeniaDictionary<String, WfDetails> wfStruct, Int32 deep )
		{
			// save the object to the node tag
			node.Tag = wfdetail;

			// Marks custom, obsolete and modified flows with (*). Example: a standard flow with no
			// matching hash gets the tooltip Modified plus its timestamp, while a custom flow
			// named QcCheck gets Obsolete.
			if (wfdetail.IsModified || !wfdetail.IsStandard)
			{
				node.Text += "  (*)";
				node.ToolTipText = !wfdetail.IsStandard
								 ? wfdetail.IsObsolete ? "Obsolete" : "Custom flow"
								 : String.Format( "Modified ({0})", wfdetail.LastModTimeStamp );
			}

			// The depth check follows the marking, so a level-8 node still shows its marker but no
			// children. It also ends recursion when flows call each other in a cycle, since no
			// visited set is kept.
			if (deep > 7) // do not allow more than 7 levels
				return;

			// devices
			if (wfdetail.Devices != null && wfdetail.Devices.Count > 0)
			{
				TreeNode normTreeNode = new TreeNode( "Devices" );
				normTreeNode.ImageIndex = (Int32)TreeImages.Devices;
				// A device whose code equals its name shows once; otherwise the label reads like
				// D01 (Scanner).
				foreach (var dw in wfdetail.Devices)
					normTreeNode.Nodes.Add( new TreeNode( dw.Key == dw.Value ? dw.Key : String.Format( "{0} ({1})", dw.Key, dw.Value ) ) { ImageIndex = (Int32)TreeImages.Device } );
				node.Nodes.Add( normTreeNode );
			}

			// sub / hook flows
			if (wfdetail.CalledSubFlows != null && wfdetail.CalledSubFlows.Count > 0)
			{
				TreeNode wfSubNode = null;
				TreeNode wfHookNode = null;

				if (wfdetail.CalledSubWf)
				{
					wfSubNode = new TreeNode( "Sub Flows" );
					wfSubNode.ImageIndex = (Int32)TreeImages.SubFlow;
					node.Nodes.Add( wfSubNode );
				}

				if (wfdetail.CalledHookWf)
				{
					wfHookNode = new TreeNode( "Hook Flows" );
					wfHookNode.ImageIndex = (Int32)TreeImages.HookFlow;
					node.Nodes.Add( wfHookNode );
				}

				foreach (var subflow in wfdetail.CalledSubFlows)
				{
					// Called names missing from the structure get no node.
					if (wfStruct.ContainsKey( subflow ))
					{
						TreeNode wfNode = new TreeNode( subflow );
						BuildTreeNode( wfNode, wfStruct[subflow], wfStruct, deep + 1 );
						if (wfStruct[subflow].Type.StartsWith( "HOOK" ))
						{
							wfNode.ImageIndex = (Int32)TreeImages.HookFlow;
							wfHookNode.Nodes.Add( wfNode );
						}
						else
						{
							wfNode.ImageIndex = (Int32)TreeImages.SubFlow;
							wfSubNode.Nodes.Add( wfNode );
						}
					}
				}
			}

			// v1_3
			if (MainFormProvider.Me.IsDevMode)
			{
				// screens
				if (wfdetail.Screens != null && wfdetail.Screens.Count > 0)
				{
					// Shown, like the parameters below, only when MainFormProvider.Me.IsDevMode is
					// set.
					TreeNode scrTreeNode = new TreeNode( "Screens" );
					scrTreeNode.ImageIndex = (Int32)TreeImages.Screens;
					foreach (var scr in wfdetail.Screens)
						scrTreeNode.Nodes.Add( new TreeNode( scr ) { ImageIndex = (Int32)TreeImages.Screen } );
					node.Nodes.Add( scrTreeNode );
				}

				// parameters
				if (wfdetail.Parameters != null && wfdetail.Parameters.Count > 0)
				{
					TreeNode paramTreeNode = new TreeNode( "Parameters" );
					paramTreeNode.ImageIndex = (Int32)TreeImages.Parameters;
					// Label example: Qty  (Read-Write <int>), with the image chosen by ReadWrite.
					foreach (var par in wfdetail.Parameters)
						paramTreeNode.Nodes.Add( new TreeNode( String.Format( "{0}  ({1})", par.Key, par.Value ) ) { ImageIndex = par.Value.ReadWrite ? (Int32)TreeImages.ReadWriteParam : (Int32)TreeImages.ReadOnlyParam } );
					node.Nodes.Add( paramTreeNode );
				}
			}
		}
	}
}
