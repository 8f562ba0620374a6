using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Location Image Provider
    /// </summary>
    public class TordeniaLocationImageProvider : TordeniaDataInternalKeyProvider<TordeniaLocationImage>
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Constructs a new instance
        /// </summary>
        public TordeniaLocationImageProvider()
        { }

        /// <summary>
        /// Constructs a new instance
        /// </summary>
        /// <param name="conn">The connection to use to retrieve the data</param>
        public TordeniaLocationImageProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        /// <summary>
        ///  Returns a .NET data table with rows for all the location images
        /// </summary>
        public ISboRecordset GetAllLocationImages()
        {
            // The caller owns the returned recordset and must dispose it.
            string queryStr = SboCommands.GetAllLocationImages();
            return SboRecordsetHelper.RunQuery(s_log, queryStr, this.Connection, null);
        }

        /// <summary>
        /// Gets the current state of repackaged (LUID/Location) assignments for all locations in the system
        /// </summary>
        /// <param name="width">The width of the image to be created</param>
        /// <param name="height">The height of the image to be created</param>
        /// <returns>The current assignments</returns>
        public Collection<LocationImage> GetCurrentState(int width, int height)
        {
            // A new controller is built per call and given this provider's connection, so it
            // queries on the same connection and transaction.
            Generators.LocationImageController.ILocationImageController controller = (Generators.LocationImageController.ILocationImageController)Activator.CreateInstance(typeof(Generators.LocationImageController.LocationImageController));
            controller.Connection = this.Connection;
            // The width and height are passed through unchecked; any limits are up to the
            // controller.
            return controller.GetCurrentState(width, height);
        }

        /// <summary>
        /// Gets the information of the repackaged (LUID/Location) assignment of the provided image
        /// </summary>
        /// <param name="img">The location image</param>
        /// <returns>The info of the corresponding repackaged assignment</returns>
        public LocationImageInfo GetLocationInfo(LocationImage img)
        {
            // Built the same way as in GetCurrentState, so both calls share this provider's
            // connection.
            Generators.LocationImageController.ILocationImageController controller = (Generators.LocationImageController.ILocationImageController)Activator.CreateInstance(typeof(Generators.LocationImageController.LocationImageController));
            controller.Connection = this.Connection;
            return controller.GetLocationInfo(img);
        }
    }
}
