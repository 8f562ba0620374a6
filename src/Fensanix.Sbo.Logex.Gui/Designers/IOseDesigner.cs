using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Gui.Designers
{
    /// <summary>
    /// Designer hosted inside an IOseContainer. Initialize receives the parent first, then
    /// ShowDesigner builds the controls. All designers share the OseBaseObject record, and after it
    /// is saved each designer is notified in turn with the same transactional connection.
    /// </summary>
    public interface IOseDesigner
    {
        /// <summary>
        /// Initialize designer
        /// </summary>
        /// <param name="parent">Parent form of designer</param>
        void Initialize(IOseContainer parent);

        /// <summary>
        /// Setup and show designer controls
        /// </summary>
        void ShowDesigner();

        /// <summary>
        /// Return designer OSE base object
        /// </summary>
        TordeniaOseBase OseBaseObject { get; set; }

        /// <summary>
        /// OSE base object was saved (Updated or Inserted) and can be used in the designer to updated dependent data. 
        /// Was called in cascade according to initialized designers.
        /// </summary>
        /// <param name="dbConn">Connection in transaction where the object was saved</param>
        void OnOseBaseObjectSaved(TordeniaDbConnection dbConn);
    }
}
