using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    /// <summary>
    /// Batch and best-before flags and values for an item.
    /// </summary>
    [Serializable]
    public class BatchInfo
    {
        /// <summary>
        /// This flag called by ControllerBO (machine) when producing, and by ProductionControl (human) when consuming.
        /// </summary>
        public Boolean HasBatchNumber { get; set; }

        /// <summary>
        /// This flag called by ControllerBO (machine) when producing.
        /// </summary>
        public Boolean HasBatchNumber2 { get; set; }

		/// <summary>
		/// This flag called by ControllerBO (machine) when producing, and by ProductionControl (human) when consuming. <para/>
		/// </summary>
		public Boolean HasBestBeforeDate { get; set; }

		/// <summary>
		/// This field is edited by machine when receipting with automatic batch generating turned on. This field is edited by human in ProductionControl when consuming.
		/// </summary>
		public String BatchNumber { get; set; }

        /// <summary>
        /// Second batch number, relevant when HasBatchNumber2 is set.
        /// </summary>
        public String BatchNumber2 { get; set; }

		/// <summary>
		/// This field is edited by machine when generating automatically based on criteria.
		/// </summary>
		public DateTime? BestBeforeDate { get; set; }

        /// <summary>
        /// Null when no key is linked.
        /// </summary>
        public int? ItriKey { get; set; }
    }
}
