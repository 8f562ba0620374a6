/*
 * Maps one TORDENIA_PLUL line of a picking logistic unit, holding the document line number it
 * refers to.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	[SboTableDefinition("TORDENIA_PLUL")]
	public class TordeniaPickingLogisticUnitLine : TordeniaDataLineInternalKey
	{

		#region private properties

		private int m_documentLineNum;

        /// <summary>
        /// Required; it holds the line number within the parent unit's document.
        /// </summary>
        [SboColumnDefinition("DocumentLineNum", CanBeNull = false)]
        public int DocumentLineNum
        {
			get
			{
				return m_documentLineNum;
			}
			set {
				m_documentLineNum = value;
			}
		}
		#endregion
		#region Constructor
		public TordeniaPickingLogisticUnitLine() 
		{
		}
		#endregion

		

	}
}
