using System;
using System.Collections.ObjectModel;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects
{
	/// <summary>
	/// The PackagingTypeInfo class contains all informations about given packaging type
	/// that are necessary for Slim Screen to display them.
	/// </summary>
	[Serializable()]
	public class PackagingTypeInfo
	{
		private string m_packagingTypeCode;
		private string m_packagingTypeName;
		private double m_quantity;
		/// <summary>
		/// Defaults to 1 so a packaging type with no configured pack size counts one unit per pack
		/// instead of zero.
		/// </summary>
		private double m_quantityPerPack = 1;
		/// <summary>
		/// Null means no initial or limit quantity was given, as distinct from a limit of zero.
		/// </summary>
		private double? m_initialQuantity = null;
		/// <summary>
		/// Left null until first read; the Barcode getter creates an empty collection, so readers
		/// never see null.
		/// </summary>
		private Collection<string> m_barcode = null;
		private bool m_showOnScreen = false;

		/// <summary>
		/// Zero means quantities of this packaging type are shown as whole numbers.
		/// </summary>
		private int m_numberOfDecimals = 0;

        private bool m_hideDuringEnteringQuantity = false;

		/// <summary>
		/// The code of the packaging type.
		/// This can be also understood as unique packaging type identificator.
		/// </summary>
		public string PackagingTypeCode
		{
			get { return m_packagingTypeCode; }
			set { m_packagingTypeCode = value; }
		}

		/// <summary>
		/// User readable name of the packing type.
		/// </summary>
		public string PackagingTypeName
		{
			get { return m_packagingTypeName; }
			set { m_packagingTypeName = value; }
		}

		/// <summary>
		/// List of barcodes to scan the given packaging type.
		/// </summary>
		public System.Collections.ObjectModel.Collection<string> Barcode
		{
			// Lazily creates the list so callers can add barcodes without a null check; assigning
			// null through the setter resets it to a fresh empty list on the next read.
			get
			{
				if (m_barcode == null)
				{
					m_barcode = new Collection<string>();
				}
				return m_barcode;
			}
			set { m_barcode = value; }
		}

		/// <summary>
		/// Current store of given packaging type.
		/// </summary>
		public double Quantity
		{
			get { return m_quantity; }
			set { m_quantity = value; }
		}

		/// <summary>
		/// Quantity per pack for this packaging type.
		/// </summary>
		public double QuantityPerPack
		{
			get { return m_quantityPerPack; }
			set { m_quantityPerPack = value; }
		}

		/// <summary>
		/// Quantity of packing type to begin with.
		/// This should be also understood as limit quantity that can be stored
		/// within packaging this kind of packaging type.
		/// </summary>
		public double? InitialQuantity
		{
			get { return m_initialQuantity; }
			set { m_initialQuantity = value; }
		}

		/// <summary>
		/// This flag determines if Slim Screen should display this packaging type
		/// as possible store for Handling Unit.
		/// If yes, then the Slim Screen display this packagingType on 'Packaging weighing'
		/// as one of packaging type that can be chosen to weigh the quantity packed.
		/// </summary>
		public bool ShowOnScreen
		{
			get { return m_showOnScreen; }
			set { m_showOnScreen = value; }
		}

		/// <summary>
		/// Number of decimal places used when showing or entering quantities for this packaging
		/// type; defaults to 0.
		/// </summary>
		public int NumberOfDecimals
		{
			get { return m_numberOfDecimals; }
			set { m_numberOfDecimals = value; }
		}

        /// <summary>
        /// Hide this packaging type during entering quantity manualy.
        /// </summary>
        public bool HideDuringEnteringQuantity
        {
            get { return m_hideDuringEnteringQuantity; }
            set { m_hideDuringEnteringQuantity = value; }
        }
	}
}
