/*
 * Selects the image a barcode screen shows; NoImage is 0, the enum's default.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces
{
	public enum GS1ImageType
	{
		NoImage,
		PalletImage,
		BoxImage
	}
}
