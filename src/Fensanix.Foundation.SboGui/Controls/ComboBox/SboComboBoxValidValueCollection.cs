/*
 * Presents the UI API ValidValues list of a combo box, a matrix combo column or a grid combo
 * column as an ICollection of SboComboBoxValidValue. Each constructor takes the list from its
 * control once, and every later add, lookup or removal goes straight to that COM list. Every
 * indexer read or Add builds a new wrapper around the returned ValidValue, so two reads of one
 * entry give different objects, while Contains and Remove match entries by Value alone.
 * Enumeration, CopyTo and Add(item) throw, so entries are reached through Count and the indexer.
 */
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui.Controls.Grid;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.Utilities;
using SAPbouiCOM;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Fensanix.Foundation.SboGui.Controls.ComboBox
{
    /// <summary>
    /// Thin view of one UI API ValidValue. Description and Value read the wrapped object on every
    /// call, so a wrapper made with the public constructor and never given
    /// InternalSboValidValueObject throws NullReferenceException on either read.
    /// </summary>
    public class SboComboBoxValidValue
    {
        private ValidValue m_validValue;

        [CLSCompliant(false)]
        protected internal ValidValue InternalSboValidValueObject
        {
            get { return m_validValue; }
            set { m_validValue = value; }
        }

        public SboComboBoxValidValue()
        {
        }

        public string Description
        {
            get
            {
                return m_validValue.Description;
            }
        }

        public string Value
        {
            get
            {
                return m_validValue.Value;
            }
        }
    }

    public class SboComboBoxValidValueCollection : ICollection<SboComboBoxValidValue>
    {
        private ValidValues m_validValues;

        public SboComboBoxValidValueCollection(SboComboBox comboBox)
        {
            this.m_validValues = comboBox.InternalSboComboBoxObject.ValidValues;
        }

        public SboComboBoxValidValueCollection(SboMatrixComboBoxColumn column)
        {
            this.m_validValues = column.InternalSboColumnObject.ValidValues;
        }

        /// <summary>
        /// The grid column's object is cast to ComboBoxColumn, so a column whose underlying object
        /// is of another kind fails here with InvalidCastException.
        /// </summary>
        public SboComboBoxValidValueCollection(SboGridComboBoxColumn column)
        {
            this.m_validValues = ((ComboBoxColumn)column.InternalSboColumnObject).ValidValues;
        }

        [CLSCompliant(false)]
        protected internal ValidValues InternalSboValidValuesObject
        {
            get { return m_validValues; }
        }

        public int Count
        {
            get 
            {
                return InternalSboValidValuesObject.Count;
            }
        }

        public SboComboBoxValidValue Add(string value, string description)
        {
            return new SboComboBoxValidValue { InternalSboValidValueObject = InternalSboValidValuesObject.Add(value, description) };
        }

        public SboComboBoxValidValue AddLocalizedDescription(string value, string localizationKeyDescription, Localizer screenLocalizer)
        {
            // Passes the key as the default, so an untranslated key is shown as its own
            // description.
            return AddLocalizedDescription(value, localizationKeyDescription, screenLocalizer, localizationKeyDescription);
        }

        /// <summary>
        /// Looks the key up in the localizer, and a result equal to the key itself counts as not
        /// found and falls back to defaultDescription. A text over 50 characters keeps only its
        /// last 47 behind "...": a 60-character text loses its first 13 and comes out exactly 50
        /// long.
        /// </summary>
        public SboComboBoxValidValue AddLocalizedDescription(string value, string localizationKeyDescription, Localizer screenLocalizer, string defaultDescription)
        {
            string description = LocalizerHelper.GetMessage(screenLocalizer, localizationKeyDescription);
            if (description == localizationKeyDescription)
            {
                description = defaultDescription;
            }

            if (description.Length > 50)
            {
                description = "..." + description.Remove(0, description.Length - 47);
            }

            return new SboComboBoxValidValue { InternalSboValidValueObject = InternalSboValidValuesObject.Add(value, description) };
        }

        /// <summary>
        /// Only the value is localized here; unlike the description path, it gets no fallback for a
        /// missing translation and no shortening.
        /// </summary>
        public SboComboBoxValidValue AddLocalizedValue(string localizationKeyValue, string description, Localizer screenLocalizer)
        {
            string value = LocalizerHelper.GetMessage(screenLocalizer, localizationKeyValue);
            return new SboComboBoxValidValue { InternalSboValidValueObject = InternalSboValidValuesObject.Add(value, description) };
        }

        /// <summary>
        /// Rejected because a wrapper needs the ValidValue that the UI list hands back from its own
        /// Add, so callers use Add(value, description).
        /// </summary>
        public void Add(SboComboBoxValidValue item)
        {
            throw new NotSupportedException("Use other overloaded version");
        }

        public void Clear()
        {
            // Always removes index 0 because the list shrinks after each removal.
            while (InternalSboValidValuesObject.Count > 0)
            {
                SboComboBoxValidValue validValue = this[0];
                Remove(validValue);
            }
        }

        /// <summary>
        /// Matching is by Value only, so a wrapper with a different Description still counts as
        /// contained, and null never does.
        /// </summary>
        public bool Contains(SboComboBoxValidValue item)
        {
            if (item == null)
            {
                return false;
            }
            return Contains(item.Value);
        }

        /// <summary>
        /// A null or empty value returns false without asking the UI list. Otherwise a lookup by
        /// value that throws for any reason is logged at debug level and read as absent.
        /// </summary>
        public bool Contains(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            try
            {
                InternalSboValidValuesObject.Item(value);
                return true;
            }
            catch (Exception exc)
            {
                s_log.DebugFormat("Exception: {0}", exc.ToString());
            }
            return false;
        }

        public void CopyTo(SboComboBoxValidValue[] array, int arrayIndex)
        {
            throw new NotSupportedException();
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Success is judged by Count going down, not by the call returning. COM error -7017 is
        /// swallowed and then gives false, while other COM errors are rethrown.
        /// </summary>
        public bool Remove(SboComboBoxValidValue item)
        {
            int originalCount = m_validValues.Count;
            try
            {
                m_validValues.Remove(item.Value, SAPbouiCOM.BoSearchKey.psk_ByValue);
            }
            catch (System.Runtime.InteropServices.COMException comExc)
            {
                if (comExc.ErrorCode != -7017)
                {
                    throw;
                }
            }
            return m_validValues.Count < originalCount;
        }

        #region IEnumerable<SboComboBoxValidValue> Members

        public IEnumerator<SboComboBoxValidValue> GetEnumerator()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        /// <summary>
        /// The index goes straight to the UI list's Item, which sets the valid range, and each call
        /// returns a new wrapper.
        /// </summary>
        public SboComboBoxValidValue this[int index]
        {
            get 
            {
                return new SboComboBoxValidValue { InternalSboValidValueObject = InternalSboValidValuesObject.Item(index) };
            }
        }

        /// <summary>
        /// Logger keyed by this class, found by reflection from the declaring type of the running
        /// method.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
    }
}
