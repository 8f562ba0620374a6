using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Generators;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Represents an <see cref="ITordeniaDbConnection"/> that can connect to an SAP Business One database
    /// </summary>
    public interface ISboConnection : ITordeniaDbConnection
    {
        #region Public Properties

        /// <summary>
        /// Gets the database.
        /// </summary>
        /// <value>The database.</value>
        string Database
        {
            // Set by ChangeDatabase; reads the database the connection currently points at.
            get;
        }

        /// <summary>
        /// Gets the data source.
        /// </summary>
        /// <value>The data source.</value>
        string DataSource
        {
            get;
        }

        /// <summary>
        /// Gets a value indicating whether [sbo company connected].
        /// </summary>
        /// <value><c>true</c> if [sbo company connected]; otherwise, <c>false</c>.</value>
        bool SboCompanyConnected
        {
            get;
        }

        /// <summary>
        /// Gets the name of the SBO company DB.
        /// </summary>
        /// <value>The name of the SBO company DB.</value>
        string SboCompanyDB
        {
            get;
        }

        /// <summary>
        /// Gets the name of the SBO company.
        /// </summary>
        /// <value>The name of the SBO company.</value>
        string SboCompanyName
        {
            get;
        }

        /// <summary>
        /// The user that started the SBO connection.
        /// </summary>
        string SboUserName
        {
            get;
        }

        /// <summary>
        /// Gets the server version.
        /// </summary>
        /// <value>The server version.</value>
        string ServerVersion
        {
            get;
        }

        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <value>The state.</value>
        System.Data.ConnectionState State
        {
            // Uses the standard ADO.NET connection state values, so Open and Close change what it
            // reports.
            get;
        }        

        #endregion

        #region Public Methods

        /// <summary>
        /// Changes the database.
        /// </summary>
        /// <param name="databaseName">Name of the database.</param>
        void ChangeDatabase(string databaseName);

        /// <summary>
        /// Cleanups the company using current database name.
        /// </summary>
        void CleanupCompany();

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        object Clone();

        /// <summary>
        /// Closes the connection.
        /// </summary>
        void Close();

        /// <summary>
        /// Opens the connection.
        /// </summary>
        void Open();

        #endregion                                         
    }
}
