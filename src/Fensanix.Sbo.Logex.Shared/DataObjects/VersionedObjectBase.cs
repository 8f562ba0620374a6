using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    /// <summary>
    /// Version is a free string, and nothing here checks it.
    /// </summary>
    [JsonObject]
    public abstract class VersionedObjectBase
    {
        #region Properties

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        public string Version { get; set; }

        #endregion Properties
    }
}
