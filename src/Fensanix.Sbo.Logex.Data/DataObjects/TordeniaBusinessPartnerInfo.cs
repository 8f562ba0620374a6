/*
 * Serializable snapshot of a business partner, derived from TordeniaBusinessPartnerInfoBase. The
 * second constructor copies a fixed set of fields from a TordeniaBusinessPartner object: identity,
 * currency, default addresses, carrier, pallet and grouping settings, reception flags, linked
 * partner and remarks. The address parts and the frozen and valid period fields aren't copied, so
 * after that constructor they keep their defaults until set. Strings and enum values are copied by
 * value, so later changes to the source object don't affect the snapshot. Passing null to the copy
 * constructor throws NullReferenceException on the first read of bo.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class TordeniaBusinessPartnerInfo : TordeniaBusinessPartnerInfoBase
    {
        public TordeniaBusinessPartnerInfo()
            : base()
        {
        }

        /// <summary>
        /// With no explicit base call, the base parameterless constructor still runs first, as the
        /// default constructor does by calling base().
        /// </summary>
        public TordeniaBusinessPartnerInfo(TordeniaBusinessPartner bo)
        {
            CardCode = bo.CardCode;
            CardName = bo.CardName;
            CardType = bo.CardType;
            Currency = bo.Currency;
            ShipToDefault = bo.ShipToDefault;
            BillToDefault = bo.BillToDefault;
            DefaultLogisticCarrier = bo.DefaultLogisticCarrier;
            EnterPalletNumber = bo.EnterPalletNumber;
            GroupSalesDeliveries = bo.GroupSalesDeliveries; 
            PalletPackingType = bo.PalletPackingType;
            HasNoIdenticalLogUnitsOnReception = bo.HasNoIdenticalLogUnitsOnReception;
            HasNoLabelsAtReception = bo.HasNoLabelsAtReception;
            HasNoLogisticCarriersAtReception = bo.HasNoLogisticCarriersAtReception;
            HasNoMixedLogUnitsOnReception = bo.HasNoMixedLogUnitsOnReception;
            LinkedBusinessPartner = bo.LinkedBusinessPartner;
            SalesPurchaseRemark = bo.SalesPurchaseRemark;
            SalesPurchaseRemarkPopup = bo.SalesPurchaseRemarkPopup;
        }

        public string CardCode { get; set; }

        public string CardName { get; set; }

        public SboCardType CardType { get; set; }

        public string Currency { get; set; }

        /// <summary>
        /// The address parts are filled only by callers, because neither constructor sets them.
        /// </summary>
        public string AddressStreet { get; set; }

        public string AdressBlock { get; set; }

        public string AdressZipCode { get; set; }

        public string AdressCity { get; set; }

        public string AdressState { get; set; }

        public string AdressCountry { get; set; }
        
        public string ShipToDefault { get; set; }

        public string BillToDefault { get; set; }

        public Boolean EnterPalletNumber { get; set; }

		public String LinkedBusinessPartner { get; set; }

		public String SalesPurchaseRemark { get; set; }
		public String SalesPurchaseRemarkPopup { get; set; }

		public TordeniaGroupSalesDeliveryTypes GroupSalesDeliveries { get; set; }

		public TordeniaPalletPackingTypes PalletPackingType { get; set; }

		public String DefaultLogisticCarrier { get; set; }

		public Boolean HasNoLabelsAtReception { get; set; }
		public Boolean HasNoLogisticCarriersAtReception { get; set; }
		public Boolean HasNoIdenticalLogUnitsOnReception { get; set; }
		public Boolean HasNoMixedLogUnitsOnReception { get; set; }

		/// <summary>
		/// Frozen (inactive), for the period FrozenFrom..FrozenTo when one is given.
		/// </summary>
		public Boolean FrozenFor { get; set; }
		/// <summary>
		/// FrozenFrom, FrozenTo, ValidFrom and ValidTo are nullable and, like FrozenFor and
		/// ValidFor, are never set by the copy constructor.
		/// </summary>
		public DateTime? FrozenFrom { get; set; }
		public DateTime? FrozenTo { get; set; }

		/// <summary>
		/// Active only for the period ValidFrom..ValidTo.
		/// </summary>
		public Boolean ValidFor { get; set; }
		public DateTime? ValidFrom { get; set; }
		public DateTime? ValidTo { get; set; }
    }
}
