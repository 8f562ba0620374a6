using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Fensanix.Foundation.Utilities
{
    /// <summary>
    /// Runtime helpers that do not depend on the desktop (see <see cref="RuntimeHelperDesktop"/>
    /// for those that do).
    /// </summary>
    public static class RuntimeHelper
    {
        /// <summary>
        /// A deep copy of a [Serializable] object graph, made by binary serialization.
        /// </summary>
        public static T DeepCopy<T>(T obj)
        {
            if (obj == null)
            {
                return default(T);
            }
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, obj);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// See <see cref="RuntimeHelperDesktop.IsDotNET46Installed"/>.
        /// </summary>
        public static bool IsDotNET46Installed()
        {
            return RuntimeHelperDesktop.IsDotNET46Installed();
        }
    }
}
