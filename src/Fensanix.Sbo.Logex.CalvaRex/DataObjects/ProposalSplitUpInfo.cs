/*
 * A plain field holder grouping a picklist type, a box count, a proposal DocEntry and an
 * all-envelope flag.
 */
namespace Fensanix.Sbo.Logex.CalvaRex.DataObjects {
    class ProposalSplitUpInfo {
        public string PickListType;
        public int NumberOfBoxes;
        public int PickListProposalDocEntry;
        public bool AllEnvelope;
    }
}
