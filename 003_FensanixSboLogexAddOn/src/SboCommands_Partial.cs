using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.AddOn
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Both members only forward to the Data project's commands, keeping this class as the
        /// single entry point for the add-on.
        /// </summary>
        internal static string GetLenghtMeasures()
        {
            return Fensanix.Sbo.Logex.Data.SboCommands.GetLenghtMeasures();
        }

        internal static string GetWeightMeasures()
        {
            return Fensanix.Sbo.Logex.Data.SboCommands.GetWeightMeasures();
        }
    }
}
