using System;
using System.Collections;
using System.Data.Common;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Collection of parameters in Sbo.
    /// </summary>
    public class SboParameterCollection : DbParameterCollection
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Private Fields
        private ArrayList m_parameters;
        /// <summary>
        /// Maps each parameter name to its position in m_parameters and must be kept in step with
        /// every change to that list.
        /// </summary>
        private TordeniaDictionary<string, int> m_indexParameters;

        private SboCommand m_command;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SboParameterCollection" /> class.
        /// </summary>
        /// <param name="command">The Sbo command.</param>
        public SboParameterCollection(SboCommand command)
            : base()
        {
            m_parameters = new ArrayList();
            m_indexParameters = new TordeniaDictionary<string, int>();
            m_command = command;
        }

        #endregion

        #region DbParameterCollection Members

        /// <summary>
        /// Adds the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// index of the added parameter
        /// </returns>
        public override int Add(object value)
        {
            SboParameter dp = CheckValue(value);
            // Duplicates are detected by reference; a different object with an existing name
            // instead fails when the name is added to the index.
            if (this.Contains(value))
            {
                throw new FensanixException(FensanixErrors.SboParameterAlreadyAddedToCommand(s_log, dp.ParameterName));
            }

            m_parameters.Add(dp);

            // Equals Count - 1 after the Add unless the same object is already in the list.
            var parameterIndex = m_parameters.IndexOf(dp);

            m_indexParameters.Add(dp.ParameterName, parameterIndex);

            return parameterIndex;
        }

        /// <summary>
        /// Adds the range.
        /// </summary>
        /// <param name="values">The values.</param>
        public override void AddRange(Array values)
        {
            // Throws InvalidCastException if any element is not an SboParameter; elements added
            // before the bad one stay in the collection.
            foreach (SboParameter parameter in values)
            {
                Add(parameter);
            }
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public override void Clear()
        {
            m_indexParameters.Clear();
            m_parameters.Clear();
        }

        /// <summary>
        /// Determines whether the specified parameter name contains.
        /// </summary>
        /// <param name="value">The parameter name.</param>
        /// <returns>
        /// <c>true</c> if the specified parameter name contains; otherwise, <c>false</c>.
        /// </returns>
        public override bool Contains(string value)
        {
            return this.m_indexParameters.ContainsKey(value);
        }

        /// <summary>
        /// Determines whether the specified value contains.
        /// </summary>
        /// <param name="value">The object.</param>
        /// <returns>
        /// <c>true</c> if the specified object contains; otherwise, <c>false</c>.
        /// </returns>
        public override bool Contains(object value)
        {
            // Checks membership of the object, not of its name; use Contains(string) to look up by
            // name.
            SboParameter dp = CheckValue(value);

            return this.m_parameters.Contains(dp);
        }

        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="index">The index.</param>
        public override void CopyTo(Array array, int index)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        public override int Count
        {
            get
            {
                return m_parameters.Count;
            }
        }

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns></returns>
        public override IEnumerator GetEnumerator()
        {
            return this.m_parameters.GetEnumerator();
        }

        /// <summary>
        /// Gets the specified parameter.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <returns></returns>
        protected override DbParameter GetParameter(string parameterName)
        {
            Validate.IsNotNull(parameterName, "SboParameter.GetParameter.ParameterName");

            int index = IndexOf(parameterName);
            // An unknown name gives -1, and the indexer then throws ArgumentOutOfRangeException.
            return GetParameter(index);
        }

        /// <summary>
        /// Gets the specififed parameter.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        protected override DbParameter GetParameter(int index)
        {
            return (DbParameter)m_parameters[index];
        }

        /// <summary>
        /// Indexes the of.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <returns></returns>
        public override int IndexOf(string parameterName)
        {
            int index;
            if (!m_indexParameters.TryGetValue(parameterName, out index))
            {
                return -1;
            }

            return index;
        }

        /// <summary>
        /// Indexes the of.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public override int IndexOf(object value)
        {
            CheckValue(value);
            return m_parameters.IndexOf((SboParameter)value);
        }

        /// <summary>
        /// Inserts at the index the specified value.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="value">The value.</param>
        public override void Insert(int index, object value)
        {
            CheckValue(value);

            // Inserting shifts later positions, so the whole name index is rebuilt; a duplicate
            // name throws at the rebuild after the list has already changed.
            m_parameters.Insert(index, value);

            UpdateIndexParameters();
        }

        /// <summary>
        /// Gets a value indicating whether this instance is fixed size.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is fixed size; otherwise, <c>false</c>.
        /// </value>
        public override bool IsFixedSize
        {
            get { return m_parameters.IsFixedSize; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is read only.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is read only; otherwise, <c>false</c>.
        /// </value>
        public override bool IsReadOnly
        {
            get { return m_parameters.IsReadOnly; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is synchronized.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is synchronized; otherwise, <c>false</c>.
        /// </value>
        public override bool IsSynchronized
        {
            get { return m_parameters.IsSynchronized; }
        }

        /// <summary>
        /// Removes the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        public override void Remove(object value)
        {
            SboParameter dp = CheckValue(value);
            // Removal is by name, so an equal-named parameter already in the collection is removed
            // even if it is a different object.
            RemoveAt(dp.ParameterName);
        }

        /// <summary>
        /// Removes the specified parameter name.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        public override void RemoveAt(string parameterName)
        {
            int index = IndexOf(parameterName);
            RemoveAt(index);
        }

        /// <summary>
        /// Removes at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        public override void RemoveAt(int index)
        {
            SboParameter parameter = (SboParameter)m_parameters[index];
            m_indexParameters.Remove(parameter.ParameterName);
            m_parameters.RemoveAt(index);

            // Removing shifts later positions, so the index is rebuilt.
            UpdateIndexParameters();
        }

        /// <summary>
        /// Sets the specified parameter name.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <param name="value">The value.</param>
        protected override void SetParameter(string parameterName, DbParameter value)
        {
            SboParameter dp = CheckValue(value);
            // Renames the given object, then replaces an existing parameter with this name or
            // adds it when none exists.
            int index = IndexOf(parameterName);
            dp.ParameterName = parameterName;
            if (index < 0)
            {
                Add(dp);
            }
            else
            {
                SetParameter(index, dp);
            }
        }

        /// <summary>
        /// Sets at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="value">The value.</param>
        protected override void SetParameter(int index, DbParameter value)
        {
            SboParameter dp = CheckValue(value);
            // Replaces the parameter at that index and rebuilds the name index.
            m_parameters[index] = dp;
            UpdateIndexParameters();
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access
        /// to the <see cref="T:System.Data.Common.DbParameterCollection"/>.
        /// </summary>
        /// <value></value>
        /// <returns>
        /// An object that can be used to synchronize access to the <see cref="T:System.Data.Common.DbParameterCollection"/>.
        /// </returns>
        public override object SyncRoot
        {
            get { return m_parameters.SyncRoot; }
        }

        /// <summary>
        /// Checks the value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The check value</returns>
        /// <exception cref="ArgumentNullException">Parameter 'ParameterName' must not be null or empty.</exception>
        private SboParameter CheckValue(object value)
        {
            // Every entry must be an SboParameter with a non-empty name, because the name index
            // depends on it.
            Validate.IsOfType(value, "SboParameterCollection.Value", typeof(SboParameter));

            // Convert from the generic DbParameter to the equivalent SboParameter
            var sboParam = (SboParameter)value;

            Validate.IsNotNullOrEmpty(sboParam.ParameterName, "SboParameterCollection.Value.ParameterName");

            return sboParam;
        }

        /// <summary>
        /// Updates the index parameters.
        /// </summary>
        private void UpdateIndexParameters()
        {
            // Rebuilds every position from scratch, O(n) per insert or removal.
            this.m_indexParameters.Clear();
            for (int i = 0; i < this.m_parameters.Count; ++i)
            {
                m_indexParameters.Add(((SboParameter)m_parameters[i]).ParameterName, i);
            }
        }
        #endregion
    }
}
