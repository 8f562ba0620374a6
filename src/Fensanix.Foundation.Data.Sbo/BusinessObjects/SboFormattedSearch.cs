/*
 * Wraps one SAP Business One formatted search entry and maps its form, item, column, query, field,
 * action and refresh settings to properties. Getters and setters pass straight through to the COM
 * object. Yes/no enums become bool, and action values are cast between the local and SDK enums.
 * The attributes tie the type to the CSHS table, the company-service object type and
 * SboFormattedSearchProvider. Dispose releases the COM reference and clears the field, so a second
 * call does nothing.
 */
using System;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
   /// <summary>
   /// This is business object with which it is possible to create new, update and remove formatted searches in sap business one
   /// </summary>
   [SboTableDefinition("CSHS")]
   [SboObjectType(SboObjectType.oCompanyService)]
   [SboBusinessObject(typeof(SboFormattedSearchProvider), false)]
   public class SboFormattedSearch : SboBusinessObject
   {
      /// <summary>
      /// The COM object behind every property. It becomes null after Dispose, and any property
      /// access after that throws a NullReferenceException.
      /// </summary>
      private IFormattedSearches m_formattedSearch;

      #region Constructors

      [CLSCompliant(false)]
      protected internal SboFormattedSearch(IFormattedSearches formattedSearch)
      {
         m_formattedSearch = formattedSearch;
      }

      #endregion

      #region Public properties
      #region SboFormattedSearch properties

      /// <summary>
      /// Gives the provider side, meaning subclasses and assembly code, the same SDK object that
      /// these properties change.
      /// </summary>
      [CLSCompliant(false)]
      protected internal IFormattedSearches InternalSboFormattedSearchesObject { get { return m_formattedSearch; } }

      public int Index { get { return m_formattedSearch.Index; } }

      public string FormType { get { return m_formattedSearch.FormID; } set {m_formattedSearch.FormID = value;} }

      public string ItemID { get { return m_formattedSearch.ItemID; } set { m_formattedSearch.ItemID = value; } }

      public string ColumnID { get { return m_formattedSearch.ColumnID; } set { m_formattedSearch.ColumnID = value; } }

      public int UserQueryID { get { return m_formattedSearch.QueryID; } set { m_formattedSearch.QueryID = value; } }

      /// <summary>
      /// Casts between SboFormattedSearchAction and BoFormattedSearchActionEnum by underlying
      /// numeric value, so both enums must keep matching values for each action.
      /// </summary>
      public SboFormattedSearchAction ActionType { get { return (SboFormattedSearchAction)m_formattedSearch.Action; } set { m_formattedSearch.Action = (SAPbobsCOM.BoFormattedSearchActionEnum)value; } }

      /// <summary>
      /// Only tYES reads as true, and false is written as tNO. ForceRefresh and ByField below use
      /// the same mapping.
      /// </summary>
      public bool Refresh { get { return m_formattedSearch.Refresh == SAPbobsCOM.BoYesNoEnum.tYES; } set { m_formattedSearch.Refresh = value ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO; } }

      public string FieldID { get { return m_formattedSearch.FieldID; } set { m_formattedSearch.FieldID = value; } }

      public bool ForceRefresh { get { return m_formattedSearch.ForceRefresh == SAPbobsCOM.BoYesNoEnum.tYES; } set { m_formattedSearch.ForceRefresh = value ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO; } }

      public bool ByField { get { return m_formattedSearch.ByField == SAPbobsCOM.BoYesNoEnum.tYES; } set { m_formattedSearch.ByField = value ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO; } }

      #endregion
      #endregion
      #region overrides

      protected override void Dispose(bool disposing)
      {
         try
         {
            if (m_formattedSearch != null)
            {
               // ReleaseComObject lowers the wrapper's reference count on the COM object. Nulling
               // the field afterwards makes a repeated Dispose skip the release.
               Marshal.ReleaseComObject(m_formattedSearch);
               m_formattedSearch = null;
            }
         }
         finally
         {
            // Runs in finally so the base cleanup still happens if releasing the COM object
            // throws.
            base.Dispose(disposing);
         }
      }
      #endregion
   }
}
