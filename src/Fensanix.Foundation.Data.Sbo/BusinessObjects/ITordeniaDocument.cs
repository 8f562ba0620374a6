using System.Collections;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// A Fensanix document: its key, its lines and access to its properties by name.
    /// </summary>
    public interface ITordeniaDocument
    {
        int? DocEntry { get; }

        object this[string name] { get; set; }

        IList DocLines { get; }
    }
}
