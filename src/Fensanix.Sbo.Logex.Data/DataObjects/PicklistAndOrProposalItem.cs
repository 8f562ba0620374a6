/*
 * Holds an optional proposal document entry, an optional picklist document entry and an optional
 * warehouse code. There is no parameterless constructor, so both entries must be passed, though
 * either may be null.
 */
namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class PicklistAndOrProposalItem
    {
        private int? m_proposalDocEntry;
        private int? m_picklistDocEntry;
        private string m_tordeniaWhsCode;

        public string TordeniaWhsCode
        {
            get { return m_tordeniaWhsCode; }
            set { m_tordeniaWhsCode = value; }
        }

        public int? ProposalDocEntry
        {
            get { return m_proposalDocEntry; }
            set { m_proposalDocEntry = value; }
        }

        public int? PicklistDocEntry
        {
            get { return m_picklistDocEntry; }
            set { m_picklistDocEntry = value; }
        }

        /// <summary>
        /// Leaves the warehouse code null.
        /// </summary>
        public PicklistAndOrProposalItem(int? proposalDocEntry, int? picklistDocEntry)
        {
            m_proposalDocEntry = proposalDocEntry;
            m_picklistDocEntry = picklistDocEntry;
        }
        /// <summary>
        /// Same as the two-argument form, but also stores the warehouse code.
        /// </summary>
        public PicklistAndOrProposalItem(int? proposalDocEntry, int? picklistDocEntry, string tordeniaWhsCode)
        {
            m_proposalDocEntry = proposalDocEntry;
            m_picklistDocEntry = picklistDocEntry;
            m_tordeniaWhsCode = tordeniaWhsCode;
        }
    }
}
