namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// The markers a yes/no user field holds: "Y" for yes, "N" for no.
    /// </summary>
    public static class SboBooleanType
    {
        public const string Y = "Y";
        public const string N = "N";
    }
}
