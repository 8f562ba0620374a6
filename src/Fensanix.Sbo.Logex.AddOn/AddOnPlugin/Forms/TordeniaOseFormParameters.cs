/*
 * Holds the storage location string passed when the Ose form is opened.
 */
namespace Fensanix.Sbo.Logex.AddOnPlugin.Forms
{
    public class TordeniaOseFormParameters
    {
        public string StorLoc { get; set; }

        public TordeniaOseFormParameters(string storloc)
        {
            StorLoc = storloc;
        }
    }
}
