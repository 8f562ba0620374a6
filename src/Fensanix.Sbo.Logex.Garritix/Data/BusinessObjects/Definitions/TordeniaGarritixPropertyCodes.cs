/*
 * Declares a constant property code, grouped under the glossary region, for shared use.
 */
namespace Fensanix.Sbo.Logex.GARRITIX.Data.BusinessObjects.Definitions
{
    public class TordeniaGarritixPropertyCodes
    {
        #region Glossary

        public const string WEGCONTROLLER = "WEGCTRL";
        
        #endregion
    }
}
