/*
 * Defines the report-type master data record, stored in the TORDENIA_RPTY user table and served
 * through TordeniaReportTypeProvider, adding a Locked flag to the inherited master data fields.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Foundation.Data.Sbo.Attributes;
    using Foundation.Data.Sbo.BusinessObjects;
    using Foundation.Data.Sbo.BusinessObjects.Convertors;
    using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
    using Fensanix.Sbo.Logex.Data.Providers;

    /// <summary>
    /// Used to hold information about report types assigned to documents
    /// </summary>
    [SboObjectType("TORDENIA_RPTY")]
    [SboTableDefinition("TORDENIA_RPTY")]
	[SboBusinessObject(typeof(TordeniaReportTypeProvider), true)]
	public class TordeniaReportType : TordeniaUserTableMasterData
    {
        /// <summary>
        /// Flag Locked
        /// </summary>
        private bool m_Locked;

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public TordeniaReportType()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Flag Locked
        /// </summary>
        [SboColumnDefinition("Locked", SboBOColumnConverterType = typeof(SboBooleanConvertor), CanBeNull = false, CanBeUpdated = false)]
        public bool Locked
        {
            get
            {
                return this.m_Locked;
            }

            // The setter only changes the in-memory field; the column itself is declared with
            // CanBeUpdated = false, and SboBooleanConvertor maps between the bool and the stored
            // column value.
            set
            {
                this.m_Locked = value;
            }
        }
        #endregion
    }
}
