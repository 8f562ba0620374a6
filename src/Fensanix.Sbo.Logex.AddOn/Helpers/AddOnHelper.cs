/*
 * Builds and caches the database connection string for the add-on. It parses the add-on's own
 * connection string, swaps in the database user and password stored on the company record, turns
 * trusted login off and keeps the result in a static field. The null check runs before and again
 * inside the lock, so concurrent first calls read the company once.
 */
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Data.Sbo;
using FensanixFoundation = Fensanix.Foundation; // alias
using Diagnostics = Fensanix.Foundation.Diagnostics;

namespace Fensanix.Sbo.Logex.AddOn.Helpers {

  /// <summary>
  /// Pracuje cez SboAddon a mením často používané metódy, ktoré potrebuje poznať aj statické metódy v systéme
  /// </summary>
  public static class AddOnHelper {

    private static readonly Diagnostics.ILog s_log = Diagnostics.LogProvider.GetLogger( System.Reflection.MethodBase.GetCurrentMethod( ).DeclaringType );

    private static string s_lockObject = "LockObject";
    private static string s_connectionString = null;

    /// <summary>
    /// The string is built from the add-on passed on the first call; later calls return the cached
    /// value whatever add-on they pass.
    /// </summary>
    public static string GetConnectionString( SboAddOn addon ) {
      if( s_connectionString == null ) {
        lock( s_lockObject ) {
          if( s_connectionString == null ) {
            TordeniaOseCompany oseCompany = new TordeniaOseCompanyProvider(addon.SboConnection)
              .GetCompany( );
            SboConnectionString connectionString = SboConnectionString.ParseStringToObject( 
              addon.SboConnection.ConnectionStringObject.ToString( true, false ), false );
            connectionString.DbUserName = oseCompany.DbUserName;
            connectionString.DbPassword = oseCompany.DbPassword;
            // Trusted login is switched off so that the explicit database user and password from
            // the company record are used.
            connectionString.UseTrusted = false;
            s_connectionString = connectionString.ToString( true, false );
          }
        }
      }
      return s_connectionString;
    }
  }
}
