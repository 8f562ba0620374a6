/*
 * Represents one component slot in a system configuration and pairs the component found installed
 * with the one available to install. Only the members without XmlIgnore are stored in XML, so
 * InstalledComponent is kept while the available component, versions, directory, state and
 * environment are runtime values that must be set again after loading. Name and GetComponent both
 * prefer the installed component over the available one, and CompareTo sorts on that choice.
 * FullName and InstallMapFull place the " TEST" marker, and MakeInstallDirectory joins them into a
 * target path.
 */
namespace Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration
{
    using System;
    using System.IO;
    using System.Xml.Serialization;
    using Foundation.Utilities;
    using Fensanix.Sbo.Logex.Tools.GarviRa.Providers;
    using Fensanix.Sbo.Logex.Tools.GarviRa.UI;

    [System.Serializable]
    public class FensanixComponentConfiguration : IComparable<FensanixComponentConfiguration>
    {
        [DataGridViewColumnSetting(false)]
        public string Code { get; set; }

        [DataGridViewColumnSetting(false)]
        public string InstallName { get; set; }

        /// <summary>
        /// Computed and not serialized; it gives null when neither the installed nor the available
        /// component is set.
        /// </summary>
        [XmlIgnore]
        [DataGridViewColumnSetting("Name", true, true)]
        public string Name 
        {
            get 
            {
                if (this.InstalledComponent == null)
                {
                    return this.AvailableComponent == null ? null : this.AvailableComponent.Name;
                }
                else
                {
                    return this.InstalledComponent.Name; 
                }
            }
        }

        /// <summary>
        /// FullName adds the suffix for any environment other than Production, while InstallMapFull
        /// adds it only for Test and only when InstallMap is non-empty.
        /// </summary>
        public string FullName
        {
            get
            {
                // For example, Name "Tools", alias "DB1", Test environment, empty InstallMap gives
                // "Tools (DB1) TEST". With a non-empty InstallMap, " TEST" moves into
                // InstallMapFull instead.
                return this.Name + (string.IsNullOrEmpty(this.SboConnectionAlias) ? "" : " (" + this.SboConnectionAlias + ")") + (Environment == InstallEnvironment.Production 
                    ? "" : string.IsNullOrEmpty(this.InstallMap) ? " TEST" : "");
            }
        }

        [DataGridViewColumnSetting(false)]
        public string InstallMap { get; set; }

        public string InstallMapFull
        {
            get
            {
                // A null InstallMap outside Test still yields an empty string, because string
                // concatenation treats null as empty, so callers never get null here.
                return this.InstallMap + ((Environment == InstallEnvironment.Test) && !string.IsNullOrEmpty(this.InstallMap) ? " TEST" : "");
            }
        }

        public string SboConnectionAlias { get; set; }

        [DataGridViewColumnSetting("Required", true, false)]
        public bool Required { get; set; }

        [DataGridViewColumnSetting(false)]
        [XmlIgnore]
        public SystemConfiguration Parent { get; set; }

        [DataGridViewColumnSetting(false)]
        [XmlIgnore]
        public InstallEnvironment Environment { get; set; }

        [DataGridViewColumnSetting(false)]
        [XmlIgnore]
        public InstallState InstallState { get; set; }

        [DataGridViewColumnSetting("Install directory", true, true)]
        [XmlIgnore]
        public string InstallDirectory { get; set; }

        /// <summary>
        /// Unlike AvailableComponent, this is serialized, so a saved configuration remembers what
        /// was installed.
        /// </summary>
        [DataGridViewColumnSetting(false)]
        public FensanixComponent InstalledComponent { get; set; }

        [DataGridViewColumnSetting("Installed Version", true, true)]
        [XmlIgnore]
        public string InstalledVersion { get; set; }

        [DataGridViewColumnSetting(false)]
        [XmlIgnore]
        public FensanixComponent AvailableComponent { get; set; }

        [DataGridViewColumnSetting("Available Version", true, true)]
        [XmlIgnore]
        public string AvailableVersion { get; set; }

        [XmlIgnore]
        public bool IsService
        {
            get
            {
                // Service detection depends on the display name containing "License" or
                // "ScaleComm".
                return this.FullName.Contains("License") || this.FullName.Contains("ScaleComm");
            }
        }

        #region Methods

        /// <summary>
        /// A shallow copy. Install state, the installed component, InstallName and Environment are
        /// not copied.
        /// </summary>
        public virtual FensanixComponentConfiguration Clone()
        {
            return new FensanixComponentConfiguration()
                   {
                       Code = this.Code,
                       Parent = this.Parent,
                       AvailableComponent = this.AvailableComponent,
                       AvailableVersion = this.AvailableVersion
                   };
        }

        public int CompareTo(FensanixComponentConfiguration other)
        {
            // GetComponent must not return null, otherwise sorting throws. Order is by
            // DisplayOrder, then Code, then Name.
            int i = this.GetComponent().DisplayOrder.CompareTo(other.GetComponent().DisplayOrder);
            if (i != 0)
                return i;

            // Null codes sort before any non-null code.
            i = string.Compare(this.Code, other.Code);
            if (i != 0)
                return i;

            return string.Compare(this.Name, other.Name);
        }

        /// <summary>
        /// Returns null only when both components are unset, which CompareTo does not tolerate.
        /// </summary>
        public FensanixComponent GetComponent()
        {
            if (this.InstalledComponent == null)
            {
                return this.AvailableComponent;
            }

            return this.InstalledComponent;
        }

        public string MakeInstallDirectory(string targetDirectory)
        {
            // For example, target "C:\P", InstallMapFull "\Server TEST" and name "Tools" give
            // "C:\P\Server TEST\Tools", because leading separators of the map are trimmed so
            // Path.Combine keeps the target directory.
            return Path.Combine(targetDirectory, 
                                this.InstallMapFull.TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar),
                                StringHelper.MakeValidFileName(string.IsNullOrEmpty(this.InstallName) ? this.FullName : this.InstallName));
        }
        #endregion Methods
    }
}
