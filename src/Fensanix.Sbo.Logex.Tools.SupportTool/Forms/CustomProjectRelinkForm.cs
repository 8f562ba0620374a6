/*
 * Relinks a custom project checkout to a chosen WMS branch or trunk and an SBO target, rewriting
 * its build scripts, project files and paths in place and scanning its sources for constructs to
 * report. The constructor loads the project's details and fills the target lists. The Relink click
 * runs DoRelink, which first derives the branch path and version suffix, then edits Default.bat,
 * Default.build and helper files, and finally walks Src recursively so ProcessFile can dispatch
 * each .sln, .csproj, .cs and .sql file. The branch fields and the SBO combo selection are read by
 * every later rewrite, so they must be set before any file step runs. Progress, warnings and
 * errors collect in one log buffer that is redrawn after every entry.
 */
using Fensanix.Sbo.Logex.Tools.SupportTool.Forms;
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    /// <summary>
    /// Form for relinking custom project to current version
    /// </summary>
    public partial class CustomProjectRelinkForm : Foundation.WinGui.Sbo.Form
    {
        /// <summary>
        /// Whole log text; it is rebuilt into the log box after every entry, not appended there.
        /// </summary>
        private StringBuilder m_log = new StringBuilder();
        private CustomProjects.CustomProjectInfo m_cpDetails;
        private string m_cpRoot;
        /// <summary>
        /// True when the last entry was a warning or error, so the next entry of the other kind can
        /// set the warning block apart with a blank line.
        /// </summary>
        private bool m_lastLogWasWarnErr;
        private const string TRUNK = "trunk";
        private const string BRANCHES = "branches";
        private string m_branch;
        /// <summary>
        /// Relative branch location, either "trunk" or "branches\V10_3_WMS" for target "10.3". It
        /// is written into Default.bat, into the WMS.Branch property and after every \PNG\ in
        /// project paths.
        /// </summary>
        private string m_branchPath;
        /// <summary>
        /// Suffix such as "_v103" that replaces the version part of workflow script assembly names.
        /// </summary>
        private string m_branchNum;
        private const string FILE_DEFAULT_BAT = "Default.bat";
        private const string FILE_DEFAULT_BUILD = "Default.build";
        /// <summary>
        /// Output buffer of ProcessDefaultBuild, filled only through AddLineToDeafultBuild; both
        /// this list and m_emptyLine are reset at the start of each run.
        /// </summary>
        private List<string> m_defaultBuildNewLines = new List<string>();
        private bool m_emptyLine;

        /// <summary>
        /// pName and branch must both match one collected project for m_cpDetails to be set; path
        /// is the project's own folder, which every relink step uses as its base.
        /// </summary>
        public CustomProjectRelinkForm(string pName, string branch, string path)
        {
            foreach (CustomProjects.CustomProjectInfo p in CustomProjects.CustomProjectInfo.CollectCustomProjectData(Path.Combine(MainFormProvider.Me.DevRoot, "projects\\")))
            {
                if (Equals(pName, p.Name) && Equals(branch, p.Branch_or_Trunk))
                {
                    m_cpDetails = p;
                    break;
                }
            }
            m_cpRoot = path;

            InitializeComponent();

            // Offers the last and the second-to-last loaded versions, in that order, followed by
            // trunk. With fewer than two versions, only the ones that exist are added.
            if (MainFormProvider.Versions.Versions.Count > 0)
            {
                m_cmbTargetWms.Items.Add(MainFormProvider.Versions.Versions[MainFormProvider.Versions.Versions.Count - 1].Name);
            }
            if (MainFormProvider.Versions.Versions.Count > 1)
            {
                m_cmbTargetWms.Items.Add(MainFormProvider.Versions.Versions[MainFormProvider.Versions.Versions.Count - 2].Name);
            }
            m_cmbTargetWms.Items.Add(TRUNK);

            m_txtProjectName.Text = pName + "  -  " + branch;
            m_txtAliasName.Text = m_cpDetails.AliasName;
            m_txtSourceSbo.Text = m_cpDetails.SboVer;
            m_txtSourceWms.Text = m_cpDetails.WmsVer;
            // Index 0 is the MSSQL item and index 1 the HANA item, so any non-empty Hana value
            // preselects HANA.
            m_cmbTargetSbo.SelectedIndex = String.IsNullOrEmpty(m_cpDetails.Hana) ? 0 : 1;
        }

        /// <summary>
        /// Both buttons stay disabled while the relink runs synchronously on the UI thread.
        /// Afterwards only Close comes back; Relink is enabled again only when a target WMS entry
        /// is selected anew.
        /// </summary>
        private void m_btnRelink_Click(object sender, EventArgs e)
        {
            m_btnRelink.Enabled = false;
            m_btnClose.Enabled = false;
            AddLog("Relink started...", true);
            DoRelink();
            AddLog(Environment.NewLine + "Done.");
            m_btnClose.Enabled = true;
            m_btnClose.Text = "Close";
        }

        /// <summary>
        /// Adds new line to the bottom of the log
        /// </summary>
        /// <param name="logline">text to add</param>
        /// <param name="firstLine">if true, the created log is cleared</param>
        private void AddLog(string logline, bool firstLine=false)
        {
            // A first line starts a fresh log, so the output of a second relink does not mix with
            // the first.
            if (firstLine)
            {
                m_log.Clear();
                m_lastLogWasWarnErr = false;
            }
            // Entries are separated by one line break, plus a blank line when the previous entry
            // was a warning or error, which closes the warning block.
            m_log.Append((firstLine ? "" : Environment.NewLine) +
                (m_lastLogWasWarnErr ? Environment.NewLine : "") + 
                logline);
            m_lastLogWasWarnErr = false;
            m_txtLog.Text = m_log.ToString();
            // Forces a repaint because the relink keeps the UI thread busy, and the log would
            // otherwise show only at the end.
            Refresh();
        }

        /// <summary>
        /// Adds new line to the bottom of the log, augmented with "WARNING" or "ERROR"
        /// </summary>
        /// <param name="logline">text to add</param>
        private void AddWarningOrErrorLog(string logline, bool error=false)
        {
            // The first warning in a run gets a blank line before it. Later consecutive warnings
            // only start a new line, so they form one block.
            m_log.Append((m_lastLogWasWarnErr ? "" : Environment.NewLine) +
                Environment.NewLine + 
                (error ? "ERROR" : "WARNING") +
                ": " + logline);
            m_lastLogWasWarnErr = true;
            m_txtLog.Text = m_log.ToString();
            Refresh();
        }

        private void m_btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Relink starts disabled, and the designer wires this handler, so a target WMS has to be
        /// picked before a relink can start.
        /// </summary>
        private void m_cmbTargetWms_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_btnRelink.Enabled = true;
            m_btnClose.Text = "Cancel";
        }

        /// <summary>
        /// Relink the custom projekt to the selected WMS version
        /// </summary>
        private void DoRelink()
        {
            try
            {
                // Cleared first so values from a previous run cannot leak into this one.
                m_branch = m_branchPath = m_branchNum = null;
                if (Equals(m_cmbTargetWms.SelectedItem as string, TRUNK))
                {
                    m_branch = m_branchPath = TRUNK;
                    //Need to find out what is the branch num, from TRUNK
                    string pngAssemblyInfoCommon = Path.Combine(m_cpRoot, "..\\..\\..\\PNG\\" + TRUNK + "\\src\\AssemblyInfoCommon.cs");
                    if (File.Exists(pngAssemblyInfoCommon))
                    {
                        string line = File.ReadAllText(pngAssemblyInfoCommon);
                        int pos = line.IndexOf("AssemblyVersion");
                        if (pos >= 0)
                        {
                            string[] parts = line.Substring(pos).Split('"');
                            if (parts.Length > 1)
                            {
                                m_branchNum = "_v" + parts[1].Substring(0, 7).Replace(".", "");
                            }
                        }
                    }
                    // Stops the relink without touching any file when no suffix could be found.
                    if (m_branchNum == null)
                    {
                        AddLog("File not found: " + pngAssemblyInfoCommon);
                        return;
                    }
                }
                else
                {
                    // For target "10.3" this yields branch "V10_3_WMS", path "branches\V10_3_WMS"
                    // and suffix "_v103".
                    m_branch = "V" + ((string)m_cmbTargetWms.SelectedItem).Replace('.', '_') + "_WMS";
                    m_branchPath = Path.Combine(BRANCHES, m_branch);
                    m_branchNum = "_v" + ((string)m_cmbTargetWms.SelectedItem).Replace(".", "");
                }

                string dirname = Path.Combine(m_cpRoot, FILE_DEFAULT_BAT);
                if (m_cpDetails.Default_bat_exist)
                {
                    string[] lines = File.ReadAllLines(dirname);
                    for (int i = 0; i < lines.Length; ++i)
                    {
                        // Only the part before the first '=' is tested, so "set BranchDir=trunk"
                        // becomes "set BranchDir=branches\V10_3_WMS". Anything after a second '='
                        // on that line is dropped.
                        string[] parts = lines[i].Split('=');
                        if (parts[0].EndsWith("BranchDir"))
                        {
                            lines[i] = parts[0] + "=" + m_branchPath;
                        }
                    }
                    File.WriteAllLines(dirname, lines);
                    AddLog("Updated file: " + dirname);
                }
                else
                {
                    // When the project has no Default.bat, one is written with both variables.
                    // go.bat and run-dev.bat are then overwritten from embedded resources,
                    // whatever they held before.
                    string[] lines = new string[] { "set BranchDir=" + m_branchPath, "set CustProj=" + m_cpDetails.AliasName };
                    File.WriteAllLines(dirname, lines);
                    AddLog("Created file: " + dirname);

                    dirname = Path.Combine(m_cpRoot, "go.bat");
                    File.WriteAllText(dirname, Properties.Resources.go);
                    AddLog("Modified file: " + dirname);

                    dirname = Path.Combine(m_cpRoot, "Src\\CS-Script\\run-dev.bat");
                    File.WriteAllText(dirname, Properties.Resources.run_dev);
                    AddLog("Modified file: " + dirname + "  (please check its content)");
                }

                dirname = Path.Combine(m_cpRoot, "Src\\ChangeSboVersion.lnk");
                // The shortcut is created only when missing, so an existing one is never replaced.
                if (!File.Exists(dirname))
                {
                    File.WriteAllBytes(dirname, Properties.Resources.ChangeSboVersion);
                    AddLog("Created file: " + dirname);
                }

                dirname = Path.Combine(m_cpRoot, FILE_DEFAULT_BUILD);
                // Default.build must exist: reading a missing file throws, and the catch ends the
                // relink before Src is processed.
                string[] defBuildLines = ProcessDefaultBuild(File.ReadAllLines(dirname));
                if (defBuildLines != null)
                {
                    File.WriteAllLines(dirname, defBuildLines);
                    AddLog("Updated file: " + dirname);
                }

                // Runs after the build files are rewritten. Every file below Src is visited, and
                // the branch fields set above drive each path and name change.
                ProcessDir(Path.Combine(m_cpRoot, "Src"));

                dirname = Path.Combine(m_cpRoot, "Tools");
                // The Tools folder is only reported and never deleted.
                if (Directory.Exists(dirname))
                {
                    AddLog(Environment.NewLine + "IMPORTANT !!!");
                    AddLog("Folder " + dirname + " exists, but can now be removed (svn!)");
                    AddLog("     if you remove it, be sure that on the build-server in file");
                    AddLog("     c:\\Program Files (x86)\\CruiseControl.NET\\server\\ccnet.config");
                    AddLog("     the nant executable has the proper pathname for this custom project (like for CalvaRex)");
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining steps, and files already written stay changed.
                // The click handler still appends "Done." afterwards.
                AddWarningOrErrorLog(ex.Message, true);
            }
        }

        /// <summary>
        /// Depth-first walk: in each folder, subfolders are processed before the folder's own
        /// files.
        /// </summary>
        private void ProcessDir(string dir)
        {
            foreach (string d in Directory.EnumerateDirectories(dir))
            {
                ProcessDir(d);
            }

            foreach (string f in Directory.EnumerateFiles(dir))
            {
                ProcessFile(f);
            }
        }

        /// <summary>
        /// File post processing, according to file extension
        /// </summary>
        /// <param name="filePathName">Full path name of the file</param>
        private void ProcessFile(string filePathName)
        {
            bool fileProcessed = false;

            // The comparison is case-sensitive, so ".CS" or ".Sql" files fall through unprocessed.
            switch (Path.GetExtension(filePathName))
            {
                case ".csproj":
                case ".sln":
                    ProcessSlnOrCsproj(filePathName);
                    fileProcessed = true;
                    break;
                // .cs and .sql files are only scanned for warnings and never written, so no update
                // line is logged for them.
                case ".cs":
                    ProcessCs(filePathName);
                    break;
                case ".sql":
                    ProcessSql(filePathName);
                    break;
            }

            // The update line is logged for every .sln and .csproj visited, whether or not
            // ProcessSlnOrCsproj rewrote it.
            if (fileProcessed)
            {
                AddLog("Updated file: " + filePathName);
            }
        }

        /// <summary>
        /// Collapses each run of blank or whitespace-only lines into one empty line, trims trailing
        /// spaces and tabs, and turns leading tabs into spaces.
        /// </summary>
        private void AddLineToDeafultBuild(string line)
        {
            if (string.IsNullOrWhiteSpace(line))
            {
                if (!m_emptyLine)
                {
                    m_defaultBuildNewLines.Add(string.Empty);
                }
                m_emptyLine = true;
            }
            else
            {
                m_defaultBuildNewLines.Add(IndentWithSpaces(line.TrimEnd(' ', '\t')));
                m_emptyLine = false;
            }
        }

        /// <summary>
        /// Only the leading whitespace is converted: each tab there becomes four spaces and spaces
        /// stay. After the first other character, tabs are kept. "\t \tfoo\tbar" becomes four
        /// spaces, one space, four spaces, then "foo\tbar".
        /// </summary>
        private string IndentWithSpaces(string line)
        {
            if (!line.Contains('\t'))
            {
                return line;
            }

            StringBuilder sb = new StringBuilder();
            bool nonLeadingTab = true;
            for (int i = 0; i < line.Length; ++i)
            {
                if (nonLeadingTab)
                {
                    switch (line[i])
                    {
                        case '\t':
                            sb.Append("    ");
                            break;
                        case ' ':
                            sb.Append(line[i]);
                            break;
                        default:
                            sb.Append(line[i]);
                            nonLeadingTab = false;
                            break;

                    }
                }
                else
                {
                    sb.Append(line[i]);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Each line is split on double quotes. A property line such as &lt;property name="X"
        /// value="Y" /&gt; gives five parts, with the name at index 1 and the value at index 3, and
        /// that shape is what the first branch checks.
        /// </summary>
        private string[] ProcessDefaultBuild(string[] lines)
        {
            m_defaultBuildNewLines.Clear();
            m_emptyLine = false;
            bool vsSet = false;
            bool skipLines = false;
            for (int i = 0; i < lines.Length; ++i)
            {
                string[] parts = lines[i].Split('"');
                if (parts[0].Contains("<property name") && parts.Length >= 5 && parts[2].Contains("value="))
                {
                    switch (parts[1])
                    {
                        // Properties whose case only breaks add no line, which removes them from
                        // the output.
                        case "Tools.Visual_Studio_DevEnv": //element not used, remove it
                            break;
                        case "Tools.NUnit": //element not used, remove it
                            break;
                        case "Tools.FXCop": //element not used, remove it
                            break;
                        case "Tools.NCover": //element not used, remove it
                            break;
                        case "Tools.FXCop.Rules.Dir": //element not used, remove it
                            break;
                        case "Tools.FXCop.Dir": //element not used, remove it
                            break;
                        case "Source.Dir.PNG.Quality": //element not used, remove it
                            break;
                        case "SBO.Version":     //change to right SBO version
                            AddLineToDeafultBuild(BuildLineWithQuotationMarks(GetSboVersion(), 3, parts));
                            break;
                        // Written as "10.0" for both MSSQL and HANA targets, unlike SBO.Version.
                        case "SBO.Default.Version":     //currently this lowest service number is used with both SBO version
                            AddLineToDeafultBuild(BuildLineWithQuotationMarks("10.0", 3, parts));
                            break;
                        case "WMS.Branch":     //change to right WMS version
                            AddLineToDeafultBuild(BuildLineWithQuotationMarks(m_branchPath, 3, parts));
                            break;
                        case "Tools.MSBuild":     //change to VS2022 Professional
                            AddLineToDeafultBuild(BuildLineWithQuotationMarks("${local.programfilesdir}\\Microsoft Visual Studio\\2022\\Professional\\MSBuild\\Current\\Bin\\MSBuild.exe", 3, parts));
                            break;
                        case "Tools.Visual_Studio_14":
                        case "Tools.Visual_Studio_15":
                        case "Tools.Visual_Studio_16":     //change to VS2022 Professional
                            // vsSet keeps only the first Visual Studio property from versions 14
                            // to 17. An older one is renamed to Visual_Studio_17 with the new
                            // path, and every later one is dropped, so exactly one remains.
                            if (!vsSet)
                            {
                                parts[1] = "Tools.Visual_Studio_17";
                                AddLineToDeafultBuild(BuildLineWithQuotationMarks("${local.programfilesdir}\\Microsoft Visual Studio\\2022\\Professional\\Common7\\IDE\\devenv.exe", 3, parts));
                            }
                            vsSet = true;
                            break;
                        case "Tools.Visual_Studio_17":     //remains the VS2022 Professional
                            if (!vsSet)
                            {
                                AddLineToDeafultBuild(lines[i]);
                            }
                            vsSet = true;
                            break;
                        case "Tools.7zip":     //change to 7-Zip in current version
                            AddLineToDeafultBuild(BuildLineWithQuotationMarks("${local.basedir}\\..\\..\\..\\PNG\\${WMS.Branch}\\Tools\\7-Zip\\7z.exe", 3, parts));
                            break;
                        default:
                            AddLineToDeafultBuild(lines[i]);
                            break;
                    }
                }
                else if (parts[0].Contains("<exec program") && parts.Length >= 3 &&
                    parts[1].Contains("Visual_Studio_") && !parts[1].Contains("Visual_Studio_17") &&
                    !parts[1].Contains("Visual_Studio_8") && !parts[1].Contains("Visual_Studio_9"))
                {     //change to VS2022 Professional
                    AddLineToDeafultBuild(BuildLineWithQuotationMarks("${Tools.Visual_Studio_17}", 1, parts));
                }
                else if (parts[0].Contains("<zip zipfile") && parts.Length >= 3) //change to 7-Zip compatible
                {
                    skipLines = true;
                    AddLineToDeafultBuild("    <exec program=\"${Tools.7zip}\">");
                    AddLineToDeafultBuild("      <arg value=\"a\" />");
                    AddLineToDeafultBuild("      <arg value=\"-tzip\" />");
                    AddLineToDeafultBuild("      <arg value=\"${zipfile}\" />");
                    AddLineToDeafultBuild("      <arg value=\"-r\" />");
                    AddLineToDeafultBuild("      <arg value=\"-x!Mobile\\*\" />");
                    AddLineToDeafultBuild("      <arg value=\"-xr!${Zip.Directory}\" /> "); //7z.exe specialty: if more than one -x given, then it must be separated by extra space
                    AddLineToDeafultBuild("      <arg value=\"${Build.Directory.Original}\\*\" />");
                    AddLineToDeafultBuild("    </exec>");
                }
                else if (skipLines)
                {
                    if (lines[i].Contains("</zip>"))
                    {
                        skipLines = false;
                    }
                }
                else
                {
                    AddLineToDeafultBuild(lines[i]);
                }
            }
            // Always returns an array, possibly empty, and never null.
            return m_defaultBuildNewLines.ToArray();
        }

        private string GetSboVersion()
        {
            // Depends on the combo item order set in the designer: 0 is MSSQL, anything else is
            // HANA.
            return m_cmbTargetSbo.SelectedIndex == 0 ? "10.0" : "10.0H";
        }

        /// <summary>
        /// Rejoins quote-split parts, putting newValue at index posOfNewValue. For parts ["
        /// &lt;property name=", "WMS.Branch", " value=", "trunk", " /&gt;"], position 3 and value
        /// "branches\V10_3_WMS" give the same line with the new value in quotes.
        /// </summary>
        private string BuildLineWithQuotationMarks(string newValue, int posOfNewValue, string[] parts)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < posOfNewValue;++i)
            {
                sb.Append(parts[i]).Append('"');
            }
            sb.Append(newValue);
            for (int i = posOfNewValue + 1; i < parts.Length; ++i)
            {
                sb.Append('"').Append(parts[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Post processing of .sln or .csproj files
        /// </summary>
        /// <param name="filePathName"></param>
        private void ProcessSlnOrCsproj(string filePathName)
        {
            bool isCsProj = filePathName.EndsWith(".csproj", StringComparison.OrdinalIgnoreCase);
            // The test uses the whole upper-cased path, so any project under a folder whose name
            // contains "WorkflowScript" counts as a workflow assembly.
            bool isWFAssembly = isCsProj && filePathName.ToUpper().Contains("WORKFLOWSCRIPT");
            bool anyChanges = false;
            bool hasWfReference = false;
            bool hasSharedReference = false;
            bool hasFatClientReference = false;
            string rootNameSpace = null;
            string[] lines = File.ReadAllLines(filePathName);
            for (int i = 0; i < lines.Length; ++i)
            {
                string origLine = lines[i];

                // The three reference flags are collected only for .sln files and checked after
                // the loop.
                if (!isCsProj && lines[i].Contains("Fensanix.Sbo.Logex.WorkFlowSteps"))
                {
                    hasWfReference = true;
                }

                if (!isCsProj && lines[i].Contains("Fensanix.Sbo.Logex.Shared"))
                {
                    hasSharedReference = true;
                }

                if (!isCsProj && lines[i].Contains("Fensanix.Sbo.Logex.Execute.FatClient"))
                {
                    hasFatClientReference = true;
                }

                if (isWFAssembly)
                {
                    // RootNamespace must come before AssemblyName in the file. Otherwise
                    // rootNameSpace is still null and the fallback suffix replacement is used.
                    if (lines[i].Contains("RootNamespace"))
                    {
                        rootNameSpace = ExtractXmlValue(lines[i]);
                    }
                    else if (lines[i].Contains("AssemblyName"))
                    {
                        lines[i] = ChangeVersionForWfAssembly(lines[i], rootNameSpace);
                        if (string.IsNullOrEmpty(lines[i]))
                        {
                            // A null result means the AssemblyName element was not on a single
                            // line. This is reported with the file and its 1-based line number,
                            // and the whole relink stops.
                            throw new Exception(string.Format("File: {0} Line: {1}", filePathName, i + 1));
                        }

                        if (!origLine.Equals(lines[i]))
                        {
                            anyChanges = true;
                        }
                    }
                }

                //If SBO API is referenced, change assemblyVersion accordingly
                if (lines[i].Contains(@"<Reference") &&
                    lines[i].Contains(@"Interop.") &&
                    lines[i].Contains(@"Version"))
                {
                    string[] parts = lines[i].Split(',');
                    string[] version = GetSboVersion().Split('.');
                    parts[1] = " Version=" + version[0] + ".0.0.0";
                    lines[i] = string.Join(",", parts);
                    if (!origLine.Equals(lines[i]))
                    {
                        anyChanges = true;
                    }
                }

                //Relink file pathnames to PNG
                int posPng = lines[i].IndexOf(@"\PNG\");
                // Only the first \PNG\ on a line is relinked.
                if (posPng >= 0)
                {
                    lines[i] = ChangePathInLine(lines[i], posPng);
                    if (!origLine.Equals(lines[i]))
                    {
                        anyChanges = true;
                    }
                }
            }

            // These solution checks only add warnings. A solution whose path contains "FatClient"
            // must reference WorkFlowSteps, other solutions should not reference
            // Execute.FatClient, and every solution must reference Shared.
            if (!isCsProj && !hasWfReference && filePathName.Contains("FatClient"))
            {
                AddWarningOrErrorLog("Fensanix.Sbo.Logex.WorkFlowSteps project reference is missing from file: " + filePathName);
            }
            if (!isCsProj && hasFatClientReference && !filePathName.Contains("FatClient"))
            {
                AddWarningOrErrorLog("Fensanix.Sbo.Logex.Execute.FatClient project reference exist in file: " + filePathName + " - it can cause problems");
            }
            if (!isCsProj && !hasSharedReference)
            {
                AddWarningOrErrorLog("Fensanix.Sbo.Logex.Shared project reference is missing from file: " + filePathName);
            }

            // The file is rewritten only when an assembly name, interop version or PNG path
            // changed.
            if (anyChanges)
            {
                File.WriteAllLines(filePathName, lines);
            }
        }

        /// <summary>
        /// Change pathname in a line starting with \PNG\
        /// </summary>
        /// <param name="line">The pathname</param>
        /// <param name="pngPos">position of \PNG\ in the line</param>
        /// <returns>The processed line</returns>
        private string ChangePathInLine(string line, int pngPos)
        {
            // pngPos + 5 keeps everything up to and including "\PNG\". For example,
            // "..\PNG\trunk\Lib\Sbo\Sbo10.0\x.dll" with a HANA target and path
            // "branches\V10_3_WMS" becomes "..\PNG\branches\V10_3_WMS\Lib\Sbo\Sbo10.0H\x.dll".
            StringBuilder sb = new StringBuilder();
            sb.Append(line.Substring(0, pngPos + 5) + m_branchPath);
            string[] parts = line.Substring(pngPos + 5).Split('\\');
            int i; //first path element which must be copied
            if (parts[0].Equals(TRUNK, StringComparison.OrdinalIgnoreCase)) //PNG\trunk
            {
                i = 1; //Skip TRUNK as next element
            }
            else if (parts[0].Equals(BRANCHES, StringComparison.OrdinalIgnoreCase)) //PNG\branches\V-x-y_WMS
            {
                i = 2; //Skip BRANCHES and then branch as next elements
            }
            else
            {
                //Unexpected alignment, skip line
                return line;
            }

            // Under Lib\Sbo, the folder that follows is replaced by "Sbo" plus the selected SBO
            // version, so "Sbo10.0" and "Sbo10.0H" can swap places.
            bool isSboPath = parts[i].Equals("Lib", StringComparison.OrdinalIgnoreCase) && parts[i + 1].Equals("Sbo", StringComparison.OrdinalIgnoreCase);
            for (int j = i; j < parts.Length; ++j)
            {
                if (isSboPath && j == i + 2)
                {
                    sb.Append('\\').Append("Sbo" + GetSboVersion());
                }
                else
                {
                    sb.Append('\\').Append(parts[j]);
                }
            }

            return sb.ToString();
        }

        //On the given line of an xml parse value from single line tag or attribute
        private string ExtractXmlValue(string line)
        {
            // For "  <RootNamespace>Abc</RootNamespace>", the split gives ["  ", "RootNamespace",
            // "Abc", "/RootNamespace", ""], and index 2 is the value.
            return line.Split('<', '>')[2];
        }

        /// <summary>
        /// Returns null unless the line is exactly one opening tag, a value and one closing tag,
        /// which gives five parts when split on '&lt;' and '&gt;'.
        /// </summary>
        private string ChangeVersionForWfAssembly(string line, string rootNameSpace)
        {
            string[] parts = line.Split('<', '>');
            if (parts.Length != 5)
            {
                return null;
            }

            string wmsVerPart;
            //Take wmsVerPart based on root name space, independent from current wmsVerPart
            if (!string.IsNullOrEmpty(rootNameSpace) && parts[2].StartsWith(rootNameSpace))
            {
                wmsVerPart = rootNameSpace + m_branchNum;
            }
            else
            {
                //Take left side part of the last "_v" from assembly name
                wmsVerPart = parts[2];
                // Finds the last '_' that is not the final character. If a 'v' or 'V' follows it,
                // everything from there is replaced: "Wf_v95" becomes "Wf_v103". Otherwise the
                // name is kept, so "My_Script" stays unchanged.
                for (int i = parts[2].Length - 1; i >= 0; --i)
                {
                    if (parts[2][i] == '_' && i < parts[2].Length - 1)
                    {
                        if (parts[2][i + 1] != 'v' && parts[2][i + 1] != 'V')
                        {
                            break;
                        }
                        wmsVerPart = parts[2].Substring(0, i) + m_branchNum;
                        break;
                    }
                }
            }

            //Fit a wmsVerPart to the branch
            return parts[0] + "<" + parts[1] + ">" + wmsVerPart + "<" + parts[3] + ">" + parts[4];
        }

        /// <summary>
        /// Post processing of .cs file
        /// </summary>
        /// <param name="filePathName"></param>
        private void ProcessCs(string filePathName)
        {
            bool isAddOnPlugin = filePathName.EndsWith("AddOnPlugin.cs", StringComparison.OrdinalIgnoreCase);
            bool hasSaveFeedbackData = false;
            string[] lines = File.ReadAllLines(filePathName);
            for (int i = 0; i < lines.Length; ++i)
            {
                // Trimmed and upper-cased, so matches ignore case and full-line // comments are
                // skipped. Text after code on the same line is still scanned.
                string line = lines[i].Trim().ToUpper();
                string decsription = null;
                if (!line.StartsWith("//"))
                {
                    bool error = false;
                    if (line.Contains("SBOITEMTABLE.NAME"))
                    {
                        decsription = "SboItemTable.NAME";
                    }
                    else if (line.Contains("PMXITEMTABLE.NAME"))
                    {
                        decsription = "TordeniaItemTable.NAME";
                    }
                    else if (line.Contains("STARTUPVALUES.") && !line.Contains("STARTUPVALUES.GETSTARTUPVALUESFORCLIENT()"))
                    {
                        // This is the only .cs finding reported as an error; the other two are
                        // warnings.
                        decsription = "StartUpValues (without .GetStartUpValuesForClient())";
                        error = true;
                    }
                    if (!string.IsNullOrEmpty(decsription))
                    {
                        AddWarningOrErrorLog(string.Format("'{0}' found in file: {1} (line: {2})", decsription, filePathName, i + 1), error);
                    }
                    if (isAddOnPlugin && line.Contains("SAVEFEEDBACKDATATODATABASE"))
                    {
                        hasSaveFeedbackData = true;
                    }
                }
            }
            // Only files named AddOnPlugin.cs must contain a SaveFeedbackDataToDatabase call
            // outside a comment line.
            if (!hasSaveFeedbackData && isAddOnPlugin)
            {
                AddWarningOrErrorLog("SaveFeedbackDataToDatabase() method not found in file: " + filePathName);
            }
        }

        /// <summary>
        /// Post processing of .sql file
        /// </summary>
        /// <param name="filePathName"></param>
        private void ProcessSql(string filePathName)
        {
            string[] lines = File.ReadAllLines(filePathName);
            for (int i = 0; i < lines.Length; ++i)
            {
                string line = lines[i].Trim().ToUpper();
                //_file OITM, EXEC t_RespondingProcedures OITM and other tables could also exist
                if (!line.StartsWith("--") && Regex.IsMatch(line, "[^_A-Za-z']OITM[^A-Za-z']"))
                {
                    AddWarningOrErrorLog(string.Format("OITM table reference in file: {0} (line: {1})", filePathName, i + 1));
                }
            }
        }
    }
}
