/*
 * Pairs the object where a drag started with the data being dragged, both untyped; the constructor
 * sets both, setters can replace either, and nothing checks for null.
 */
namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class DragAndDropInfo
    {
        public DragAndDropInfo(object source, object data)
        {
            m_source = source;

            m_data = data;
        }

        private object m_source;

        /// <summary>
        /// Source where drag and drop [start-drag] event occured
        /// </summary>
        public object Source
        {
            get { return m_source; }
            set { m_source = value; }
        }

        private object m_data;

        public object Data
        {
            get { return m_data; }
            set { m_data = value; }
        }
    }
}
