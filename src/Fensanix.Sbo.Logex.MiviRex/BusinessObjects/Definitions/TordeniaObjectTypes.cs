namespace Fensanix.Sbo.Logex.MiviRex.BusinessObjects.Definitions
{
    public static class TordeniaObjectTypes
    {
        #region UPS

        /// <summary>
        /// Object type code of the UPS tracking business object; it matches the table name
        /// TORDENIA_LL_UPSN.
        /// </summary>
        public const string TordeniaUPSTracking = "TORDENIA_LL_UPSN";

        #endregion

    }
}
