namespace Fensanix.Foundation.Utilities
{
    /// <summary>
    /// Contains two Double values which can be multiplied or divided be one Double value conveniently
    /// </summary>
    public struct MulDiv
    {
        public double Multiplier;
        public double Divider;

        public MulDiv(double multiplier, double divider)
        {
            this.Multiplier = multiplier;
            this.Divider = divider;
        }

        public void Set(double multiplier, double divider)
        {
            this.Multiplier = multiplier;
            this.Divider = divider;
        }

        /// <summary>
        /// Scales by Multiplier/Divider, so 10 * new MulDiv(3, 2) gives 15.
        /// </summary>
        public static double operator *(double A, MulDiv B)
        { return (A * B.Multiplier) / B.Divider; }

        /// <summary>
        /// Applies the inverse ratio, so 15 / new MulDiv(3, 2) gives 10. A zero Multiplier gives
        /// infinity or NaN rather than throwing.
        /// </summary>
        public static double operator /(double A, MulDiv B)
        { return (A * B.Divider) / B.Multiplier; }
    }
}
