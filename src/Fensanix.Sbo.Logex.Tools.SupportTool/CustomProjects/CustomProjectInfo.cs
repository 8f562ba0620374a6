/*
 * Scans a root folder of custom projects and builds one CustomProjectInfo for each branch or trunk
 * folder, then turns a selected entry into a list of description, value and status rows.
 * CollectCustomProjectData drives the scan. LoadDetails reads the Build folder first, then
 * ProcessDefaultBuild parses Default.build, then ProcessSolutionAndProjectFiles walks src. This
 * order matters because values taken from Default.build become the reference that project files
 * are checked against. Findings build up on the instance, in its Note text and in private
 * dictionaries keyed by solution or project file name, and GetProjectDetails reads them back to
 * emit errors, warnings and plain rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Linq.Expressions;

namespace CustomProjects
{
    /// <summary>
    /// Holds what the scan found for one project folder. A field whose file or folder was absent
    /// stays unset, and GetProjectDetails treats null or empty text as not found.
    /// </summary>
    public class CustomProjectInfo
    {
        #region * * * * * CustomProjectInfo props * * * * *
        public string Name { get; set; }
        public string Branch_or_Trunk { get; set; }
        /// <summary>
        /// Starts empty so later code can append with += and call Contains on it.
        /// </summary>
        public string Note { get; set; } = string.Empty;
        private string m_sboVer;
        /// <summary>
        /// Every assignment through this property also recomputes Hana: a value containing an
        /// uppercase 'H' sets it, and any other value clears it to null.
        /// </summary>
        public string SboVer 
        { 
            get { return m_sboVer; }
            set
            {
                 m_sboVer = value;
                m_hana = m_sboVer.Contains('H') ? "HANA" : null;
            }
        }
        private string m_hana;
        public string Hana { get { return m_hana; } }

        public string WmsVer { get; set; }
        /// <summary>
        /// Raw branch folder name, such as V18_2_0000, from which WmsVer and IVer are derived;
        /// project lines are also compared against this text.
        /// </summary>
        public string WmsVerPath;
        /// <summary>
        /// SboVer as it stood before Default.build replaced it, so the report can show both values
        /// when they differ.
        /// </summary>
        private string m_sboVerALt;
        public string BuildStatus { get; set; }
        public string LastBuild { get; set; }
        /// <summary>
        /// WmsVer as a number with dots removed, so V18.2 gives 182 and trunk gives 0; workflow
        /// assembly versions are compared against it.
        /// </summary>
        public int IVer;
        /// <summary>
        /// Non-empty text makes the report show the old-script warning. It is cleared when
        /// Default.build has a WMS.Branch line or when the project has no branch or trunk folder.
        /// </summary>
        public string OldBuildScript { get; set; } = "Old";
        public string DefaultSboVersion { get; set; }
        /// <summary>
        /// Value of the Customer.Name property in Default.build.
        /// </summary>
        public string AliasName;
        public bool Default_bat_exist;
        public bool Default_build_is_missing;

        /// <summary>
        /// Keyed by file name without its folder, so same-named files in different folders share
        /// one entry. Each list holds WMS branch names that differ from WmsVerPath, and even an
        /// empty list still puts the file in the report.
        /// </summary>
        private Dictionary<string, List<string>> SlnAndProjFileRefs=new Dictionary<string, List<string>>();
        /// <summary>
        /// For each file, the folder names after \Lib\Sbo\ that differ from SboVer; a key exists
        /// only when at least one such name was found.
        /// </summary>
        private Dictionary<string, List<string>> ProjFileSboRefs = new Dictionary<string, List<string>>();
        /// <summary>
        /// Keyed by workflow name; the first file that names a workflow fixes its entry.
        /// </summary>
        public Dictionary<string, Workflow> WFver = new Dictionary<string, Workflow>();
        /// <summary>
        /// Version is the number parsed from the assembly name, and IsCorrect records whether it
        /// equalled IVer at the time it was parsed.
        /// </summary>
        public class Workflow
        {
            public string Name;
            public int Version;
            public bool IsCorrect;
        }
        #endregion

        public CustomProjectInfo(string name, string bort)
        {
            this.Name = name;
            this.Branch_or_Trunk = bort;
        }

        /// <summary>
        /// Each direct child of rootDir is a project, and each of its subfolders named exactly
        /// branch or trunk yields its own entry, so a project can appear twice. A project with
        /// neither gets one not exist entry with OldBuildScript cleared and nothing loaded.
        /// </summary>
        public static List<CustomProjectInfo> CollectCustomProjectData(string rootDir)
        {
            List<CustomProjectInfo> list = new List<CustomProjectInfo>();
            foreach (var dir in Directory.EnumerateDirectories(rootDir))
            {
                var name = Path.GetFileName(dir);
                bool found = false;
                foreach (var path in Directory.EnumerateDirectories(dir))
                {
                    var bort = Path.GetFileName(path);
                    if (bort == "branch" || bort == "trunk")
                    {
                        found = true;
                        CustomProjectInfo projInfo = new CustomProjectInfo(name, bort);
                        list.Add(projInfo);
                        LoadDetails(path, projInfo);
                    }
                }
                if (!found)
                {
                    CustomProjectInfo projInfo = new CustomProjectInfo(name, "not exist");
                    projInfo.OldBuildScript = string.Empty;
                    list.Add(projInfo);
                }
            }
            return list;    
        }
        /// <summary>
        /// Without Default.build nothing else is read; only the note and the missing flag are set.
        /// Otherwise the SBO version comes from digit-named folders under Build, or else from a
        /// search of src, and after that Default.build and the project files are read.
        /// </summary>
        private static void LoadDetails(string path,CustomProjectInfo cpInfo)
        {
            var defaultBuild = Path.Combine(path, "Default.build");
            if (!File.Exists(defaultBuild))
            {
                cpInfo.Note = "Default.build not exist";
                cpInfo.Default_build_is_missing = true;
                return;
            }
            cpInfo.Default_bat_exist = File.Exists(Path.Combine(path, "Default.bat"));
            // Build failed is set when Build\Zip is absent; the else branch below overwrites it
            // with No build when Build itself is absent.
            var zipPath = Path.Combine(path, "Build\\Zip");
            if (!Directory.Exists(zipPath))
            {
                cpInfo.BuildStatus = "Build failed";
            }
            var buildPath = Path.Combine(path, "Build");        // see if build is correct
            if (Directory.Exists(buildPath))
            {
                if (Directory.Exists(Path.Combine(path, "Build\\Zip")))
                {
                    // Starts at MinValue so that any zip is newer. If the folder holds no .zip
                    // file, LastBuild is still formatted from MinValue instead of being left
                    // empty.
                    DateTime created = DateTime.MinValue;
                    foreach (var file in Directory.EnumerateFiles(Path.Combine(path, "Build\\Zip")))
                    {
                        if (Path.GetExtension(file) == ".zip")
                        {
                            FileInfo fi = new FileInfo(file);
                            if (fi.CreationTime > created)
                            {
                                created = fi.CreationTime;
                            }
                        }
                    }
                    cpInfo.LastBuild = created.ToString("yyyy-MM-dd");

                }
                bool foundSboVer = false;
                StringBuilder sboVersions = new StringBuilder();
                // Subfolders of Build whose names start with a digit are taken as SBO versions and
                // joined with spaces; for example, folders 9.3 and 10.0 can give SboVer SBO9.3
                // 10.0 after trimming.
                foreach (var verPath in Directory.EnumerateDirectories(Path.Combine(path, "Build")))
                {
                    var ver = Path.GetFileName(verPath);
                    if (char.IsDigit(ver[0]))
                    {
                        foundSboVer = true;
                        sboVersions.Append(ver+" ");
                    }
                }
                if(foundSboVer)
                {
                    cpInfo.SboVer= "SBO" + CorrectSboVer(sboVersions.ToString());
                }
                else
                {
                    // With no version folder, the version is taken from file names and references
                    // under src.
                    string ver = SearchSboVersion(Path.Combine(path, "src"), 0);
                    if (!string.IsNullOrEmpty(ver))
                    {
                        cpInfo.SboVer = "SBO" + CorrectSboVer(ver);
                    }
                }
            }
            else
            {
                cpInfo.BuildStatus = "No build";
                string ver= SearchSboVersion(Path.Combine(path, "src"), 0);
                if(!string.IsNullOrEmpty(ver))
                {
                    cpInfo.SboVer = "SBO" + CorrectSboVer(ver);
                }
            }
            // Runs after the Build-folder steps so its SBO.Version replaces their value, which is
            // kept as the alternate. It runs before the project scan so that Default.build's
            // branch becomes the WMS reference.
            ProcessDefaultBuild(cpInfo, File.ReadAllLines(defaultBuild));
            string srcPath = Path.Combine(path, "src");
            if (Directory.Exists(srcPath))
                ProcessSolutionAndProjectFiles(cpInfo, srcPath, 0);
        }
        /// <summary>
        /// Reads every .csproj and .sln file in path, then recurses while deep is below 3, so src
        /// and three levels beneath it are searched.
        /// </summary>
        private static void ProcessSolutionAndProjectFiles(CustomProjectInfo cpInfo, string path, int deep)
        {
            foreach (var file in Directory.EnumerateFiles(path))
            {
                string ext = Path.GetExtension(file);
                if (ext == ".csproj")
                {
                    ProcProjectFile(cpInfo, Path.GetFileName(file), File.ReadAllLines(file));
                }
                else if (ext == ".sln")
                {
                    ProcSolutionFile(cpInfo, Path.GetFileName(file), File.ReadAllLines(file));
                }
            }
            if (deep < 3)
            {
                foreach (var directory in Directory.EnumerateDirectories(path))
                {
                    ProcessSolutionAndProjectFiles(cpInfo, directory, deep + 1);
                }
            }
        }
        /// <summary>
        /// Solution files get the same line scan as project files.
        /// </summary>
        private static void ProcSolutionFile(CustomProjectInfo cpInfo, string filename,  string[] lines)
        {
            ProcProjectFile(cpInfo, filename, lines);
        }
        /// <summary>
        /// Registers the file, then checks each line. The first \branches\ reference becomes the
        /// WMS reference if none exists yet, later differing ones are noted for this file,
        /// \Lib\Sbo\ folders on those same lines are checked against SboVer, and WorkflowScript
        /// assembly names are checked against IVer.
        /// </summary>
        private static void ProcProjectFile(CustomProjectInfo cpInfo, string filename, string[] lines)
        {
            // True when Default.build or an earlier file already set WmsVer, so only a scan with
            // no prior reference takes its first branch as the reference.
            bool wmsVerRefFound = !string.IsNullOrEmpty(cpInfo.WmsVer);
            if (!cpInfo.SlnAndProjFileRefs.ContainsKey(filename))
            {
                cpInfo.SlnAndProjFileRefs.Add(filename, new List<string>());
            }
            foreach (var line in lines)
            {
                int offset = line.IndexOf(@"\branches\", StringComparison.OrdinalIgnoreCase);
                if (offset >= 0)        // WMS version reference
                {
                    if (wmsVerRefFound)                             // not first occurrence
                    {
                        if (!line.Contains(cpInfo.WmsVerPath))      // another wms branch reference comparing first occurrence
                        {
                            // 10 is the length of \branches\, so path[0] is the folder right after
                            // it; for example, ..\branches\V18_2_0000\Lib gives V18_2_0000.
                            var path = line.Substring(offset + 10).Split('\\');
                            // The per-file list keeps a branch from being appended to Note or
                            // reported twice for the same file.
                            if (!cpInfo.SlnAndProjFileRefs[filename].Contains(path[0]))
                            {
                                cpInfo.Note += $" (Ref:{path[0]})";
                                cpInfo.SlnAndProjFileRefs[filename].Add(path[0]);
                            }
                            // BAD reference to WMS: take the note
                        }
                    }
                    else                                            // first occurrence:             
                    {
                        var path = line.Substring(offset + 10).Split('\\');                         // use it as reference
                        // WmsVer and IVer are derived from the folder name here in the same way as
                        // from Default.build.
                        cpInfo.WmsVerPath = path[0];
                        cpInfo.WmsVer = GetBranchVersion(cpInfo.WmsVerPath);
                        cpInfo.IVer = GetIntVersion(cpInfo.WmsVer);
                        wmsVerRefFound = true;
                    }
                    // Only lines that already hold a \branches\ reference are checked for
                    // \Lib\Sbo\; 9 is the length of that marker.
                    offset = line.IndexOf(@"\Lib\Sbo\", StringComparison.OrdinalIgnoreCase);
                    if(offset >= 0)
                    {
                        var calVer = line.Substring(offset + 9).Split('\\');                        // referenced sappbouiCOM 
                        // Compared with the full SboVer, including its SBO prefix, and ignoring
                        // case, so a folder named sbo9.3 matches SboVer SBO9.3.
                        if (!calVer[0].Equals(cpInfo.SboVer, StringComparison.OrdinalIgnoreCase))
                        {
                            if (!cpInfo.ProjFileSboRefs.ContainsKey(filename))
                            {
                                cpInfo.ProjFileSboRefs.Add(filename, new List<string>());
                            }
                            if (!cpInfo.ProjFileSboRefs[filename].Contains(calVer[0]))
                            {
                                cpInfo.ProjFileSboRefs[filename].Add(calVer[0]);
                            }

                        }
                    }

                }
                // For example, <AssemblyName>WorkflowScript_Abc_V182</AssemblyName> is split on
                // '>' and cut at '<' to WorkflowScript_Abc_V182. The second-to-last '_' part, Abc,
                // is the name, and the last part without its first character, 182, is the version.
                if(line.Contains(@"AssemblyName>WorkflowScript"))
                {
                    var field = line.Split(new char[] { '>' });
                    offset= field[1].IndexOf('<');
                    field = field[1].Substring(0, offset).Split(new char[] { '_' });       // proj file name field
                    int idx = field.Length - 2;
                    int nwf = 0;
                    // If parsing fails, nwf stays 0, which matches IVer only for trunk.
                    int.TryParse(field[field.Length - 1].Substring(1), out nwf);    // version number
                    if (!cpInfo.WFver.ContainsKey(field[idx]))
                    {
                        cpInfo.WFver.Add(field[idx], new Workflow() { Name = field[idx], Version = nwf, IsCorrect = nwf == cpInfo.IVer });
                    }
                    // Any mismatch adds the generic note, even for a workflow already recorded.
                    // The note is appended only once because its own text contains WF ver.
                    if (nwf != cpInfo.IVer)
                    {
                        // add generic warning          
                        if (!cpInfo.Note.Contains("WF ver"))
                        {
                            cpInfo.Note += "(WF version error)";
                        }
                    }
                }

            }

        }
        /// <summary>
        /// Takes each property from the first line that yields it and ignores later matches. One
        /// line can satisfy several checks because they are independent ifs, and
        /// SBO.Default.Version lines do not contain SBO.Version, so the two are read separately.
        /// </summary>
        private static void ProcessDefaultBuild(CustomProjectInfo cpInfo, string[] lines)
        {
            bool found_wmsver = false;
            bool found_defversion = false;
            bool found_sboversion = false;
            bool found_appname = false;
            foreach (var line in lines)
            {

                if (!found_wmsver)
                {
                    if (line.Contains("branches") || line.Contains("WMS.Branch"))
                    {
                        // A WMS.Branch property clears OldBuildScript, so the report shows no
                        // old-script warning.
                        if (line.Contains("WMS.Branch"))
                        {
                            cpInfo.OldBuildScript = string.Empty;
                        }
                        cpInfo.WmsVerPath = GetBranch(GetPropertyValue(line));
                        // If no branch folder can be extracted, later lines are still tried.
                        if (!string.IsNullOrEmpty(cpInfo.WmsVerPath))
                        {
                            found_wmsver = true;
                            cpInfo.WmsVer = GetBranchVersion(cpInfo.WmsVerPath);
                            cpInfo.IVer = GetIntVersion(cpInfo.WmsVer);
                        }
                    }
                }
                if(!found_sboversion)
                {
                    if (line.Contains("SBO.Version"))
                    {
                        // A version already found in the Build folder or in src is kept as the
                        // alternate before this value replaces it.
                        if(!string.IsNullOrEmpty(cpInfo.SboVer))
                        {
                            cpInfo.m_sboVerALt = cpInfo.SboVer;
                        }
                        // The SBO prefix matches the form of the folder-derived value, so value
                        // 10.0 gives SBO10.0; the setter also recomputes Hana.
                        cpInfo.SboVer = "SBO" + GetPropertyValue(line);
                        found_sboversion = true;
                    }
                }
                if (!found_defversion)
                {
                    if (line.Contains("SBO.Default.Version"))
                    {
                        found_defversion = true;
                        cpInfo.DefaultSboVersion = GetPropertyValue(line);
                    }
                }
                if(!found_appname)
                {
                    if (line.Contains("Customer.Name"))
                    {
                        found_appname = true;
                        cpInfo.AliasName = GetPropertyValue(line);
                    }
                }

            }
        }
        /// <summary>
        /// Expects WmsVer text such as V18.2: the first character is dropped and the dots removed,
        /// giving 182. Trunk gives 0, and text that is not all digits after that throws
        /// FormatException.
        /// </summary>
        private static int GetIntVersion(string sVer)
        {
            if(sVer=="trunk")
            {
                return 0;
            }
            return Convert.ToInt32(sVer.Substring(1).Replace(".", ""));
        }

        /// <summary>
        /// Returns the folder after "branches", e.g. "...\branches\V18_2_0000\src" gives
        /// "V18_2_0000"; returns an empty string if no such segment exists.
        /// </summary>
        private static string GetBranch(string path)
        {
            // A value starting with trunk is returned unchanged instead of being searched.
            if (path.StartsWith("trunk"))
            {
                return path;
            }
            int offset = path.IndexOf("branches", StringComparison.OrdinalIgnoreCase);
            if (offset < 0)
                return string.Empty;
            var arr = path.Substring(offset).Split(new char[] { '\\' });
            return arr.Length > 1 ? arr[1] : string.Empty;
        }
        /// <summary>
        /// Splits the line on spaces and markup characters and returns the token after the first
        /// value token, so &lt;property name="SBO.Version" value="10.0" /&gt; gives 10.0. A line
        /// without a value token gives an empty string, and because '-' and '/' are separators, a
        /// value containing them is cut at the first one.
        /// </summary>
        private static string GetPropertyValue(string line)
        {
            var field = line.Split(new[] { ' ', '=', ',', '"', '<', '>', '/', '!', '-' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < field.Length; i++)
            {
                if (field[i] == "value")
                {
                    return field[i + 1];
                }
            }
            return string.Empty;

        }
        /// <summary>
        /// Replaces underscores with dots and drops the last five characters, then a trailing ".1":
        /// "V18_2_1_0000" gives "V18.2".
        /// </summary>
        private static string GetBranchVersion(string oVer)
        {
            // Trunk passes through unchanged, and GetIntVersion then maps it to 0.
            if(oVer=="trunk")
            {
                return oVer;
            }
            var branch = oVer.Replace('_', '.');                // strip _0000
            // The last five characters are dropped whatever they are; for example, V18_2_0000
            // becomes V18.2.0000 and then V18.2.
            branch = branch.Substring(0, branch.Length - 5);
            if (branch.EndsWith(".1"))                          // strip . 1
                return branch.Substring(0, branch.Length - 2);
            return branch;
        }
        /// <summary>
        /// Trims the space-separated list. A lone 9 becomes 9.0, but a 9 inside a longer list such
        /// as 9 10.0 is left as it is.
        /// </summary>
        private static string CorrectSboVer(string ver)
        {
            if (ver.Trim() == "9")
            {
                return "9.0";
            }
            return ver.Trim();
            
        }
        /// <summary>
        /// Collects versions from .sln and .csproj files in one folder. A file name containing SBO
        /// gives the text after it, so AppSBO10.0.csproj gives 10.0; otherwise, quoted values on
        /// lines containing .SBO supply their file name instead. Returns the space-separated list
        /// for the first folder that yields any, searching subfolders depth-first up to three
        /// levels down, or null.
        /// </summary>
        private static string SearchSboVersion(string path, int deep)
        {
            if (Directory.Exists(path))
            {
                StringBuilder builder = new StringBuilder();
                foreach (string filename in Directory.EnumerateFiles(path))
                {
                    string ext = Path.GetExtension(filename);
                    if (ext==".sln" || ext==".csproj")
                    {
                        string name = Path.GetFileNameWithoutExtension(filename);
                        int off = name.IndexOf("SBO");
                        if (off >= 0)
                        {
                            AddSboVerToString(builder, name.Substring(off + 3));
                        }
                        else
                        {
                            var lines = File.ReadAllLines(filename);
                            foreach (var line in lines)
                            {
                                if (line.Contains(".SBO"))
                                {
                                    var field = line.Split(new char[]{'"'});
                                    foreach (var fl in field)
                                    {
                                        // A quoted value must also contain a backslash; for
                                        // example, ..\Lib\Ui.SBO10.0.dll loses its folders and its
                                        // .dll to give Ui.SBO10.0, then 10.0.
                                        if(fl.Contains(".SBO") && fl.Contains('\\'))
                                        {
                                            name = Path.GetFileNameWithoutExtension(fl);
                                            AddSboVerToString(builder, name.Substring(name.IndexOf("SBO") + 3));
                                        }
                                    }
                                    
                                    
                                }
                            }

                        }
                    }
                }
                if (builder.Length > 0)
                {
                    return builder.ToString();
                }
                if (deep < 3)
                {
                    foreach (string dir in Directory.EnumerateDirectories(path))
                    {
                        string ss = SearchSboVersion(dir, deep + 1);
                        // The first subfolder result ends the search, and later sibling folders
                        // are not visited.
                        if (ss != null) return ss;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Skips a version whose text followed by a space already appears in the builder, so a
        /// version repeated across files is listed once.
        /// </summary>
        private static void AddSboVerToString(StringBuilder sb, string ver)
        {
            if (!sb.ToString().Contains(ver + " "))
            {
                sb.Append(ver + " ");
            }
        }

        /// <summary>
        /// Finds the first entry with the given name and branch text and returns its report rows in
        /// a fixed order, or null when none matches. Entries marked not exist, or missing
        /// Default.build, stop after a short error row.
        /// </summary>
        public static List<CustomProjectInfoDetails> GetProjectDetails(string name, string branch, List<CustomProjectInfo> cpList)
        {
            var list = new List<CustomProjectInfoDetails>();
            foreach (var cp in cpList)
            {
                if (name == cp.Name && branch == cp.Branch_or_Trunk)
                {
                    list.Add(new CustomProjectInfoDetails("Custom project name", cp.Name));
                    if (cp.Branch_or_Trunk == "not exist")
                    {
                        list.Add(new CustomProjectInfoDetails("Note", "not a custom project", NoteStatus.Error));
                        return list;
                    }
                    else
                    {
                        list.Add(new CustomProjectInfoDetails("Branch or trunk", cp.Branch_or_Trunk));
                    }


                    if (cp.Default_build_is_missing)
                    {
                        list.Add(new CustomProjectInfoDetails("Default.build", "the file is missing", NoteStatus.Error));
                        return list;
                    }
                    // The customer name is shown only when it differs from the folder name,
                    // ignoring case.
                    if (!string.IsNullOrEmpty(cp.AliasName) && !cp.Name.Equals(cp.AliasName, StringComparison.OrdinalIgnoreCase))
                    {
                        list.Add(new CustomProjectInfoDetails("Customer name in Default.build", cp.AliasName));
                    }
                    list.Add(new CustomProjectInfoDetails("SAP B1 version", cp.SboVer));
                    // Shown when the version found in Build or src differs from the one in
                    // Default.build.
                    if (!string.IsNullOrEmpty(cp.m_sboVerALt) && cp.m_sboVer!= cp.m_sboVerALt)
                    {
                        list.Add(new CustomProjectInfoDetails("Alternate SAP B1 version reference", cp.m_sboVerALt, NoteStatus.Warning));
                    }
                    list.Add(new CustomProjectInfoDetails("Database type", string.IsNullOrEmpty(cp.Hana) ? "MsSql" : cp.Hana));
                    list.Add(new CustomProjectInfoDetails("WMS version", cp.WmsVer));
                    // OldBuildScript keeps its initial value unless Default.build has a WMS.Branch
                    // line.
                    if (!string.IsNullOrEmpty(cp.OldBuildScript))
                    {
                        list.Add(new CustomProjectInfoDetails("Default.build", "the script is old (< 18.2)", NoteStatus.Warning));
                    }
                    if (!string.IsNullOrEmpty(cp.DefaultSboVersion))
                    {
                        bool error = false;
                        // An error only when the default version starts with 9 and a WmsVer of at
                        // least seven characters sorts after V2020.08, for example V2021.02. Trunk
                        // and names like V18.2 are too short and stay a warning.
                        if (cp.DefaultSboVersion[0] == '9' && cp.WmsVer != null && cp.WmsVer.Length >= 7 && cp.WmsVer.ToUpper().CompareTo("V2020.08") > 0)
                        {
                            error = true;
                        }
                        list.Add(new CustomProjectInfoDetails("Default.build", "Default Sbo version is set to "+cp.DefaultSboVersion,
                            error? NoteStatus.Error: NoteStatus.Warning));
                    }

                    if (!cp.Default_bat_exist && !string.IsNullOrEmpty(cp.WmsVer))
                    {
                        // Warns for a WmsVer starting with V1 or V2 that sorts after V18.1, such
                        // as V18.2 or V2020.08, but not for V17.3 or V18.1 itself.
                        if (cp.WmsVer.ToUpper().StartsWith("V1") || cp.WmsVer.ToUpper().StartsWith("V2"))
                        {
                            if (cp.WmsVer.ToUpper().CompareTo("V18.1") > 0)
                            {
                                list.Add(new CustomProjectInfoDetails("Default.bat", "file is missing", NoteStatus.Warning));
                            }
                        }
                    }
                    // Without a zip date, BuildStatus gives the reason: Build failed when
                    // Build\Zip is absent, No build when Build is absent.
                    if (string.IsNullOrEmpty(cp.LastBuild))
                    {
                        list.Add(new CustomProjectInfoDetails("Build status", cp.BuildStatus, NoteStatus.Error));
                    }
                    else
                    {
                        list.Add(new CustomProjectInfoDetails("Last build", cp.LastBuild));
                    }
                    // Each scanned solution or project file gets its own rows: errors for
                    // differing WMS branches, warnings for differing SBO references and workflow
                    // versions, or a single Ok row when none apply.
                    foreach (var item in cp.SlnAndProjFileRefs)
                    {
                        bool foundErr = false;
                        if (item.Value.Count > 0)
                        {
                            foundErr = true;
                            foreach (var br in item.Value)
                            {
                                list.Add(new CustomProjectInfoDetails(item.Key, "Bad reference to WMS branch: " + br, NoteStatus.Error));
                            }

                        }
                        if (cp.ProjFileSboRefs.ContainsKey(item.Key))
                        {
                            foundErr = true;
                            foreach (var sb in cp.ProjFileSboRefs[item.Key])
                            {
                                list.Add(new CustomProjectInfoDetails(item.Key, "Incorrect reference to " + sb, NoteStatus.Warning));
                            }

                        }
                        if (item.Key.StartsWith("WorkflowScript_") && item.Key.EndsWith(".csproj"))
                        {
                            // Strips .csproj (7 characters) and WorkflowScript_ (15 characters),
                            // so WorkflowScript_Abc.Sub.csproj gives Abc.Sub, which falls back to
                            // Abc when no workflow is recorded under the full text.
                            string wfName = item.Key.Substring(0, item.Key.Length - 7).Substring(15);
                            if (!cp.WFver.ContainsKey(wfName) && wfName.Contains('.'))
                            {
                                wfName = wfName.Split(new char[] { '.' })[0];
                            }
                            if (cp.WFver.ContainsKey(wfName) && !cp.WFver[wfName].IsCorrect)
                            {
                                foundErr = true;
                                list.Add(new CustomProjectInfoDetails(item.Key, $"Bad version: {cp.WFver[wfName].Version}", NoteStatus.Warning));
                            }
                        }
                        if (!foundErr)
                        {
                            list.Add(new CustomProjectInfoDetails(item.Key, "Ok"));
                        }
                    }
                    return list;
                }
            }
            return null;

        }
    }

    /// <summary>
    /// One report row; its values are set once by a constructor and are read-only afterwards.
    /// </summary>
    public class CustomProjectInfoDetails
    {
        public string Description { get; private set; }
        public string Value { get; private set; }
        public string Status { get; private set; }

        /// <summary>
        /// Takes the status text as given, with null meaning a plain row.
        /// </summary>
        public CustomProjectInfoDetails(string desc, string val, string status = null)
        {
            SetProperties(desc, val, status);
        }

        /// <summary>
        /// Maps Error and Warning to ERROR and WARNING text; Info and any other value give a null
        /// status, the same as a plain row.
        /// </summary>
        public CustomProjectInfoDetails(string desc, string val, NoteStatus ns)
        {
            switch (ns)
            {
                case NoteStatus.Error:
                    SetProperties(desc, val, "ERROR");
                    break;
                case NoteStatus.Warning:
                    SetProperties(desc, val, "WARNING");
                    break;
                default:
                    SetProperties(desc, val, null);
                    break;
            }
        }

        private void SetProperties(string desc, string val, string status)
        {
            Description = desc;
            Value = val;
            Status = status;
        }
    }

    public enum NoteStatus { Info, Error, Warning }
}
