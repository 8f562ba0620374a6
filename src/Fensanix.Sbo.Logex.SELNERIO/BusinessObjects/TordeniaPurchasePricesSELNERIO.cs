/*
 * Maps one row of the TORDENIA_SELNERIO_PUPR table, which the setup's table script creates, to a
 * business object with one property per column. The class attributes name the table and object
 * type and point to TordeniaPurchasePricesSELNERIOProvider as its provider. Each property's
 * SboColumnDefinition ties it to a column through the constants of
 * TordeniaPurchasePricesSELNERIOTable and states whether the column may hold null. The accessors
 * only read and write private backing fields, so any conversion happens outside them. ValidFrom
 * and ValidTo are the only nullable columns, and IsDefault is the only one with a converter.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.SELNERIO.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.SELNERIO.Providers;

namespace Fensanix.Sbo.Logex.SELNERIO.BusinessObjects
{
    /// <summary>
    /// Purchase Prices.
    /// </summary>
    [SboTableDefinition(TordeniaPurchasePricesSELNERIOTable.NAME)]
    [SboObjectType(TordeniaPurchasePricesSELNERIOTable.NAME)]
    [SboBusinessObject(typeof(TordeniaPurchasePricesSELNERIOProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaPurchasePricesSELNERIO : TordeniaDataInternalKey
    {
        #region Private members

        /// <summary>
        /// Card Code.
        /// </summary>
        private String m_cardCode;

        /// <summary>
        /// Sequence.
        /// </summary>
        private Int32 m_sequence;

        /// <summary>
        /// Item Code.
        /// </summary>
        private String m_itemCode;

        /// <summary>
        /// Valid From.
        /// </summary>
        private DateTime? m_validFrom;

        /// <summary>
        /// Valid To.
        /// </summary>
        private DateTime? m_validTo;

        /// <summary>
        /// Gross Purchase Price.
        /// </summary>
        private Double m_grossPurchasePrice;

        /// <summary>
        /// Net Purchase Price.
        /// </summary>
        private Double m_netPurchasePrice;

        /// <summary>
        /// Quantity Discount Quantity.
        /// </summary>
        private Double m_quantityDiscountQuantity;

        /// <summary>
        /// Quantity Discount Discount.
        /// </summary>
        private Double m_quantityDiscountDiscount;

        /// <summary>
        /// Quantity Discount Cost.
        /// </summary>
        private Double m_quantityDiscountCost;

        /// <summary>
        /// Transport.
        /// </summary>
        private Double m_transport;

        /// <summary>
        /// Extra Costs.
        /// </summary>
        private Double m_extraCosts;

        /// <summary>
        /// Landed Cost.
        /// </summary>
        private Double m_landedCost;

        /// <summary>
        /// Is Default?
        /// </summary>
        private Boolean m_isDefault;

        /// <summary>
        /// Exchange Rate.
        /// </summary>
        private Double m_exchangeRate;

        #endregion //Private members

        #region Public properties

        /// <summary>
        /// Card Code.
        /// </summary>
        [SboColumnDefinition(TordeniaPurchasePricesSELNERIOTable.Columns.CardCode.NAME , CanBeNull = false)]
        public String CardCode
        {
            // The column and the property are both named CardCode. A new instance starts with null
            // here, although the column is declared with CanBeNull = false.
            get
            {
                return this.m_cardCode;
            }
            set
            {
                this.m_cardCode = value;
            }
        }

        /// <summary>
        /// Sequence.
        /// </summary>
        [SboColumnDefinition(TordeniaPurchasePricesSELNERIOTable.Columns.Sequence.NAME , CanBeNull = false)]
        public Int32 Sequence
        {
            // Because the backing field is an Int32, a new instance reads 0 until it is set; the
            // column is declared not nullable.
            get
            {
                return this.m_sequence;
            }
            set
            {
                this.m_sequence = value;
            }
        }

        /// <summary>
        /// Item Code.
        /// </summary>
        [SboColumnDefinition(TordeniaPurchasePricesSELNERIOTable.Columns.ItemCode.NAME , CanBeNull = false)]
        public String ItemCode
        {
            // Like CardCode, this is a string that is null on a new instance while its column is
            // declared with CanBeNull = false.
            get
            {
                return this.m_itemCode;
            }
            set
            {
                this.m_itemCode = value;
            }
        }

        /// <summary>
        /// Valid From.
        /// </summary>
        [SboColumnDefinition(TordeniaPurchasePricesSELNERIOTable.Columns.ValidFrom.NAME , CanBeNull = true)]
        public DateTime? ValidFrom
        {
            // Because the type is nullable, a null here fits the column, which is declared with
            // CanBeNull = true; a new instance starts with null.
            get
            {
                return this.m_validFrom;
            }
            set
            {
                this.m_validFrom = value;
            }
        }

        /// <summary>
        /// Valid To.
        /// </summary>
        [SboColumnDefinition(TordeniaPurchasePricesSELNERIOTable.Columns.ValidTo.NAME , CanBeNull = true)]
        public DateTime? ValidTo
        {
            // This has the same nullability as ValidFrom, and the two are the object's only
            // DateTime columns.
            get
            {
                return this.m_validTo;
            }
            set
            {
                this.m_validTo = value;
            }
        }

        /// <summary>
        /// Gross Purchase Price.
        /// </summary>
        [SboColumnDefinition(TordeniaPurchasePricesSELNERIOTable.Columns.GrossPurchasePrice.NAME , CanBeNull = false)]
        public Double GrossPurchasePrice
        {
            // Double columns such as this one read 0 on a new instance, since the backing field is
            // never initialised.
            get
            {
                return this.m_grossPurchasePrice;
            }
            set
            {
                this.m_grossPurchasePrice = value;
            }
        }

        /// <summary>
        /// Net Purchase Price.
        /// </summary>
        [SboColumnDefinition(TordeniaPurchasePricesSELNERIOTable.Columns.NetPurchasePrice.NAME , CanBeNull = false)]
        public Double NetPurchasePrice
        {
            // The net price is kept apart from the gross price, and neither accessor derives one
            // from the other or from the cost fields.
            get
            {
                return this.m_netPurchasePrice;
            }
            set
            {
                this.m_netPurchasePrice = value;
            }
        }

        /// <summary>
        /// Quantity Discount Cost.
        /// </summary>
        [SboColumnDefinition(TordeniaPurchasePricesSELNERIOTable.Columns.QuantityDiscountCost.NAME , CanBeNull = false)]
        public Double QuantityDiscountCost
        {
            // The column is named QtyDiscCost rather than after the property, so queries against
            // the table must use the NAME constant instead of the property name.
            get
            {
                return this.m_quantityDiscountCost;
            }
            set
            {
                this.m_quantityDiscountCost = value;
            }
        }

        /// <summary>
        /// Quantity Discount Discount.
        /// </summary>
        [SboColumnDefinition(TordeniaPurchasePricesSELNERIOTable.Columns.QuantityDiscountDiscount.NAME , CanBeNull = false)]
        public Double QuantityDiscountDiscount
        {
            // The column is named QtyDiscDiscount, another column name that differs from its
            // property.
            get
            {
                return this.m_quantityDiscountDiscount;
            }
            set
            {
                this.m_quantityDiscountDiscount = value;
            }
        }

        /// <summary>
        /// Quantity Discount Quantity.
        /// </summary>
        [SboColumnDefinition(TordeniaPurchasePricesSELNERIOTable.Columns.QuantityDiscountQuantity.NAME , CanBeNull = false)]
        public Double QuantityDiscountQuantity
        {
            // The column is named QtyDiscQuantity and is stored as a Double, not as a whole number
            // like Sequence.
            get
            {
                return this.m_quantityDiscountQuantity;
            }
            set
            {
                this.m_quantityDiscountQuantity = value;
            }
        }

        /// <summary>
        /// Transport.
        /// </summary>
        [SboColumnDefinition(TordeniaPurchasePricesSELNERIOTable.Columns.Transport.NAME , CanBeNull = false)]
        public Double Transport
        {
            // Transport, ExtraCosts and LandedCost are all stored values, and none of the
            // accessors computes LandedCost from the other costs.
            get
            {
                return this.m_transport;
            }
            set
            {
                this.m_transport = value;
            }
        }

        /// <summary>
        /// Extra Costs.
        /// </summary>
        [SboColumnDefinition(TordeniaPurchasePricesSELNERIOTable.Columns.ExtraCosts.NAME , CanBeNull = false)]
        public Double ExtraCosts
        {
            get
            {
                return this.m_extraCosts;
            }
            set
            {
                this.m_extraCosts = value;
            }
        }

        /// <summary>
        /// Landed Cost.
        /// </summary>
        [SboColumnDefinition(TordeniaPurchasePricesSELNERIOTable.Columns.LandedCost.NAME , CanBeNull = false)]
        public Double LandedCost
        {
            get
            {
                return this.m_landedCost;
            }
            set
            {
                this.m_landedCost = value;
            }
        }

        /// <summary>
        /// Is Default?
        /// </summary>
        [SboColumnDefinition(TordeniaPurchasePricesSELNERIOTable.Columns.IsDefault.NAME , CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public Boolean IsDefault
        {
            // The SboBooleanConvertor on this column is the same converter the setup gives the
            // OPOR hide flag, so both store a bool through that one converter. A new instance
            // reads false.
            get
            {
                return this.m_isDefault;
            }
            set
            {
                this.m_isDefault = value;
            }
        }

        /// <summary>
        /// Exchange Rate.
        /// </summary>
        [SboColumnDefinition(TordeniaPurchasePricesSELNERIOTable.Columns.ExchangeRate.NAME , CanBeNull = false)]
        public Double ExchangeRate
        {
            // This is not nullable, and the object holds 0 here until a value is set.
            get
            {
                return this.m_exchangeRate;
            }
            set
            {
                this.m_exchangeRate = value;
            }
        }

        #endregion //Public properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaPurchasePricesSELNERIO"/> class.
        /// </summary>
        public TordeniaPurchasePricesSELNERIO()
        {
        }

        #endregion //Constructors

    }
}
