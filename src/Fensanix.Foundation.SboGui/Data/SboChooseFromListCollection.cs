/*
 * Wraps a form's native choose-from-list collection so callers can create and look up lists
 * through SboChooseFromList objects. The native collection is fetched from the parent form the
 * first time it is needed and then cached. Adding a list builds native creation parameters from
 * the wrapper's unique ID, business object type and multi-selection flag, then stores the
 * resulting native list back on the wrapper. Non-generic enumeration wraps each native item in a
 * new SboChooseFromList every time Current is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Fensanix.Foundation.SboGui.Data
{
   public class SboChooseFromListCollection : ICollection<SboChooseFromList>
   {
      private SboForm m_parent = null;
      private SAPbouiCOM.ChooseFromListCollection m_internalSboChooseFromListCollectionObject = null;
      public SboForm Parent
      {
         get { return m_parent; }
      }

      [CLSCompliant(false)]
      protected internal SAPbouiCOM.ChooseFromListCollection InternalSboChooseFromListCollectionObject
      {
         get
         {
            // Cached on first access, so the parent form's native object must already exist when
            // any member that goes through this property is first used.
            if (m_internalSboChooseFromListCollectionObject == null)
            {
               m_internalSboChooseFromListCollectionObject = m_parent.InternalSboFormObject.ChooseFromLists;
            }

            return m_internalSboChooseFromListCollectionObject;
         }
      }

      public SboChooseFromListCollection(SboForm parent)
      {
         m_parent = parent;
      }

      /// <summary>
      /// Builds the wrapper and registers it in one step, returning the same instance that now
      /// holds its native list.
      /// </summary>
      public SboChooseFromList Add(string uniqueID, SboBusinessObjectType businessObject, bool multiSelection = false)
      {
         SboChooseFromList newSboChooseFromList = new SboChooseFromList(uniqueID, businessObject, multiSelection);
         Add(newSboChooseFromList);

         return newSboChooseFromList;
      }

      public void Add(SboChooseFromList list)
      {
         SAPbouiCOM.ChooseFromListCreationParams newChooseFromListParams = null;
         // Creation parameters come from the application object reached through the form's parent,
         // not from the form itself.
         newChooseFromListParams = (SAPbouiCOM.ChooseFromListCreationParams)m_parent.Parent.InternalSboApplicationObject.CreateObject(
            SAPbouiCOM.BoCreatableObjectType.cot_ChooseFromListCreationParams);

         newChooseFromListParams.MultiSelection = list.MultiSelection;
         // The native API takes the object type as a string of the enum's numeric value, so a
         // member whose value is 17 is sent as "17".
         newChooseFromListParams.ObjectType = ((int)list.BusinessObject).ToString();
         newChooseFromListParams.UniqueID = list.UniqueID;

         // Assigning the native result back links the wrapper to the form; ClearConditions and
         // TableName on the wrapper depend on this link.
         list.InternalSboChooseFromListObject = InternalSboChooseFromListCollectionObject.Add(newChooseFromListParams);
      }

      public void Clear()
      {
         throw new Exception("The method or operation is not implemented.");
      }

      public bool Contains(SboChooseFromList item)
      {
         return InternalSboChooseFromListCollectionObject.Item(item.UniqueID) != null;
      }

      public void CopyTo(SboChooseFromList[] array, int arrayIndex)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      public int Count
      {
         get { return InternalSboChooseFromListCollectionObject.Count; }
      }

      public SboChooseFromList Get(string uniqueID)
      {
         // Each call returns a new wrapper around the native list, so two calls give two distinct
         // objects for the same list.
         return new SboChooseFromList(InternalSboChooseFromListCollectionObject.Item(uniqueID));
      }

      public bool IsReadOnly
      {
         get { return false; }
      }

      public bool Remove(SboChooseFromList item)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      public IEnumerator<SboChooseFromList> GetEnumerator()
      {
         throw new Exception("The method or operation is not implemented.");
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return new InternalEnum(InternalSboChooseFromListCollectionObject.GetEnumerator());
      }

      public class InternalEnum : IEnumerator
      {
         IEnumerator m_internalEnum;

         public InternalEnum(IEnumerator internalEnum)
         {
            m_internalEnum = internalEnum;
         }

         public object Current
         {
            get
            {
               SAPbouiCOM.ChooseFromList currentInternal = m_internalEnum.Current as SAPbouiCOM.ChooseFromList;
               // The object type string is parsed back to the enum, and multi-selection is always
               // reported as false here whatever the native list was created with.
               SboChooseFromList current = new SboChooseFromList(currentInternal.UniqueID, 
                  (SboBusinessObjectType)Convert.ToInt32(currentInternal.ObjectType), 
                  false);
               current.InternalSboChooseFromListObject = currentInternal;

               return current;
            }
         }

         public bool MoveNext()
         {
            return m_internalEnum.MoveNext();
         }

         public void Reset()
         {
            m_internalEnum.Reset();
         }
      }
   }
}
