/*
 * Wraps the SAP ValidValues list of a button combo box or of a matrix combo box column as a
 * collection of SboButtonComboBoxValidValue items. The list is taken once in the constructor, and
 * every later call reads or changes it live, so Count, the indexer and Contains follow the current
 * SAP state. Items are added only through the value and description overloads, which wrap the SAP
 * entry that the Add call returns. Removal and lookup both go by the item's Value. Each indexer
 * access builds a new wrapper around the SAP entry at that position.
 */
namespace Fensanix.Foundation.SboGui.Controls.ButtonComboBox
{
    using System;
    using System.Collections.Generic;

    using Fensanix.Foundation.Globalization;
    using Fensanix.Foundation.SboGui.Controls.Matrix;
    using Fensanix.Foundation.Utilities;

    public class SboButtonComboBoxValidValueCollection : ICollection<SboButtonComboBoxValidValue>
    {
        /// <summary>
        /// Set once by either constructor and never replaced; every member below works on this SAP
        /// list.
        /// </summary>
        private SAPbouiCOM.ValidValues m_validValues;

        public SboButtonComboBoxValidValueCollection(SboButtonCombo buttonComboBox)
        {
            m_validValues = buttonComboBox.InternalSboButtonComboBoxObject.ValidValues;
        }

        /// <summary>
        /// Gives a matrix combo box column the same add, remove and lookup logic as a button combo
        /// box.
        /// </summary>
        public SboButtonComboBoxValidValueCollection(SboMatrixComboBoxColumn column)
        {
            m_validValues = column.InternalSboColumnObject.ValidValues;
        }

        [CLSCompliant(false)]
        protected internal SAPbouiCOM.ValidValues InternalSboValidValuesObject
        {
            get
            {
                return m_validValues;
            }
        }

        public int Count
        {
            get
            {
                return InternalSboValidValuesObject.Count;
            }
        }

        /// <summary>
        /// Adds the pair to the SAP list and wraps the entry that the SAP call returns; this method
        /// does not check the inputs.
        /// </summary>
        public SboButtonComboBoxValidValue Add(string value, string description)
        {
            return new SboButtonComboBoxValidValue
            {
                InternalSboValidValueObject = InternalSboValidValuesObject.Add(value, description)
            };
        }

        public SboButtonComboBoxValidValue AddLocalizedDescription(string value, string localizationKeyDescription, Localizer screenLocalizer)
        {
            string description = LocalizerHelper.GetMessage(screenLocalizer, localizationKeyDescription);

            // Limits the description to 50 characters: longer text loses its start and gets a
            // three-dot prefix. For a 60-character text, Remove(0, 13) keeps the last 47
            // characters, and the result is '...' plus those, 50 characters in all.
            if (description.Length > 50)
            {
                description = "..." + description.Remove(0, description.Length - 47);
            }

            return new SboButtonComboBoxValidValue
            {
                InternalSboValidValueObject = InternalSboValidValuesObject.Add(value, description)
            };
        }

        /// <summary>
        /// Adds localized valid value
        /// </summary>
        /// <param name="localizationKeyValue">Key, value is taken from localization</param>
        /// <param name="description">Description for the valid value</param>
        /// <param name="screenLocalizer">Localizer to lookup the localization key in</param>
        /// <returns>SboButtonComboBoxValidValue made with the retrieved localization value and the supplied description</returns>
        public SboButtonComboBoxValidValue AddLocalizedValue(string localizationKeyValue, string description, Localizer screenLocalizer)
        {
            // Only the value is localized here; the description is passed through unchanged and,
            // unlike in AddLocalizedDescription, is not shortened.
            string value = LocalizerHelper.GetMessage(screenLocalizer, localizationKeyValue);

            return new SboButtonComboBoxValidValue
            {
                InternalSboValidValueObject = InternalSboValidValuesObject.Add(value, description)
            };
        }

        #region ICollection<SboButtonComboBoxValidValue> Members

        /// <summary>
        /// There is no way to add button combo validvalue
        /// Therefore this method will throw <see cref="NotSupportedException"/>
        /// </summary>
        /// <param name="item">ButtonCombo validvalue</param>
        /// <exception cref="NotSupportedException"></exception>
        public void Add(SboButtonComboBoxValidValue item)
        {
            throw new NotSupportedException("Use other overloaded version");
        }

        public void Clear()
        {
            // Each pass removes the entry at position 0 and then reads Count again, so the loop
            // ends when the SAP list is empty.
            while (InternalSboValidValuesObject.Count > 0)
            {
                SboButtonComboBoxValidValue validValue = this[0];
                this.Remove(validValue);
            }
        }

        public bool Contains(SboButtonComboBoxValidValue item)
        {
            SAPbouiCOM.ValidValue sboValidValue = null;

            if (item != null)
            {
                // The lookup is keyed by the item's Value, as Remove matches by Value.
                try
                {
                    sboValidValue = InternalSboValidValuesObject.Item(item.Value);
                }
                catch (Exception)
                {
                    sboValidValue = null;
                }
            }

            // A null item, or a lookup that throws, both give false.
            return sboValidValue != null;
        }

        /// <summary>
        /// Sbo button combo validvalue collection can not be copied
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public void CopyTo(SboButtonComboBoxValidValue[] array, int arrayIndex)
        {
            throw new NotSupportedException();
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public bool Remove(SboButtonComboBoxValidValue item)
        {
            // Starts from success; any exception from the SAP removal turns the result into false
            // instead of propagating, and so does a null item, because reading item.Value throws
            // inside the try.
            bool result = true;

            try
            {
                this.m_validValues.Remove(item.Value, SAPbouiCOM.BoSearchKey.psk_ByValue);
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        public IEnumerator<SboButtonComboBoxValidValue> GetEnumerator()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        /// <summary>
        /// Returns a fresh wrapper on each access; the index goes straight to the SAP list's Item.
        /// </summary>
        public SboButtonComboBoxValidValue this[int index]
        {
            get
            {
                return new SboButtonComboBoxValidValue
                {
                    InternalSboValidValueObject = InternalSboValidValuesObject.Item(index)
                };
            }
        }
    }
}
