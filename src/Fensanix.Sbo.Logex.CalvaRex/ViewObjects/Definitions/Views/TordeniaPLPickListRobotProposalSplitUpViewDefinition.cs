/*
 * Gives the column names of this proposal split-up view as constants, so code reading its rows
 * refers to columns by name.
 */
namespace Fensanix.Sbo.Logex.CalvaRex.ViewObjects.Definitions.Views
{
    public static class TordeniaPLPickListRobotProposalSplitUpViewDefinition
    {
        public static class Columns
        {
            public static class NumberOfBoxes
            {
                public const string NAME = "NumberOfBoxes";
            }

            /// <summary>
            /// The member is called ProposalDocEntry but the column it names is DocEntry.
            /// </summary>
            public static class ProposalDocEntry
            {
                public const string NAME = "DocEntry";
            }

            public static class PickListType
            {
                public const string NAME = "PickListType";
            }

            public static class CountEnvelope
            {
                public const string NAME = "CountEnvelope";
            }
        }
    }
}
