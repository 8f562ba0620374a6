namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions
{
    /// <summary>
    /// Helper for message keys.
    /// </summary>
    public static class SOLMEREXMessageHelper
    {
        /// <summary>
        /// Creates a message key for the given values.
        /// </summary>
        /// <param name="values">Values the message key is created for.</param>
        /// <returns>An empty message key.</returns>
        private static string CreateMessageKey(string[] values)
        {
            // Always returns an empty string, whatever values are passed in.
            return string.Empty;
        }
    }
}
