/*
 * Carries choose-from-list event data and describes a single choose-from-list definition. The
 * event-args class accepts either a raw native item event or an existing ItemEventArgs, checks
 * that the event is a choose-from-list event, and copies out the selected-rows table and the
 * list's unique ID. Helper properties read the first selected row's first and second columns as
 * strings, logging any failure at debug level and returning null. SboChooseFromList holds the
 * settings used to create a native list and, once linked to one, exposes its conditions and object
 * type.
 */
using System;
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui.Data
{
   public class SboChooseFromListEventArgs : ItemEventArgs
   {
      private static readonly Diagnostics.ILog s_log = Diagnostics.LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      private DataTable m_selectedObjects;
      private string m_chooseFromListUID;

      [CLSCompliant(false)]
      public SboChooseFromListEventArgs(ItemEvent pVal)
         : base(pVal)
      {
         if (pVal.EventType == BoEventTypes.et_CHOOSE_FROM_LIST)
         {
            IChooseFromListEvent chooseFromListEvent = null;

            // The cast relies on the event type check just above.
            chooseFromListEvent = (IChooseFromListEvent)pVal;
            
            m_selectedObjects = chooseFromListEvent.SelectedObjects;
            m_chooseFromListUID = chooseFromListEvent.ChooseFromListUID;
         }
         else
         {
            // Any other event type is rejected at construction, so no instance is built from a
            // different kind of item event.
            throw new FormatException("Item event must be of type 'et_CHOOSE_FROM_LIST'");
         }
      }

      /// <summary>
      /// Same check as the native constructor, but reads the event type through the wrapper's own
      /// enum and reuses the wrapped native event.
      /// </summary>
      public SboChooseFromListEventArgs(ItemEventArgs itemEventArgs)
         : base(itemEventArgs.InternalSboItemEventObject)
      {
         if (itemEventArgs.EventType == SboItemEventType.CHOOSE_FROM_LIST)
         {
            IChooseFromListEvent chooseFromListEvent = (IChooseFromListEvent)itemEventArgs.InternalSboItemEventObject;
            m_selectedObjects = chooseFromListEvent.SelectedObjects;
            m_chooseFromListUID = chooseFromListEvent.ChooseFromListUID;
         }
         else
         {
            throw new FormatException("Item event must be of type 'et_CHOOSE_FROM_LIST'");
         }
      }

      [CLSCompliant(false)]
      public DataTable SelectedObjects
      {
         get { return m_selectedObjects; }
         internal set { m_selectedObjects = value; }
      }

      public string ChooseFromListUID
      {
         get { return m_chooseFromListUID; }
         internal set { m_chooseFromListUID = value; }
      }

      public string SelectedCodeValue
      {
         get
         {
            // No selection table yields null without anything being logged.
            if (m_selectedObjects == null)
               return null;

            try
            {
               // Reads column 0 of row 0 only; with several selected rows, the later ones are
               // ignored here.
               return Convert.ToString(m_selectedObjects.GetValue(0/*ColumnNumber*/, 0/*RowNumber*/));
            }
            catch (Exception ex)
            {
               s_log.DebugFormat("Exception: {0}", ex.ToString());
            }

            return null;
         }
      }

      public string SelectedNameValue
      {
         get
         {
            DataTable sourceTable = m_selectedObjects;

            string retVal = null;
            try
            {
               // Column 1 of row 0; any failure, including a missing table, is logged at debug
               // level and gives null.
               retVal = Convert.ToString(sourceTable.GetValue(1/*ColumnNumber*/, 0/*RowNumber*/));
            }
            catch (Exception ex)
            {
               s_log.DebugFormat("Exception: {0}", ex.ToString());
            }

            return retVal;
         }
      }
   }

   public class SboChooseFromList
   {
      private string m_uniqueID = null;
      private SboBusinessObjectType m_businessObject;
      private bool m_multiSelection = false;
      private SAPbouiCOM.ChooseFromList m_chooseFromList = null;
      private SboConditionCollection m_conditions = null;

      /// <summary>
      /// Null until the list is added through SboChooseFromListCollection.Add or the wrapper is
      /// built from a native list; ClearConditions and TableName need this link.
      /// </summary>
      [CLSCompliant(false)]
      protected internal SAPbouiCOM.ChooseFromList InternalSboChooseFromListObject
      {
         get
         {
            return m_chooseFromList;
         }
         set
         {
            m_chooseFromList = value;
         }
      }

      /// <summary>
      /// Hands null to the native SetConditions; needs the native link to be set.
      /// </summary>
      public void ClearConditions()
      {
         InternalSboChooseFromListObject.SetConditions(null);
      }

      public SboChooseFromList(string uniqueID, SboBusinessObjectType businessObject, bool multiSelection)
      {
         m_uniqueID = uniqueID;
         m_businessObject = businessObject;
         m_multiSelection = multiSelection;
      }

      [CLSCompliant(false)]
      public SboChooseFromList(SAPbouiCOM.ChooseFromList chooseFromList)
      {
         m_chooseFromList = chooseFromList;
         m_uniqueID = chooseFromList.UniqueID;
         m_businessObject = (SboBusinessObjectType)Convert.ToInt32(chooseFromList.ObjectType);
         m_multiSelection = false;
      }

      public string UniqueID
      {
         get { return m_uniqueID; }
      }

      public SboBusinessObjectType BusinessObject
      {
         get { return m_businessObject; }
      }

      public bool MultiSelection
      {
         get { return m_multiSelection; }
      }
      /// <summary>
      /// Returns the native object type string, which is the numeric form of BusinessObject.
      /// </summary>
      public string TableName
      {
         get { return InternalSboChooseFromListObject.ObjectType; }
      }
      /// <summary>
      /// Created on first access and reused afterwards, tied to this wrapper.
      /// </summary>
      public SboConditionCollection Conditions
      {
         get
         {
            if (m_conditions == null)
            {
               m_conditions = new SboConditionCollection(this);
            }

            return m_conditions;
         }
      }
   }
}
