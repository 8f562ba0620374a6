using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// The document
    /// </summary>
    [SboObjectType("TORDENIA_PDHE")]
    [SboTableDefinitionAttribute("TORDENIA_PDHE", TableDefType = typeof(TordeniaPODTable))]
    [SboBusinessObject(typeof(TordeniaPODProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaPOD : Foundation.Data.Sbo.BusinessObjects.Generics.TordeniaDocument<TordeniaPODLine>
    {
        /// <summary>
        /// Backing fields let the setters differ in access: the job sequence can only be set inside
        /// this assembly, the others from anywhere.
        /// </summary>
        private int m_podJobSequence;
        private int m_routeDocEntry;
        private string m_cardCode;
        private string m_cardName;
        private string m_Address;

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaPOD"/> class.
        /// </summary>
        public TordeniaPOD()
        {
        }

        /// <summary>
        /// Gets the POD job sequence.
        /// </summary>
        /// <value>
        /// The POD job sequence.
        /// </value>
        [SboColumnDefinition("PODJobSequence")]
        public int PODJobSequence
        {
            // The setter is protected internal, so outside code can read the POD job sequence but
            // not change it.
            get { return m_podJobSequence; }
            protected internal set { m_podJobSequence = value; }
        }

        /// <summary>
        /// Gets or sets the bp route reference.
        /// </summary>
        /// <value>
        /// The bp route reference.
        /// </value>
        [SboColumnDefinition("RouteDocEntry")]
        public int RouteDocEntry
        {
            // Stored as an integer entry; zero means no route has been set.
            get { return m_routeDocEntry; }
            set { m_routeDocEntry = value; }
        }

        /// <summary>
        /// Gets or sets the card code.
        /// </summary>
        /// <value>
        /// The card code.
        /// </value>
        [SboColumnDefinition("CardCode")]
        public string CardCode
        {
            // CardCode, CardName and Address are plain strings copied onto the document, so they
            // are not updated when the business partner changes.
            get { return m_cardCode; }
            set { m_cardCode = value; }
        }

        /// <summary>
        /// Gets or sets the name of the card.
        /// </summary>
        /// <value>
        /// The name of the card.
        /// </value>
        [SboColumnDefinition("CardName")]
        public string CardName
        {
            get { return m_cardName; }
            set { m_cardName = value; }
        }

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        [SboColumnDefinition("Address")]
        public string Address
        {
            get { return m_Address; }
            set { m_Address = value; }
        }
    }
}
