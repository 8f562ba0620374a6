using System;
using System.Runtime.InteropServices;

namespace Fensanix.Foundation.Collections
{
    /// <summary>
    /// Collection managing the release of COM objects.
    /// </summary>
    public class CollectionWithCOMRelease : System.Collections.Stack, IDisposable
    {
        /// <summary>
        /// Method for releasing held COM objects.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Items are popped last-in first-out, so objects are released in the reverse order
                // they were pushed.
                while (this.Count > 0)
                {
                    object COMObject = this.Pop();
                    // A failure on one object is ignored, so the rest are still released.
                    try
                    {
                        Marshal.ReleaseComObject(COMObject);
                        COMObject = null;
                        GC.Collect();
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Method for pushing a new item.
        /// </summary>
        /// <param name="obj">New item</param>
        public override void Push(object obj)
        {
            // Null and non-COM objects are dropped without notice, so the stack only ever holds
            // COM objects.
            if (obj != null && Marshal.IsComObject(obj))
            {
                base.Push(obj);
            }
        }
    }
}
