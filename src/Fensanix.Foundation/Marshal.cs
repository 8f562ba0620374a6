using InteropMarshal = System.Runtime.InteropServices.Marshal;

namespace Fensanix
{
    /// <summary>
    /// Stands before System.Runtime.InteropServices.Marshal for all code in the Fensanix namespaces, so
    /// that releasing an ERP host object is the same call whether the object is a real COM object or a
    /// stand-in's managed object (on Mono, Marshal.ReleaseComObject throws on a managed object).
    /// </summary>
    public static class Marshal
    {
        public static int ReleaseComObject(object o)
        {
            return InteropMarshal.IsComObject(o) ? InteropMarshal.ReleaseComObject(o) : 0;
        }

        public static bool IsComObject(object o)
        {
            return InteropMarshal.IsComObject(o);
        }

        public static int SizeOf(System.Type t)
        {
            return InteropMarshal.SizeOf(t);
        }

        public static int GetLastWin32Error()
        {
            return InteropMarshal.GetLastWin32Error();
        }
    }
}
