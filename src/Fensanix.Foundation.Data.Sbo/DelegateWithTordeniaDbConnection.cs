namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Represents a method that is executed with a database connection.
    /// </summary>
    /// <param name="conn">The connection.</param>
    /// <param name="parameters">The parameters.</param>
    public delegate void DelegateWithTordeniaDbConnection(TordeniaDbConnection conn, object[] parameters);

    /// <summary>
    /// Represents a method that is executed with a database connection and returns a value.
    /// </summary>
    /// <typeparam name="T">The type of the returned value.</typeparam>
    /// <param name="conn">The connection.</param>
    /// <param name="parameters">The parameters.</param>
    /// <returns></returns>
    public delegate T DelegateWithTordeniaDbConnection<T>(TordeniaDbConnection conn, object[] parameters);
}
