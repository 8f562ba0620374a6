using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    /// <summary> 
    /// Reason code and free text.
    /// </summary>
    [JsonObject]
    public class ReasonInfo
    {
        #region Fields

        /// <summary>
        /// Reason code.
        /// </summary>
        [JsonIgnore]
        string m_reasonCode;

        /// <summary>
        /// Reason free text.
        /// </summary>
        [JsonIgnore]
        string m_reasonFreeText;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the reason code.
        /// </summary>
        /// <value>The reason code.</value>
        [Required]
        public string ReasonCode
        {
            // Empty and null are treated as one value, and the getter always hands back null for
            // both. The [Required] check therefore fails on an empty code too.
            get
            {
                return !string.IsNullOrEmpty(m_reasonCode) ? m_reasonCode : null;
            }
            set
            {
                m_reasonCode = string.IsNullOrEmpty(value) ? null : value;
            }
        }

        /// <summary>
        /// Gets or sets the reason free text.
        /// </summary>
        /// <value>The reason free text.</value>
        [Required]
        public string ReasonFreeText
        {
            // Free text follows the same rule. An empty string is stored as null, so callers never
            // see "" and validation rejects it.
            get
            {
                return !string.IsNullOrEmpty(m_reasonFreeText) ? m_reasonFreeText : null;
            }
            set
            {
                m_reasonFreeText = string.IsNullOrEmpty(value) ? null : value;
            }
        }

        /// <summary>
        /// Gets or sets the reason location code.
        /// </summary>
        /// <value>The reason location code.</value>
        public string ReasonLocationCode { get; set; }

        #endregion Properties
    }
}
