/*
 * Wraps a route line row. Keys and customer and address columns are read with Convert, so null
 * becomes 0 or an empty string. The two stock-status columns are mapped by
 * TordeniaPickListProposalStockStatusConvertor into TordeniaPickListProposalStockStatus values.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
	public class TordeniaGetAllRouteLinesWithDetailsView : SboRecordsetWrapper
	{
		public TordeniaGetAllRouteLinesWithDetailsView() : base()
		{
 
		}

		/// <summary>
		/// Convert.ToInt32 turns a null column into 0 and throws FormatException for a non-numeric
		/// string, and DocEntry below behaves the same way.
		/// </summary>
		public int RouteKey
		{
			get { return Convert.ToInt32(this["RouteKey"], CultureInfo.InvariantCulture); }
		}

        public int DocEntry
        {
            get { return Convert.ToInt32(this["DocEntry"], CultureInfo.InvariantCulture); }
        }
        
		public string CardCode
		{
			get { return Convert.ToString(this["CardCode"], CultureInfo.InvariantCulture); }
		}
        
		public string CardName
		{
			get { return Convert.ToString(this["CardName"], CultureInfo.InvariantCulture); }
		}
        
		public string ShipToCode
		{
			get { return Convert.ToString(this["ShipToCode"], CultureInfo.InvariantCulture); }
		}
        
		public string ShipToAddress
		{
			get { return Convert.ToString(this["ShipToAddress"], CultureInfo.InvariantCulture); }
		}

        public TordeniaPickListProposalStockStatus FullStockStatus
        {
            get 
            {
                // A new convertor is made on each read; the cast throws if it returns something
                // other than TordeniaPickListProposalStockStatus.
                TordeniaPickListProposalStockStatusConvertor convertor = new TordeniaPickListProposalStockStatusConvertor();
                return (TordeniaPickListProposalStockStatus)convertor.ConvertColumnToBOProperty(this["FullStockStatus"]);
            }
        }

        public TordeniaPickListProposalStockStatus NotExpiredStockStatus
        {
            get 
            {
                // This applies the same conversion as FullStockStatus to the NotExpiredStockStatus
                // column. Each status of the row is converted independently, with its own
                // convertor instance.
                TordeniaPickListProposalStockStatusConvertor convertor = new TordeniaPickListProposalStockStatusConvertor();
                return (TordeniaPickListProposalStockStatus)convertor.ConvertColumnToBOProperty(this["NotExpiredStockStatus"]);
            }
        }
	}
}
