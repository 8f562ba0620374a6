/*
 * Declares the command line switches of a fat client batch file and a default for each. Every
 * property carries one switch attribute naming its switch letters and its default value, which may
 * be a string, a bool, an int or a string array.
 */
namespace Fensanix.Sbo.Logex.Tools.GarviRa.Business.BatchFiles
{
    public class FatClientBatchFile : IBatchFile
    {
        [BatchFileArgumentSwitch("t", "DeviceTypeNotSet")]
        public string DeviceType { get; set; }

        [BatchFileArgumentSwitch("i", "DeviceInstanceIdNotSet")]
        public string DeviceInstanceId { get; set; }

        /// <summary>
        /// Array defaults such as this one and the application codes list hold several values for
        /// one switch.
        /// </summary>
        [BatchFileArgumentSwitch("a", new[] { "Fensanix.Foundation.SlimScreen.WinGui.PocketSize" })]
        public string[] ScreenAssemblies { get; set; }

        [BatchFileArgumentSwitch("f", true)]
        public bool FullScreen { get; set; }

        [BatchFileArgumentSwitch("s", false)]
        public bool Sizable { get; set; }

        [BatchFileArgumentSwitch("k", false)]
        public bool Keyboard { get; set; }

        [BatchFileArgumentSwitch("b", true)]
        public bool Border { get; set; }

        /// <summary>
        /// With the defaults the initial client area is 240 wide and 320 high, with 40 and 50 as
        /// the percentage values below.
        /// </summary>
        [BatchFileArgumentSwitch("w", 240)]
        public int InitialClientSizeWidth { get; set; }

        [BatchFileArgumentSwitch("h", 320)]
        public int InitialClientSizeHeight { get; set; }

        [BatchFileArgumentSwitch("kp", 40)]
        public int KeyboardSizeHeigthPercentage { get; set; }

        [BatchFileArgumentSwitch("sp", 50)]
        public int ScreenSizeWidthPercentage { get; set; }

        [BatchFileArgumentSwitch("cs", "SboConnectionString")]
        public string ConnectionStringName { get; set; }

        [BatchFileArgumentSwitch("c", new[] { "SLIM_SCR", "ERROR", "LOG", "GENERAL" })]
        public string[] ApplicationCodes { get; set; }
    }
}
