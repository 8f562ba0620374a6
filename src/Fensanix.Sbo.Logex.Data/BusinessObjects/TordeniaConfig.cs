/*
 * Describes one configuration record of the TORDENIA_CNFG user table. The record holds a value,
 * the code of the convertor tied to that value, and a system flag. Each is bound to a column
 * through SboColumnDefinition, and TordeniaConfigProvider is named as its provider. The remaining
 * columns come from TordeniaUserTableMasterData.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
    using Fensanix.Sbo.Logex.Data.Providers;
    using SAPbobsCOM;

    /// <summary>
    /// Class that represents the configuration.
    /// </summary>
    [SboObjectType("TORDENIA_CNFG")]
    [SboTableDefinition("TORDENIA_CNFG")]
    [SboBusinessObject(typeof(TordeniaConfigProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaConfig : TordeniaUserTableMasterData
    {
        /// <summary>
        /// Backs ConfigValue, the only column here marked CanBeNull = true, so the value may be
        /// left null.
        /// </summary>
        private string m_configValue;
        /// <summary>
        /// ConvertorCode's column is declared CanBeNull = false, so set a code before the record is
        /// saved.
        /// </summary>
        private string m_convertorCode;
        /// <summary>
        /// Stored through SboBooleanConvertor rather than as a raw bool.
        /// </summary>
        private bool m_isSystemConfig;

        /// <summary>
        /// Constructor for TordeniaConfig
        /// </summary>
        public TordeniaConfig()
        {
        }

        /// <summary>
        /// Property for Config value.
        /// </summary>
        [SboColumnDefinition("ConfigValue", CanBeNull = true)]
        public string ConfigValue
        {
            get { return m_configValue; }
            set { m_configValue = value; }
        }

        /// <summary>
        /// Property for the code of convertor for config.
        /// </summary>
        [SboColumnDefinition("ConvertorCode", CanBeNull = false)]
        public string ConvertorCode
        {
            get { return m_convertorCode; }
            set { m_convertorCode = value; }
        }

        /// <summary>
        /// Property for IsSystemConfig.
        /// </summary>
        [SboColumnDefinition("IsSystemConfig", SboBOColumnConverterType = typeof(SboBooleanConvertor), CanBeNull = false)]
        public bool IsSystemConfig
        {
            get { return m_isSystemConfig; }
            set { m_isSystemConfig = value; }
        }
    }
}
