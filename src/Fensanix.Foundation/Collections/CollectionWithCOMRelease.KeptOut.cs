namespace Fensanix.Foundation.Collections
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Collection releasing COM interfaces on dispose
    /// </summary>
    public class CollectionWithCOMRelease : Stack, IDisposable
    {
        /// <summary>
        /// Release all COM objects. Collection is used to reference COM objects obtained from within C#.
        /// This method releases the objects immediatelly when they are not needed anymore.
        /// </summary>
        public void Dispose()
        {
            try
            {
                while (this.Count > 0)
                {
                    // Stack order releases objects in reverse of how they were pushed, so the last
                    // one obtained is freed first.
                    Object comObj = this.Pop();
                    try
                    {
                        // A failure on one object is swallowed so the rest are still released.
                        Marshal.ReleaseComObject(comObj);
                        comObj = null;
                        GC.Collect(); // important to be called here!!! forcing go deletion of COM object!!!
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
        /// Adds only COM objects. IMPORTANT!!!!! DO NOT ADD NON-COM OBJECTS!!!!!
        /// </summary>
        /// <param name="obj">COM object</param>
        public override void Push(Object obj)
        {
            // Null and non-COM objects are dropped silently, so Dispose only ever releases COM
            // objects.
            if ((obj != null) && (Marshal.IsComObject(obj)))
            {
                base.Push(obj);
            }
        }
    }
}
