using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Class representing not standard user table TordeniaItemAllergen.
    /// </summary>
    [SboObjectType("TORDENIA_ITAL")]
    [SboTableDefinition("TORDENIA_ITAL")]
    [SboBusinessObject(typeof(TordeniaItemAllergenProvider), logHistoryAllowed: true, TordeniaBoStyleVersion = 2)]
    public class TordeniaItemAllergen : TordeniaDataInternalKey
    {
        /// <summary>
        /// ItemCode column field
        /// </summary>
        /// <remarks>ItemCode can't be changed, after BO is newly created</remarks>
        [SboColumnDefinition("ItemCode", CanBeUpdated = false, CanBeNull = false)]
        public string ItemCode
        {
            // ItemCode is written only when the object is created; with CanBeUpdated set to false,
            // later changes to this property are not saved as column updates.
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }

        /// <summary>
        /// AllergenCode column field
        /// </summary>
        [SboColumnDefinition("AllergenCode", CanBeNull = false)]
        public string AllergenCode
        {
            // AllergenCode and ItemCode are both non-null columns, so set both before the first
            // save.
            get { return m_allergenCode; }
            set { m_allergenCode = value; }
        }

        /// <summary>
        /// CanContainAllergen column field
        /// </summary>
        [SboColumnDefinition("CanContainAllergen", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool CanContainAllergen
        {
            // SboBooleanConvertor maps this flag to and from the column's stored form, so the
            // column does not hold a .NET bool.
            get { return m_canContainAllergen; }
            set { m_canContainAllergen = value; }
        }

        private string m_itemCode;
        private string m_allergenCode;
        private bool m_canContainAllergen;
    }
}
