using System;
using Fensanix.Foundation.Data.GenericDbObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Delegate for method handling own database operations. Connection will be taken form module from TordeniaDbConnectionManager based on requested connection type.
    /// </summary>
    /// <typeparam name="T">Result type.</typeparam>
    /// <param name="conn">Database connection for performing operations</param>
    /// <param name="parameters">Array of parameters.</param>
    /// <returns>Returns some resulting type defined as generic.</returns>
    public delegate T DelegateWithTordeniaDbConnection<T>(TordeniaDbConnection conn, object[] parameters);
}
