using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
   /// <summary>
   /// This is view of SboBatchNumber and holds only data about batch number. If some changes are required a new SboBatchNumber should be created, the current filled in with this view object and 
   /// to this new BatchNumber the new fields on it affected by changes should be filled in with the new values.
   /// </summary>
   internal class SboBatchNumberView : SboBatchNumber
   {
      /// <summary>
      /// sets the fields in the object to allos edit or not 
      /// </summary>
      public SboBatchNumberView()
      {
         // Editing starts enabled, so a freshly created view can be filled in; callers clear
         // CanEditData to lock the values once they are saved.
         m_canEditData = true;
      }

      /// <summary>
      /// check if the fields in the view object can be edited or not
      /// </summary>
      private void CheckEditDataAllowed()
      {
         // Every setter in this view calls this guard, so once CanEditData is false any assignment
         // throws a FensanixException instead of silently changing the view.
         if (!CanEditData)
            throw new FensanixException(FensanixErrors.BatchNumbersCanNotBeEditAfterSave(s_log));
      }

      /// <summary>
      /// proeprty to give allowance for the values in the view object for BatchNumber. if set to true
      /// then no matter what the needed values will be set
      /// </summary>
      public bool CanEditData
      {
         get { return m_canEditData; }
         // Setting this back to true unlocks every setter again; nothing here stops a caller from
         // doing so after a save.
         set { m_canEditData = value; }
      }
      #region BatchNumber Properties

      /// <summary>
      /// Every column below is marked CanBeUpdated = false, so the values held here go in when the
      /// record is created and are never written back on update.
      /// </summary>
      [SboColumnDefinition("InDate", CanBeUpdated = false)]
      public override DateTime AdmisionDate
      {
         get { return m_admisionDate; }
         set {
            CheckEditDataAllowed();
            m_admisionDate = value;
         }
      }

      [SboColumnDefinition("BaseLinNum", CanBeUpdated = false)]
      public override int BaseLineNumber
      {
         get { return m_baseLineNumber; }
         set {
            CheckEditDataAllowed();
            m_baseLineNumber = value;
         }
      }
      [SboColumnDefinition("BatchNum", CanBeUpdated = false)]
      public override string BatchNumber
      {
         get { return m_batchNumber; }
         set {
            CheckEditDataAllowed();
            m_batchNumber = value;
         }
      }
      /// <summary>
      /// Nullable because the expiry date is optional, unlike the admission date, which is a plain
      /// DateTime.
      /// </summary>
      [SboColumnDefinition("ExpDate", CanBeUpdated = false)]
      public override DateTime? BestBeforeDate
      {
         get { return m_bestBeforeDate; }
         set {
            CheckEditDataAllowed();
            m_bestBeforeDate = value;
         }
      }
      [SboColumnDefinition("IntrSerial", CanBeUpdated = false)]
      public override string InternalSerialNumber
      {
         get { return m_internalSerialNumber; }
         set {
            CheckEditDataAllowed();
            m_internalSerialNumber = value;
         }
      }
      [SboColumnDefinition("Located", CanBeUpdated = false)]
      public override string Location
      {
         get { return m_location; }
         set {
            CheckEditDataAllowed();
            m_location = value;
         }
      }
      [SboColumnDefinition("SuppSerial", CanBeUpdated = false)]
      public override string ManufacturerSerialNumber
      {
         get { return m_manufacturerSerialNumber; }
         set {
            CheckEditDataAllowed();
            m_manufacturerSerialNumber = value;
         }
      }
      [SboColumnDefinition("PrdDate", CanBeUpdated = false)]
      public override DateTime? ManufacturingDate
      {
         get { return m_manufacturingDate; }
         set {
            CheckEditDataAllowed();
            m_manufacturingDate = value;
         }
      }
      [SboColumnDefinition("Quantity", CanBeUpdated = false)]
      public override double Quantity
      {
         get { return m_quantity; }
         set {
            CheckEditDataAllowed();
            m_quantity = value;
         }
      }

      #endregion

      private DateTime m_admisionDate;
      private int m_baseLineNumber;
      private string m_batchNumber;
      private DateTime? m_bestBeforeDate;
      private string m_internalSerialNumber;
      private string m_location;
      private string m_manufacturerSerialNumber;
      private DateTime? m_manufacturingDate;
      private double m_quantity;
      private bool m_canEditData;

      /// <summary>
      /// The logger is resolved from the declaring type through reflection, so it keeps the right
      /// category if the class is renamed.
      /// </summary>
      private static readonly Diagnostics.ILog s_log = Diagnostics.LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
   }
}
