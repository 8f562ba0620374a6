namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using System;
    using Foundation.Data.Sbo.Attributes;
    using Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
    using Fensanix.Sbo.Logex.Data.Providers;

    /// <summary>
    /// Provides functionality for the TORDENIA Report BO.
    /// </summary>
    [Serializable]
    [SboObjectType("TORDENIA_RPRT")]
    [SboTableDefinition("TORDENIA_RPRT")]
	[SboBusinessObject(typeof(TordeniaReportProvider), true)]
	public class TordeniaReport : TordeniaDataInternalKey
    {
        #region Private members
        /// <summary>
        /// Report name
        /// </summary>
        private string m_name;

        /// <summary>
        /// Generation path
        /// </summary>
        private string m_path;

        /// <summary>
        /// Paper size code
        /// </summary>
        private string m_pageSizeCode;

        /// <summary>
        /// Print orientation
        /// </summary>
        private TordeniaOrientation m_orientation;

        /// <summary>
        /// Report type code
        /// </summary>
        private string m_reportTypeCode;

        /// <summary>
        /// Report Format
        /// </summary>
        private TordeniaReportFormat m_reportFormat;

        /// <summary>
        /// This field identifies the exact report of this report type
        /// </summary>
        private string m_formType;

        /// <summary>
        /// Printer definition group
        /// </summary>
        private string m_printDef;

        /// <summary>
        /// Layout ID
        /// </summary>
        private string m_layoutID;
        #endregion

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public TordeniaReport()
			: base()
		{
		}
		#endregion
        
        #region Properties

        /// <summary>
        /// Report name
        /// </summary>
        [SboColumnDefinition("Name", CanBeNull = false)]
        public string Name
        {
            get
            {
                // Column is declared non-null, but the field itself starts as null until set.
                return this.m_name;
            }

            set
            {
                this.m_name = value;
            }
        }

        /// <summary>
        /// Report path
        /// </summary>
        [SboColumnDefinition("Path", CanBeNull = false)]
        public string Path
        {
            get
            {
                return this.m_path;
            }

            set
            {
                this.m_path = value;
            }
        }

        /// <summary>
        /// Report paper size code
        /// </summary>
        [SboColumnDefinition("PageSizeCode", CanBeNull = false)]
        public string PageSizeCode
        {
            get
            {
                return this.m_pageSizeCode;
            }

            set
            {
                this.m_pageSizeCode = value;
            }
        }

        /// <summary>
        /// Portrait/Landscape
        /// </summary>
        [SboColumnDefinition("Orientation", SboBOColumnConverterType = typeof(TordeniaOrientationConvertor), CanBeNull = false)]
        public TordeniaOrientation Orientation
        {
            // Stored through TordeniaOrientationConvertor; the enum default applies until a value is
            // set.
            get
            {
                return this.m_orientation;
            }

            set
            {
                this.m_orientation = value;
            }
        }

        /// <summary>
        /// Report type code
        /// </summary>
        [SboColumnDefinition("ReportTypeCode", CanBeNull = false)]
        public string ReportTypeCode
        {
            get
            {
                return this.m_reportTypeCode;
            }

            set
            {
                this.m_reportTypeCode = value;
            }
        }

        /// <summary>
        /// Report Format
        /// </summary>
        [SboColumnDefinition("ReportFormat", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaReportFormatConvertor))]
        public TordeniaReportFormat ReportFormat
        {
            get
            {
                // Stored through TordeniaReportFormatConvertor; the enum default applies until a value
                // is set.
                return this.m_reportFormat;
            }

            set
            {
                this.m_reportFormat = value;
            }
        }

        /// <summary>
        /// System uses this column to select the report to download from the server
        /// </summary>
        [SboColumnDefinition("FormType", CanBeNull = false)]
        public string FormType
        {
            get
            {
                // Selects which report of this report type is fetched from the server, so it must
                // match the stored report exactly.
                return this.m_formType;
            }

            set
            {
                this.m_formType = value;
            }
        }

        /// <summary>
        /// This field contains the name of the printer definition that is printing the report
        /// </summary>
        [SboColumnDefinition("PrintDef", CanBeNull = false)]
        public string PrintDef
        {
            get
            {
                // Names the printer definition group that prints this report.
                return this.m_printDef;
            }

            set
            {
                this.m_printDef = value;
            }
        }

        /// <summary>
        /// Unique identifier for the renderer application
        /// </summary>
        [SboColumnDefinition("LayoutID", CanBeNull = false)]
        public string LayoutID
        {
            get
            {
                return this.m_layoutID;
            }

            set
            {
                this.m_layoutID = value;
            }
        }
        #endregion
    }
}
