using Fensanix.Foundation.SboGui.Data;
using System;
using System.Collections.Generic;

namespace Fensanix.Foundation.SboGui
{
    /// <summary>
    /// Wraps the Conditions object of one choose from list. Only adding, counting and reading by
    /// index work; enumeration and removal throw, so foreach over this collection fails.
    /// </summary>
    public class SboConditionCollection : ICollection<SboCondition>
    {
        #region Members

        SboChooseFromList m_parent;
        SAPbouiCOM.Conditions m_conditions;
        #endregion

        #region Properties
        /// <summary>
        /// The original object used from the vendor DLL, you can use
        /// this object if you need to access the referenced object.
        /// </summary>
        [CLSCompliant(false)]
        protected internal SAPbouiCOM.Conditions InternalSboConditionsObject
        {
            get { return m_conditions; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the SboConditionCollection class.
        /// </summary>
        public SboConditionCollection(SboChooseFromList parent)
        {
            m_parent = parent;
            // The conditions are fetched once here and reused by the Add overloads, which push the
            // whole set back to the list after each addition.
            m_conditions = parent.InternalSboChooseFromListObject.GetConditions();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a new condition to the choose from list.
        /// </summary>
        /// <param name="alias">Its the column alias used to filter the formatted search.</param>
        /// <param name="operation">The operation used to filter the the formatted search.</param>
        /// <param name="value">The value used ot filter the formatted search.</param>
        public void Add(string alias, SboConditionOperation operation, string value)
        {
            // Uses SboConditionReleationship.None, so this is meant for the last or only condition
            // in a chain.
            this.Add(alias, operation, value, SboConditionReleationship.None);
        }

        /// <summary>
        /// Adds a new condition to the choose from list.
        /// </summary>
        /// <param name="alias">Its the column alias used to filter the formatted search.</param>
        /// <param name="operation">The operation used to filter the the formatted search.</param>
        /// <param name="value">The value used ot filter the formatted search.</param>
        /// <param name="relation">The logical operator used ot connect other conditions.</param>
        public void Add(string alias, SboConditionOperation operation, string value, SboConditionReleationship relation)
        {
            // The new condition is appended to the cached conditions object, so conditions added
            // earlier stay in place and the list filters on all of them.
            SAPbouiCOM.Condition cond = InternalSboConditionsObject.Add();
            cond.Alias = alias;
            cond.Operation = (SAPbouiCOM.BoConditionOperation)operation;
            // A null value leaves CondVal at whatever the new condition starts with instead of
            // assigning null to the COM property.
            if (value != null)
            {
                cond.CondVal = value;
            }
            cond.Relationship = (SAPbouiCOM.BoConditionRelationship)relation;
            // Changes to the Conditions object do not reach the choose from list until
            // SetConditions is called with it.
            m_parent.InternalSboChooseFromListObject.SetConditions(InternalSboConditionsObject);
        }

        /// <summary>
        /// Adds a new condition to the choose from list.
        /// </summary>
        /// <param name="openingBrackets">The number of opening brackets to be used for this condition.</param>
        /// <param name="alias">Its the column alias used to filter the formatted search.</param>
        /// <param name="operation">The operation used to filter the the formatted search.</param>
        /// <param name="value">The value used to filter the formatted search.</param>
        /// <param name="relation">The logical operator used ot connect other conditions.</param>
        /// <param name="closingBrackets">The number of closing brackets to be used for this condition.</param>
        public void Add(int openingBrackets, string alias, SboConditionOperation operation, string value, SboConditionReleationship relation, int closingBrackets)
        {
            // Unlike the shorter overloads, this one assigns CondVal even when the value is null.
            // Bracket counts across all conditions should balance, for example 1 opening on the
            // first and 1 closing on the last.
            SAPbouiCOM.Condition cond = InternalSboConditionsObject.Add();
            cond.BracketOpenNum = openingBrackets;
            cond.Alias = alias;
            cond.Operation = (SAPbouiCOM.BoConditionOperation)operation;
            cond.CondVal = value;
            cond.Relationship = (SAPbouiCOM.BoConditionRelationship)relation;
            cond.BracketCloseNum = closingBrackets;
            m_parent.InternalSboChooseFromListObject.SetConditions(InternalSboConditionsObject);
        }

        /// <summary>
        /// Changes the specified condition or adds a new one if no other one exist with the same alias.
        /// </summary>
        /// <param name="alias">Its the column alias used to filter the formatted search.</param>
        /// <param name="operation">The operation used to filter the the formatted search.</param>
        /// <param name="value">The value used to filter the formatted search.</param>
        /// <param name="relation">The logical operator used ot connect other conditions.</param>
        public void ChangeCondition(string alias, SboConditionOperation operation, string value, SboConditionReleationship relation)
        {
            // Reads a fresh copy from the list rather than the cached one, so a change made here
            // is not seen by InternalSboConditionsObject until the list is read again.
            SAPbouiCOM.Conditions conds = m_parent.InternalSboChooseFromListObject.GetConditions();
            bool updated = false;
            for (int i = 0; i < conds.Count; i++)
            {
                // Only the first condition with a matching alias is changed; later duplicates keep
                // their values. Bracket counts are left untouched.
                if (conds.Item(i).Alias == alias)
                {
                    conds.Item(i).Operation = (SAPbouiCOM.BoConditionOperation)operation;
                    conds.Item(i).CondVal = value;
                    conds.Item(i).Relationship = (SAPbouiCOM.BoConditionRelationship)relation;
                    m_parent.InternalSboChooseFromListObject.SetConditions(conds);
                    updated = true;
                    break;
                }
            }
            if (!updated)
            {
                // Falls back to Add, which appends to the cached conditions object and pushes that
                // set back to the list.
                this.Add(alias, operation, value, relation);
            }
        }

        #endregion

        #region ICollection<SboCondition> Members

        /// <summary>
        /// Adds a new condition to the choose from list.
        /// </summary>
        /// <param name="item">The condition object to be added to the choose from list.</param>
        public void Add(SboCondition item)
        {
            // Relationship is not set here, so this condition is not joined to the next one by an
            // explicit AND or OR.
            SAPbouiCOM.Condition cond = InternalSboConditionsObject.Add();
            cond.Alias = item.Alias;
            cond.Operation = (SAPbouiCOM.BoConditionOperation)item.Operation;
            cond.CondVal = item.Value;
            m_parent.InternalSboChooseFromListObject.SetConditions(InternalSboConditionsObject);
        }

        /// <summary>
        /// Not supported!
        /// </summary>
        public void Clear()
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        /// <summary>
        /// Not supported!
        /// </summary>
        public bool Contains(SboCondition item)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        /// <summary>
        /// Not supported!
        /// </summary>
        public void CopyTo(SboCondition[] array, int arrayIndex)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        /// <summary>
        /// Returns the count of conditions in the choose from list.
        /// </summary>
        public int Count
        {
            // Counts the cached conditions object, which ChangeCondition does not update.
            get { return InternalSboConditionsObject.Count; }
        }

        /// <summary>
        /// Returns false because this collection is not read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Not supported!
        /// </summary>
        public bool Remove(SboCondition item)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        #endregion

        #region IEnumerable<SboCondition> Members

        /// <summary>
        /// Returns the enumerator of all the contained conditions.
        /// </summary>
        public IEnumerator<SboCondition> GetEnumerator()
        {
            // Throws a plain Exception, not NotSupportedException, so callers catching
            // NotSupportedException will not catch it.
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Gets the specified conditions at the given index.
        /// </summary>
        /// <param name="index">The index of the condition to be returned.</param>
        public SboCondition this[int index]
        {
            // Builds a new SboCondition on every call. Changing the returned object does not
            // affect the list, and relationship and brackets are not copied.
            get { return new SboCondition() { Alias = InternalSboConditionsObject.Item(index).Alias, Operation = (SboConditionOperation)InternalSboConditionsObject.Item(index).Operation, Value = InternalSboConditionsObject.Item(index).CondVal }; }
        }

        #endregion
    }
}
