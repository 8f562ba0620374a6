using System;
using System.Windows.Forms;
using Fensanix.Foundation.CommonUI;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Field definition for the field which specifies whether to warn on adding different item or lot.
	/// </summary>
	public static class TordeniaWarnOnAddingDifferentItemOrLotColumnValues
	{
		#region Static Fields

		/// <summary>
		/// Block.
		/// </summary>
		public static class Block
		{
			#region Static Fields

			/// <summary>
			/// Value.
			/// </summary>
			public const String VALUE = "B";

			/// <summary>
			/// Description.
			/// </summary>
			public const String DESCR = "Block";
			#endregion
		}

		/// <summary>
		/// None.
		/// </summary>
		public static class None
		{
			#region Static Fields

			/// <summary>
			/// Value.
			/// </summary>
			public const String VALUE = "N";

			/// <summary>
			/// Description.
			/// </summary>
			public const String DESCR = "None";
			#endregion
		}

		/// <summary>
		/// Warn.
		/// </summary>
		public static class Warn
		{
			#region Static Fields

			/// <summary>
			/// Value.
			/// </summary>
			public const String VALUE = "Y";

			/// <summary>
			/// Description.
			/// </summary>
			public const String DESCR = "Warn";
			#endregion
		}

		#endregion

		#region Static Methods

        /// <summary>
        /// Fills the block on different item or batch combo box.
        /// </summary>
        /// <param name="cmbBlockOnDifferentItemOrBatch">The combo box for select Block on different item.</param>
        public static void FillBlockOnDifferentItemOrBatchComboBox(ComboBox cmbBlockOnDifferentItemOrBatch)
        {
            // The items are added in the order None, Warn, Block, so the list runs from the
            // mildest setting to the strictest, and the first entry is the one that does nothing.
            // This method appends to the list and never clears it, so calling it twice on the same
            // combo box gives duplicate entries. Each item pairs a stored code with its caption: N
            // for None, Y for Warn, B for Block. Warn is stored as Y rather than W, so code that
            // reads the saved value must compare against these constants and not guess the letter
            // from the caption.
            cmbBlockOnDifferentItemOrBatch.Items.Add(new ComboBoxItemCodeName(None.VALUE, None.DESCR));
            cmbBlockOnDifferentItemOrBatch.Items.Add(new ComboBoxItemCodeName(Warn.VALUE, Warn.DESCR));
            cmbBlockOnDifferentItemOrBatch.Items.Add(new ComboBoxItemCodeName(Block.VALUE, Block.DESCR));
        }

		#endregion

	}
}
