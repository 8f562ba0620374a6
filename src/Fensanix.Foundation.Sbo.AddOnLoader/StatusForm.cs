namespace Fensanix.Foundation.Sbo.AddOnLoader
{
    using System.Windows.Forms;
    
    /// <summary>
    /// Status form
    /// </summary>
    public partial class StatusForm : Form
    {

    }
}
