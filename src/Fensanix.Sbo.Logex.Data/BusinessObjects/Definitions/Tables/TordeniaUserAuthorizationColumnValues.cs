namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Each nested class is one authorization row: CODE is the row key, NAME is the label shown,
    /// and DEFAULT is the initial value taken from TordeniaUserGroupAuthorizationColumnValues.
    /// </summary>
    public static class TordeniaUserAuthorizationColumnValues
    {
		/// <summary>
		/// Defines the ClosePickListButton values
		/// </summary>
        public static class ClosePickListButton
        {
            /// <summary>
            /// Buttons that close or halt work default to enabled, so users keep these actions
            /// until a group is restricted.
            /// </summary>
            public const string CODE = "PICK_LIST_CLOSE_BUTTON";
            public const string NAME = "Close pick list button";
            public const string DEFAULT = TordeniaUserGroupAuthorizationColumnValues.Enabled.VALUE;
        }

		/// <summary>
		/// Defines the ClosePickListProposalButton values
		/// </summary>
		public static class ClosePickListProposalButton
        {
            public const string CODE = "PROPOSAL_CLOSE_BUTTON";
            public const string NAME = "Close pick list proposal button";
            public const string DEFAULT = TordeniaUserGroupAuthorizationColumnValues.Enabled.VALUE;
        }

        /// <summary>
        /// Defines the ProductionFlowOnHoldButton values.
        /// </summary>
        public static class ProductionFlowOnHoldButton
        {
            public const string CODE = "PRD_FLOW_ON_HOLD";
            public const string NAME = "On hold button on production flow";
            public const string DEFAULT = TordeniaUserGroupAuthorizationColumnValues.Enabled.VALUE;
        }

        /// <summary>
        /// Defines the ProductionFlowStopButton values.
        /// </summary>
        public static class ProductionFlowStopButton
        {
            public const string CODE = "PRD_FLOW_STOP_BTN";
            public const string NAME = "Stop button on production flow";
            public const string DEFAULT = TordeniaUserGroupAuthorizationColumnValues.Enabled.VALUE;
        }

        /// <summary>
        /// Defines the WeighOrderOverruleDefaultScale values.
        /// </summary>
        public static class WeighOrderOverruleDefaultScale
        {
            /// <summary>
            /// The code of the table row.
            /// </summary>
            public const string CODE = "WO_OVERRULE_DEFAULT_SCALE";
            /// <summary>
            /// The name of the table row.
            /// </summary>
            public const string NAME = "Weigh order: overrule default scale";
            /// <summary>
            /// The default value of the value column.
            /// </summary>
            public const string DEFAULT = TordeniaUserGroupAuthorizationColumnValues.Disabled.VALUE;
        }

        /// <summary>
        /// Defines the WeighOrderOverruleSwitchScale values.
        /// </summary>
        public static class WeighOrderOverruleSwitchScale
        {
            public const string CODE = "WO_OVERRULE_SCALE_SWITCH";
            public const string NAME = "Weigh order: overrule switch scale";
            public const string DEFAULT = TordeniaUserGroupAuthorizationColumnValues.Disabled.VALUE;
        }

        /// <summary>
        /// Defines the WeighOrderOverruleWeight values.
        /// </summary>
        public static class WeighOrderOverruleWeight
        {
            /// <summary>
            /// Weigh order, overrule weight code.
            /// </summary>
            public const string CODE = "WO_OVERRULE_WEIGHT";
            /// <summary>
            /// This default is disabled like the other weigh order overrules.
            /// </summary>
            public const string NAME = "Weigh order: overrule weight";
            public const string DEFAULT = TordeniaUserGroupAuthorizationColumnValues.Disabled.VALUE;
        }
    }
}
