namespace Fensanix.Sbo.Logex.SYROTO
{
    /// <summary>
    /// Object type codes of the business objects this extension reads from the views, as the
    /// ERP writes them in the ObjType columns.
    /// </summary>
    public static class BoObjectTypes
    {
        /// <summary>
        /// Sales order.
        /// </summary>
        public const string OORDR = "17";
    }
}
