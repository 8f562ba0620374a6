// Stand-in for the coclass MTActiveWeightClass of the scale maker's COM library MTActiveScaleLib,
// which drives scales attached to the machine through the maker's driver. That driver is not
// available here, so no scale is ever found: the object is never ready to use, no scale can be
// selected, and zero, tare and weighing fail with ScaleStatus.NotConnected.
namespace MTActiveScaleLib
{
    public class MTActiveWeightClass
    {
        private const string NoDriver = "The scale driver is not installed; no scale is connected.";

        public bool ReadyToUse
        {
            get { return false; }
        }

        public string LastError
        {
            get { return NoDriver; }
        }

        public short CurrentScale { get; private set; }

        public short CurrentScaleStatus
        {
            get { return (short)ScaleStatus.NotConnected; }
        }

        public string ScaleData
        {
            get { return string.Empty; }
        }

        public string SerialNumber
        {
            get { return string.Empty; }
        }

        public string SoftwareNumberESPPAC
        {
            get { return string.Empty; }
        }

        public string SoftwareNumberScaleEngine
        {
            get { return string.Empty; }
        }

        public string Version
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Selects a scale; fails, as no scale is connected.
        /// </summary>
        public bool Scale(short scaleNumber)
        {
            return false;
        }

        public bool Zero(out short scaleStatus)
        {
            scaleStatus = (short)ScaleStatus.NotConnected;
            return false;
        }

        public bool Tare(out short scaleStatus)
        {
            scaleStatus = (short)ScaleStatus.NotConnected;
            return false;
        }

        public bool GetWeight(out short scaleStatus, out bool stable, out double gross, out double net, out double tare,
            out double heavyWeight, out byte decimalPlaces, out byte unitCode)
        {
            scaleStatus = (short)ScaleStatus.NotConnected;
            stable = false;
            gross = 0;
            net = 0;
            tare = 0;
            heavyWeight = 0;
            decimalPlaces = 0;
            unitCode = (byte)UnitCodes.None;
            return false;
        }
    }
}
