namespace Fensanix.Sbo.Logex.Tools.GarviRa.Business
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Attribute class which contains information about the product list file
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class FensanixComponentAttribute : Attribute
    {
        /// <summary>
        /// initializes a new instance of the <see cref="FensanixComponentAttribute" /> class
        /// </summary>
        /// <param name="componentCode">The component code.</param>
        public FensanixComponentAttribute(string componentCode)
        {
            this.ComponentCode = componentCode;
        }

        /// <summary>
        /// Component code for Fensanix Suite Setup Program
        /// </summary>
        public string ComponentCode { get; set; }
    }

    /// <summary>
    /// General information about the Fensanix IPC product/component
    /// </summary>
    public class FensanixComponent
    {
        /// <summary>
        /// Gets or sets the component code. The code must correspond with the .NET setup provider class attribute <see cref="FensanixComponentAttribute"/>.
        /// </summary>
        [XmlAttribute(@"code")]
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the displayed name of the component
        /// </summary>
        [XmlAttribute(@"name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the root folder of the component relative to the main setup program root directory.
        /// </summary>
        [XmlAttribute(@"baseAssembly")]
        public string BaseAssembly { get; set; }

        /// <summary>
        /// Gets or sets the path of the configuration file relative to the main setup program root directory.
        /// </summary>
        [XmlAttribute(@"configAssembly")]
        public string ConfigAssembly { get; set; }

        /// <summary>
        /// Gets or sets whether multiple instances of the component can be installed
        /// </summary>
        [XmlAttribute(@"multiInstance")]
        public bool MultiInstance { get; set; }

        /// <summary>
        /// Gets or sets the display order number
        /// </summary>
        [XmlAttribute(@"displayOrder")]
        public int DisplayOrder { get; set; }

        /// <summary>
        /// Gets or sets the path of the source directory
        /// </summary>
        [XmlIgnore]
        public string SourceDirectory { get; set; }

        /// <summary>
        /// Gets or sets the part of the installation path for the component.
        /// Example: \Server
        /// </summary>
        [XmlAttribute(@"installMap")]
        public string InstallMap { get; set; }

        /// <summary>
        /// Gets or sets the folder name for installation
        /// </summary>
        [XmlAttribute(@"installName")]
        public string InstallName { get; set; }
    }
    
    /// <summary>
    /// Collection of codes available for the components of this product
    /// </summary>
    public static class FensanixComponentCodes
    {
        /// <summary>
        /// Fensanix SBO Logex Enterprise Fat Client
        /// </summary>
        public const string FensanixSboLogexFatClient = @"Fensanix.Sbo.Logex.FatClient";

        /// <summary>
        /// Fensanix Enterprise Server Components License Monitor
        /// </summary>
        public const string FensanixSboLogexLicenseServer = @"Fensanix.Sbo.Logex.LicenseServer";

        /// <summary>
        /// Fensanix Enterprise SBO Notification Listener
        /// </summary>
        public const string FensanixSboLogexSboNotificationListener = @"Fensanix.Sbo.Logex.SboNotificationListener";

        /// <summary>
        /// Fensanix Enterprise Scale Comm Service
        /// </summary>
        public const string FensanixSboLogexScaleCommService = @"Fensanix.Sbo.Logex.ScaleComm.Service";

        /// <summary>
        /// Fensanix SBO Logex Enterprise Tools (MSSQL and Oracle)
        /// </summary>
        public const string FensanixSboLogexTools = @"Fensanix.Sbo.Logex.Tools";

        /// <summary>
        /// The load step uses this list to drop configured components whose code is not in it. A
        /// new component code must be added here too, or it is lost on load.
        /// </summary>
        public static List<string> FensanixComponentCodesList = new List<string>()
                                                                {
                                                                    FensanixSboLogexFatClient,
                                                                    FensanixSboLogexLicenseServer,
                                                                    FensanixSboLogexSboNotificationListener,
                                                                    FensanixSboLogexScaleCommService,
                                                                    FensanixSboLogexTools
                                                                };
    }
}
