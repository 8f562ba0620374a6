namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using System;
    using SAPbobsCOM;
    using Foundation.Data.Sbo.Attributes;
    using Foundation.Data.Sbo.BusinessObjects;
    using Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Providers;


    /// <summary>
    /// Lightweight implementation of SboUser properly handling user pin
    /// </summary>
    [SboBusinessObject(typeof(TordeniaUserProvider))]
    public class TordeniaUser : SboUser
    {
        #region constructor	
        /// <summary>
        /// Constructor
        /// </summary>
        [System.CLSCompliant(false)]
        protected internal TordeniaUser(IUsers user)
            : base(user)
        {
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets or sets users language if defined (it is not defined in lite version).
        /// Key is the code.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_LANG", "Language", SboFieldType.Numeric)]
        public int? UserLanguageKey
        {
            // The cast to int throws if the field holds no numeric value, so an unset language
            // must still come back as a number for GetValueCanBeNull to map it to null.
            get
            {
                return SboHelper.GetValueCanBeNull((int)base["U_TORDENIA_LANG"]);
            }
            set
            {
                // A null value is passed straight to the field; how it is stored depends on the
                // base indexer.
                base["U_TORDENIA_LANG"] = value;
            }
        }

        /// <summary>
        /// Gets or sets TORDENIA User group
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_USGR", "Tordenia User group", SboFieldType.Alpha, 50,
            LinkedTable = "@TORDENIA_USGR", CanBeNull = true)]
        [SboUserDefinedObjectField(true, true)]
        public string TordeniaUserGroup
        { get; set; }

        /// <summary>
        /// Gets or sets TORDENIA User PIN
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_USPN", "User PIN", SboFieldType.Numeric)]
        [SboUserDefinedObjectField(true, true)]
        public string TordeniaUserPin
        {
            get
            {
                // The PIN is read as a string even though the column is declared numeric, so
                // leading zeros survive only if the field returns text.
                object pin = base["U_TORDENIA_USPN"];
                return SboHelper.GetValueCanBeNull(pin == null ? null : Convert.ToString(pin, System.Globalization.CultureInfo.InvariantCulture));
            }
            set
            {
                // The value is written unchanged; no check is made that the PIN is numeric.
                base["U_TORDENIA_USPN"] = value;
            }
        }
        #endregion
    }
}
