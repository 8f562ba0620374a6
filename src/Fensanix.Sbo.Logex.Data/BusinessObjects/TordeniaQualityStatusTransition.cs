namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

    /// <summary>
    /// Class for Quality status transitions.
    /// </summary>
    [SboTableDefinition("TORDENIA_QSTT")]
    public class TordeniaQualityStatusTransition : TordeniaUserTableMasterDataLine
    {
        /// <summary>
        /// A line of a quality status master, naming a status it may move to.
        /// </summary>
        private string m_goToQualityStatusCode;
        /// <summary>
        /// Null means the transition is not limited to a user group.
        /// </summary>
        private string m_userGroup;
        private bool m_askForReason;

        /// <summary>
        /// Code of the target quality status.
        /// </summary>
        [SboColumnDefinition("GoToQualityStatusCode", CanBeUpdated = true, CanBeNull = false)]
        public string GoToQualityStatusCode
        {
            get { return m_goToQualityStatusCode; }
            set { m_goToQualityStatusCode = value; }
        }

        /// <summary>
        /// Ask for reason when transition.
        /// </summary>
        [SboColumnDefinition("AskForReason", CanBeUpdated = true, CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AskForReason
        {
            get { return m_askForReason; }
            set { m_askForReason = value; }
        }

        /// <summary>
        /// Code of the user group.
        /// </summary>
        [SboColumnDefinition("UserGroup", CanBeUpdated = true, CanBeNull = true)]
        public string UserGroup
        {
            get { return m_userGroup; }
            set { m_userGroup = value; }
        }
    }
}
