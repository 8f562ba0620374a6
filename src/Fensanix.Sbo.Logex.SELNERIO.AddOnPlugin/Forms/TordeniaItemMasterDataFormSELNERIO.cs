/*
 * Declares the state of a form class bound through SboForm to form "150" with a logic-only load
 * type: data sources, controls, lookup dictionaries, format providers and price values. The
 * controls include an item code field, an inventory matrix, tab controls, OK and Cancel buttons, a
 * supplier combo box and six groups of price edit texts. Numbered groups 1 to 5 each pair ten edit
 * texts with a default option button, while the Default group has the same ten edit texts and no
 * button. The eleven Collection fields have the same names as those per-group fields, one for
 * each.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Sbo.Logex.SELNERIO.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Fensanix.Sbo.Logex.SELNERIO.AddOnPlugin.Forms
{
  [SboForm(SboFormLoadType.LogicOnly, "150")]
  public partial class TordeniaItemMasterDataFormSELNERIO : SboForm
  {
    /// <summary>
    /// These two flags are the only fields with initializers, so each new instance starts with both
    /// true; every other field starts at null, false or 0.
    /// </summary>
    private bool m_useGlobalDefault = true;
    private bool m_autoSelectDefaultSupplier = true;
    private SboDBDataSource m_itemDBDataSource;
    private SboDBDataSource m_priceListDBDataSource;
    private SboDBDataSource m_stockDBDataSource;
    private string m_defaultSupplier;
    private SboEditText m_txtItemCode;
    private SboMatrix m_inventoryMatrix;
    private SboTabControl m_remarksTabControl;
    private SboTabControl m_linkTabControl;
    private SboButton m_okButton;
    private SboButton m_cancelButton;
    private SboComboBox m_cmbSupplier;
    private SboTabControl m_selnerioPricesTabControl;
    /// <summary>
    /// Group 1 sets the pattern that groups 2 to 5 repeat in the same order: period from and to,
    /// gross purchase price, quantity discount quantity, discount and cost, net purchase price,
    /// transport, costs, landed cost, then the option button.
    /// </summary>
    private SboEditText m_txt1PeriodFrom;
    private SboEditText m_txt1PeriodTo;
    private SboEditText m_txt1GrossPurchasePrice;
    private SboEditText m_txt1QtyDiscountQuantity;
    private SboEditText m_txt1QtyDiscountDiscount;
    private SboEditText m_txt1QtyDiscountCost;
    private SboEditText m_txt1NetPurchasePrice;
    private SboEditText m_txt1Transport;
    private SboEditText m_txt1Costs;
    private SboEditText m_txt1LandedCost;
    private SboOptionButton m_cb1Default;
    /// <summary>
    /// This option button belongs to no numbered group, and its name matches none of the Default
    /// group's edit texts.
    /// </summary>
    private SboOptionButton m_cbDefaultHidden;
    private SboEditText m_txt2PeriodFrom;
    private SboEditText m_txt2PeriodTo;
    private SboEditText m_txt2GrossPurchasePrice;
    private SboEditText m_txt2QtyDiscountQuantity;
    private SboEditText m_txt2QtyDiscountDiscount;
    private SboEditText m_txt2QtyDiscountCost;
    private SboEditText m_txt2NetPurchasePrice;
    private SboEditText m_txt2Transport;
    private SboEditText m_txt2Costs;
    private SboEditText m_txt2LandedCost;
    private SboOptionButton m_cb2Default;
    private SboEditText m_txt3PeriodFrom;
    private SboEditText m_txt3PeriodTo;
    private SboEditText m_txt3GrossPurchasePrice;
    private SboEditText m_txt3QtyDiscountQuantity;
    private SboEditText m_txt3QtyDiscountDiscount;
    private SboEditText m_txt3QtyDiscountCost;
    private SboEditText m_txt3NetPurchasePrice;
    private SboEditText m_txt3Transport;
    private SboEditText m_txt3Costs;
    private SboEditText m_txt3LandedCost;
    private SboOptionButton m_cb3Default;
    private SboEditText m_txt4PeriodFrom;
    private SboEditText m_txt4PeriodTo;
    private SboEditText m_txt4GrossPurchasePrice;
    private SboEditText m_txt4QtyDiscountQuantity;
    private SboEditText m_txt4QtyDiscountDiscount;
    private SboEditText m_txt4QtyDiscountCost;
    private SboEditText m_txt4NetPurchasePrice;
    private SboEditText m_txt4Transport;
    private SboEditText m_txt4Costs;
    private SboEditText m_txt4LandedCost;
    private SboOptionButton m_cb4Default;
    private SboEditText m_txt5PeriodFrom;
    private SboEditText m_txt5PeriodTo;
    private SboEditText m_txt5GrossPurchasePrice;
    private SboEditText m_txt5QtyDiscountQuantity;
    private SboEditText m_txt5QtyDiscountDiscount;
    private SboEditText m_txt5QtyDiscountCost;
    private SboEditText m_txt5NetPurchasePrice;
    private SboEditText m_txt5Transport;
    private SboEditText m_txt5Costs;
    private SboEditText m_txt5LandedCost;
    private SboOptionButton m_cb5Default;
    /// <summary>
    /// The Default group lists the same ten edit texts as each numbered group, in the same order,
    /// but has no option button of its own.
    /// </summary>
    private SboEditText m_txtDefaultPeriodFrom;
    private SboEditText m_txtDefaultPeriodTo;
    private SboEditText m_txtDefaultGrossPurchasePrice;
    private SboEditText m_txtDefaultQtyDiscountQuantity;
    private SboEditText m_txtDefaultQtyDiscountDiscount;
    private SboEditText m_txtDefaultQtyDiscountCost;
    private SboEditText m_txtDefaultNetPurchasePrice;
    private SboEditText m_txtDefaultTransport;
    private SboEditText m_txtDefaultCosts;
    private SboEditText m_txtDefaultLandedCost;
    /// <summary>
    /// These collections have no initializer, so each stays null until it is assigned;
    /// m_listIsDefault holds option buttons, and the other ten hold edit texts.
    /// </summary>
    private Collection<SboEditText> m_listPeriodFrom;
    private Collection<SboEditText> m_listPeriodTo;
    private Collection<SboEditText> m_listGrossPurchasePrice;
    private Collection<SboEditText> m_listQtyDiscountQuantity;
    private Collection<SboEditText> m_listQtyDiscountDiscount;
    private Collection<SboEditText> m_listQtyDiscountCost;
    private Collection<SboEditText> m_listNetPurchasePrice;
    private Collection<SboEditText> m_listTransport;
    private Collection<SboEditText> m_listCosts;
    private Collection<SboEditText> m_listLandedCost;
    private Collection<SboOptionButton> m_listIsDefault;
    /// <summary>
    /// No comparer is passed to a constructor here, and the field starts null, so the key rules
    /// depend on how it is assigned.
    /// </summary>
    private Dictionary<string, CollectionWithDispose<TordeniaPurchasePricesSELNERIO>> m_listOfPurchasePrices;
    /// <summary>
    /// There are three separate format providers, for the GUI, the database and conversion, so one
    /// number can be formatted by a different provider for each.
    /// </summary>
    private IFormatProvider m_fmtProvGui;
    private IFormatProvider m_fmtProvDb;
    private IFormatProvider m_fmtProvConvert;
    private string m_localCurrency;
    private SboEditText m_txtSupplierCurrency;
    private bool m_lockForAddSuppliers;
    /// <summary>
    /// Both lookups are keyed by string; one maps a key to a currency string, and the other maps a
    /// key to a double rate.
    /// </summary>
    private Dictionary<string, string> m_currencyByCard;
    private Dictionary<string, double> m_currencyRate;
    private bool m_lockPrices;
    private double m_grossPurchasePrice;
    /// <summary>
    /// These int? fields start as null, which differs from every int value, including 0.
    /// </summary>
    private int? m_grossPriceList;
    private int? m_netPriceList;
    private int? m_landedCostPriceList;

    /// <summary>
    /// In C#, field initializers run before the base constructor, so both true flags are already
    /// set when the base constructor runs, and the constructor body adds nothing.
    /// </summary>
    public TordeniaItemMasterDataFormSELNERIO(SboAddOn parent, string formUID, SboForm parentForm)
      : base(parent, formUID, parentForm)
    {
    }
  }
}
