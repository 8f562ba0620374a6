using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Gui.Designers
{
    /// <summary>
    /// Base of the designers of the organizational structure elements: keeps the container that
    /// hosts the designer and the element it shows; a designer shows the element in ShowDesigner
    /// and reports each change to ParentContainer.DataChanged().
    /// </summary>
    public class OseBaseDesigner : UserControl, IOseDesigner
    {
        /// <summary>
        /// The container the designer was initialized with.
        /// </summary>
        public IOseContainer ParentContainer { get; private set; }

        public SboAddOn SboAddOn { get; set; }

        public TordeniaOseBase OseBaseObject { get; set; }

        public virtual void Initialize(IOseContainer parent)
        {
            ParentContainer = parent;
        }

        public virtual void ShowDesigner()
        {
        }

        public virtual void OnOseBaseObjectSaved(TordeniaDbConnection dbConn)
        {
        }
    }
}
