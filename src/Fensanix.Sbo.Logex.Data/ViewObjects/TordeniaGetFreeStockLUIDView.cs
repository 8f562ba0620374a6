/*
 * Adds LUID-level columns to the free-stock row inherited from
 * TordeniaGetFreeStockBatchNumberBestBeforeDateView: a nullable key, an SSCC string and a
 * full-pallet flag.
 */
using Fensanix.Foundation.Data;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
	public class TordeniaGetFreeStockLUIDView : TordeniaGetFreeStockBatchNumberBestBeforeDateView
	{
	    public TordeniaGetFreeStockLUIDView() : base()
		{
 
		}

	    public int? LogUnitIdentKey
	    {
	        get { return NullableInt32("LogUnitIdentKey"); }
	    }

        public string SSCC 
        { 
            get { return GetTypedValue<string>("SSCC");} 
        }

	    public bool IsFullPallet
	    {
	        // The flag is true only for an exact "Y", and null or any other text gives false.
	        get { return GetTypedValue<string>("IsFullPallet") == "Y" ? true : false; }
	    }
	}
}
