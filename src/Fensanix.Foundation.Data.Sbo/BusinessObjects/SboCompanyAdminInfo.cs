/*
 * Wraps an SAP Business One AdminInfo object and exposes its separators, local currency, decimal
 * accuracies, stock-management flag and unit defaults as properties. Each getter and setter reads
 * or writes the wrapped object directly. Nothing is cached, so any change lands on the same
 * AdminInfo instance that the SboObject property hands back.
 */
using System;

using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;

using SAPbobsCOM;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Common;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
   #region Company Admin Info

   /// <summary>
   /// Company administration info business object.
   /// </summary>
   public class SboCompanyAdminInfo : SboBusinessObject
   {
     /// <summary>
     /// The settings object behind every property. The constructor sets it once and nothing here
     /// replaces it.
     /// </summary>
     private AdminInfo m_adminInfo;

     [CLSCompliant(false)]
     protected internal SboCompanyAdminInfo(AdminInfo adminInfo)
      {
         m_adminInfo = adminInfo;
      }

     /// <summary>
     /// Gives subclasses and code inside the assembly the same AdminInfo instance that the
     /// properties read and write.
     /// </summary>
     [CLSCompliant(false)]
     protected internal AdminInfo SboObject { get { return m_adminInfo; } }
      #region PUBLIC PROPERTIES
     public string DecimalSeparator { get { return m_adminInfo.DecimalSeparator; } }
     
     public string ThousandsSeparator {get{return m_adminInfo.ThousandsSeparator;}}

     public string LocalCurrency { get { return m_adminInfo.LocalCurrency; } set { m_adminInfo.LocalCurrency = value; } }

     /// <summary>
     /// Accuracy values are returned as stored with no conversion. For example, a PriceAccuracy of
     /// 2 gives PriceDecimals 2.
     /// </summary>
     public int PriceDecimals { get { return m_adminInfo.PriceAccuracy; } }
     public int MeasuringDecimals { get { return m_adminInfo.MeasuringAccuracy; } }
     public int RateDecimals { get { return m_adminInfo.RateAccuracy; } }
     public int QuantityDecimals { get { return m_adminInfo.AccuracyofQuantities; } }
     public int TotalsDecimals { get { return m_adminInfo.TotalsAccuracy; } }
     public int PercentageDecimals { get { return m_adminInfo.PercentageAccuracy; } }
     /// <summary>
     /// Maps the SDK yes/no enum to bool. Only tYES reads as true, and assigning false writes tNO.
     /// </summary>
     public bool ContinuousStockManagement { get { return m_adminInfo.ContinuousStockManagement == BoYesNoEnum.tYES; } set { m_adminInfo.ContinuousStockManagement = value ? BoYesNoEnum.tYES : BoYesNoEnum.tNO; } }
     public int StandardUnitOfLength { get { return m_adminInfo.StandardUnitofLength; } set { m_adminInfo.StandardUnitofLength = value; } }
     public int StandardUnitOfWeight { get { return m_adminInfo.WeightUnitDefault; } set { m_adminInfo.WeightUnitDefault = value; } }

      #endregion
   }
   #endregion
}
