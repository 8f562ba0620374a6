using System;
using System.Runtime.InteropServices;
using SAPbobsCOM;
using Fensanix.Foundation.Collections;
using System.Linq;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
    /// <summary>
    /// Generic SboProductTree.
    /// </summary>
    [Attributes.SboTableDefinition("OITT")]
    [Attributes.SboObjectType(Definitions.SboObjectType.ProductTrees)]
    public abstract class SboProductTree<T> : SboBusinessObject where T : SboProductTreeLine, new()
    {
        #region Members
        private IProductTrees m_productTree = null;
        private SboProductTreeLineCollection<T> m_items = null;
        private bool m_isNewProductTree = false;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructs an instance of <see cref="SboProductTree{T}"/>.
        /// </summary>
        /// <param name="productTree">The SBO DI API object that holds the product tree properties and methods.</param>
        /// <param name="isNewProductTree">Determines if the sbo object is new or It is just being accessed.</param>
        [CLSCompliant(false)]
        protected internal SboProductTree(IProductTrees productTree, bool isNewProductTree)
        {
            m_productTree = productTree;
            m_isNewProductTree = isNewProductTree;
            // The collection is created before loading so that existing items can be appended to
            // it. A new tree gets an empty but non-null Items collection.
            m_items = new SboProductTreeLineCollection<T>(productTree.Items);

            // A new tree has no stored items, so loading happens only for trees that already
            // exist.
            if (!isNewProductTree)
            {
                AddAllItemsToCollection(productTree);
            }
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets the SBO object that represents the product tree.
        /// </summary>
        [CLSCompliant(false)]
        protected internal IProductTrees SboObject
        {
            get { return m_productTree; }
        }

        /// <summary>
        /// Gets or sets the product number of the product tree.
        /// It is the primary key of the OITT table.
        /// </summary>
        [Fensanix.Foundation.Data.Sbo.Attributes.SboColumnDefinition("Code", IsPrimaryKey = true)]
        public string TreeCode
        {
            get { return m_productTree.TreeCode; }
            set { m_productTree.TreeCode = value; }
        }

        /// <summary>
        /// Gets or sets the type of the product tree.
        /// </summary>
        public SboProductTreeType TreeType
        {
            get { return m_productTree.TreeType; }
            set { m_productTree.TreeType = value; }
        }

        /// <summary>
        /// Gets or sets the quantity of the product tree.
        /// </summary>
        public double Quantity
        {
            get { return m_productTree.Quantity; }
            set { m_productTree.Quantity = value; }
        }

        /// <summary>
        /// Gets the items of the product tree.
        /// </summary>
        public SboProductTreeLineCollection<T> Items
        {
            get { return m_items; }
        }

        /// <summary>
        /// Gets the object with the given string Name from Sbo generic object.
        /// </summary>
        /// <param name="name">The sting of the field.</param>
        public object this[string name]
        {
            get
            {
                // The field name goes straight to the DI API. Each read or write resolves the user
                // field again.
                return ((IField)((IFields)((IUserFields)m_productTree.UserFields).Fields).Item(name)).Value;
            }
            set
            {
                ((IField)((IFields)((IUserFields)m_productTree.UserFields).Fields).Item(name)).Value = value;
            }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Releases all managed and unmanaged resources which are referenced by the current instance.
        /// </summary>
        /// <param name="disposing">
        /// <value>true</value> to release both managed and unmanaged resources;
        /// <value>false</value> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // After disposal the field is null. A repeated Dispose then does nothing, and
                // property access throws.
                if (m_productTree != null)
                {
                    // The COM object is released explicitly rather than left for the finalizer.
                    Marshal.ReleaseComObject(m_productTree);
                    m_productTree = null;
                }
            }
            finally
            {
                // The base Dispose still runs even if the release fails.
                base.Dispose(disposing);
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Adds all product tree items of the sbo object to the collection
        /// </summary>
        /// <param name="pt">Sbo product tree object</param>
        private void AddAllItemsToCollection(IProductTrees pt)
        {
            ProductTrees_Lines lines = pt.Items;                
            for (int i = 0; i < lines.Count; i++)
            {                
                // The current line is set before the wrapper is built. The wrapper also gets index
                // i, tying entry i to tree item i.
                lines.SetCurrentLine(i);                

                T line = new T();
                line.SetObjectAndLineNum(lines, i, false);
                // Items are appended in order, so the append-only collection accepts each one.
                m_items.Add(line);
            }
        }
        #endregion
    }
}
