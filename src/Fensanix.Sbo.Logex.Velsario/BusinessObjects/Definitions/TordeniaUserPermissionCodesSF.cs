namespace Fensanix.Sbo.Logex.Velsario.BusinessObjects.Definitions
{
    /// <summary>
    /// Additional user permissions
    /// </summary>
    public static class TordeniaUserPermissionCodesSF
    {
        /// <summary>
        /// Pickl List Robot permission.
        /// </summary>
        public const string PICK_LIST_ROBOT = "TORDENIA_SF_PR";
    }
}
