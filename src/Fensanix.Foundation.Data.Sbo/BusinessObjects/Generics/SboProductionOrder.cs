using System;
using System.Runtime.InteropServices;
using SAPbobsCOM;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using System.Linq;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
    /// <summary>
    /// Generic SboProductionOrder.
    /// </summary>
    [Attributes.SboTableDefinition("OWOR")]
    [Attributes.SboObjectType(SboObjectType.ProductionOrders)]
    public abstract class SboProductionOrder<T> : SboBusinessObject where T : SboProductionOrderLine, new()
    {
        #region Members
        private IProductionOrders m_productionOrder = null;
        private SboProductionOrderLineCollection<T> m_lines = null;
        private bool m_isNewProductionOrder = false;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructs an instance of <see cref="SboProductionOrder{T}"/>.
        /// </summary>
        /// <param name="productionOrder">The SBO DI API object that holds the production order properties and methods.</param>
        /// <param name="isNewProductionOrder">Determines if the sbo object is new or It is just being accessed.</param>
        [CLSCompliant(false)]
        protected internal SboProductionOrder(IProductionOrders productionOrder, bool isNewProductionOrder)
        {
            m_productionOrder = productionOrder;
            m_isNewProductionOrder = isNewProductionOrder;
            // The collection must exist before the loaded lines are added to it below. It is
            // created for new orders too, so Lines is never null.
            m_lines = new SboProductionOrderLineCollection<T>(productionOrder.Lines);

            // A new order has no stored lines to load, so its collection starts empty and is
            // filled only by callers.
            if (!isNewProductionOrder)
            {
                AddAllLinesToCollection(m_productionOrder);
            }
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets the SBO object that represents the production order.
        /// </summary>
        [CLSCompliant(false)]
        protected internal IProductionOrders SboObject
        {
            get { return m_productionOrder; }
        }

        /// <summary>
        /// Gets the document entry of the production order.
        /// </summary>
        [Fensanix.Foundation.Data.Sbo.Attributes.SboColumnDefinition("DocEntry", IsPrimaryKey = true)]
        public int DocEntry
        {
            // This reads AbsoluteEntry, the DI API's name for the key column mapped here as
            // DocEntry.
            get { return m_productionOrder.AbsoluteEntry; }
        }

        /// <summary>
        /// Gets the document number of the production order.
        /// </summary>
        public int DocNum
        {
            get { return m_productionOrder.DocumentNumber; }
        }

        /// <summary>
        /// Gets or sets the item code of the production order.
        /// </summary>
        public string ItemCode
        {
            get { return m_productionOrder.ItemNo; }
            set { m_productionOrder.ItemNo = value; }
        }

        /// <summary>
        /// Gets or sets the customer code of the production order.
        /// </summary>
        public string CardCode
        {
            get { return m_productionOrder.CustomerCode; }
            set { m_productionOrder.CustomerCode = value; }
        }

        /// <summary>
        /// Gets the creation date of the production order.
        /// </summary>
        public DateTime CreateDate
        {
            get { return m_productionOrder.CreationDate; }
        }

        /// <summary>
        /// Gets or sets the status of the production order.
        /// </summary>
        public SboProductionOrderStatus Status
        {
            get { return (SboProductionOrderStatus)m_productionOrder.ProductionOrderStatus; }
            set { m_productionOrder.ProductionOrderStatus = (SAPbobsCOM.BoProductionOrderStatusEnum)value; }
        }

        /// <summary>
        /// Gets or sets the type of the production order.
        /// </summary>
        public SboProductionOrderType Type
        {
            get { return (SboProductionOrderType)m_productionOrder.ProductionOrderType; }
            set { m_productionOrder.ProductionOrderType = (SAPbobsCOM.BoProductionOrderTypeEnum)value; }
        }

        /// <summary>
        /// Gets or sets the origin of the production order.
        /// </summary>
        public SboProductionOrderOriginTypes Origin
        {
            get { return (Definitions.SboProductionOrderOriginTypes)m_productionOrder.ProductionOrderOrigin; }
            set { m_productionOrder.ProductionOrderOrigin = (SAPbobsCOM.BoProductionOrderOriginEnum)value; }
        }

        /// <summary>
        /// Gets or sets the posting date of the production order.
        /// </summary>
        public DateTime PostingDate
        {
            get { return m_productionOrder.PostingDate; }
            set { m_productionOrder.PostingDate = value; }
        }

        /// <summary>
        /// Gets or sets the due date of the production order.
        /// </summary>
        public DateTime DueDate
        {
            get { return m_productionOrder.DueDate; }
            set { m_productionOrder.DueDate = value; }
        }

        /// <summary>
        /// Gets or sets the comments of the production order.
        /// </summary>
        public string Comments
        {
            get {
                return m_productionOrder.Remarks;            
            }
            set { m_productionOrder.Remarks = value; }
        }

        /// <summary>
        /// Gets the lines of the production order.
        /// </summary>
        [Fensanix.Foundation.Data.Sbo.Attributes.TordeniaLinesAttribute]
        public CollectionWithDispose<T> Lines
        {
            get { return m_lines; }
        }

        /// <summary>
        /// Gets the object with the given string Name from Sbo generic object.
        /// </summary>
        /// <param name="name">The sting of the field.</param>
        public object this[string name]
        {
            get
            {
                // The field name is passed straight to the DI API, and that API decides how an
                // unknown name is handled. Each access walks the user-field chain again, with
                // nothing cached.
                return ((IField)((IFields)((IUserFields)m_productionOrder.UserFields).Fields).Item(name)).Value;
            }
            set
            {                
                ((IField)((IFields)((IUserFields)m_productionOrder.UserFields).Fields).Item(name)).Value = value;                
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
                // The null check and the nulling below make a second Dispose do nothing. After
                // disposal, every property that reads the order throws a NullReferenceException.
                if (m_productionOrder != null)
                {
                    // The COM object is released explicitly so the DI API object is freed now,
                    // rather than whenever the finalizer happens to run.
                    Marshal.ReleaseComObject(m_productionOrder);
                    m_productionOrder = null;
                }
            }
            finally
            {
                // The base cleanup is in finally so it still runs if releasing the COM object
                // throws.
                base.Dispose(disposing);
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Adds all items of the sbo object to the collection
        /// </summary>
        /// <param name="po">Sbo production order object</param>
        private void AddAllLinesToCollection(IProductionOrders po)
        {
            IProductionOrders_Lines lines = po.Lines;
            for (int i = 0; i < lines.Count; i++)
            {
                // The current line is moved before each wrapper is created. The wrapper also
                // receives index i, so each wrapper maps to exactly one line.
                lines.SetCurrentLine(i);

                T line = new T();
                line.SetObjectAndLineNum(lines, i, false);
                // Lines are appended in index order, which satisfies the collection's append-only
                // rule. For example, 3 DI API lines become entries 0, 1 and 2.
                m_lines.Add(line);
            }
        }
        #endregion
    }
}
