namespace Fensanix.Foundation.SlimScreen.Interfaces
{
	/// <summary>
	/// Which picture a barcode scanning screen shows next to its input.
	/// The screens name the pictures in several ways; each other name stands for the picture it is
	/// set to below.
	/// </summary>
	public enum GS1ImageType
	{
		NoImage,
		PalletImage,
		BoxImage,

		None = NoImage,
		PaletWithScanAllBarcodesGS1Label = PalletImage,
		PaletteWithGS1Label = PalletImage,
		PalletLevelGs1Label = PalletImage,
		BoxWithScanBarcode = BoxImage,
		BoxWithGS1Label = BoxImage,
		ProductLevelGs1Label = BoxImage
	}
}
