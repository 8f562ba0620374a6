using System;
using System.Drawing;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SboGui.Controls.Grid;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Controls.ButtonComboBox;
using Fensanix.Foundation.SboGui.Controls.ComboBox;

namespace Fensanix.Foundation.SboGui.Controls
{

    /// <summary>
    /// Base class for all SBO controls that are declared on a form
    /// </summary>
    public abstract class SboControl : ILocalizable
    {

        /// <summary>
        /// One logger is shared by all controls and is named after the SboControl type, not the
        /// derived class.
        /// </summary>
        internal static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Generates the necessary events
        /// </summary>
        /// <param name="e">Event specific arguments</param>
        /// <param name="parent">Form that contains the control</param>
        /// <returns>True if the generated event need not be prevented, otherwise, false</returns>
        public abstract bool GenerateItemEvents(ItemEventArgs e, SboForm parent);

        /// <summary>
        /// Converts an <code>SAPbouiCOM.Item</code> to an <code>SboControl</code> object. The returned object will be derived from type <c>SboControl</c>
        /// </summary>
        /// <param name="item"><code>SAPbouiCOM.Item</code> object to be converted</param>
        /// <returns>The converted object of type <c>SboControl</c></returns>
        [CLSCompliant(false)]
        public static SboControl ConvertItemToSboControl(SAPbouiCOM.Item item)
        {
            SboControl value = null;

            // Item types with no case here give null, so callers must expect a null control for
            // unsupported items.
            switch (item.Type)
            {
                case SAPbouiCOM.BoFormItemTypes.it_BUTTON:

                    value = new SboButton();
                    break;

                case SAPbouiCOM.BoFormItemTypes.it_STATIC:

                    value = new SboStaticText();
                    break;

                case SAPbouiCOM.BoFormItemTypes.it_RECTANGLE:

                    value = new SboRectangle();
                    break;

                case SAPbouiCOM.BoFormItemTypes.it_EDIT:

                    value = new SboEditText();
                    break;
                case SAPbouiCOM.BoFormItemTypes.it_EXTEDIT:

                    value = new SboMultiLineEditText();
                    break;

                case SAPbouiCOM.BoFormItemTypes.it_FOLDER:

                    value = new SboTabControl();
                    break;

                case SAPbouiCOM.BoFormItemTypes.it_GRID:

                    value = new SboGrid();
                    break;

                case SAPbouiCOM.BoFormItemTypes.it_LINKED_BUTTON:

                    value = new SboLinkedButton();
                    break;

                case SAPbouiCOM.BoFormItemTypes.it_MATRIX:

                    value = new SboMatrix();
                    break;

                case SAPbouiCOM.BoFormItemTypes.it_OPTION_BUTTON:

                    value = new SboOptionButton();
                    break;

                case SAPbouiCOM.BoFormItemTypes.it_COMBO_BOX:
                    value = new SboComboBox();
                    break;

                // Pane combo boxes are wrapped by the same class as ordinary combo boxes.
                case SAPbouiCOM.BoFormItemTypes.it_PANE_COMBO_BOX:
                    value = new SboComboBox();
                    break;
                    
                case SAPbouiCOM.BoFormItemTypes.it_PICTURE:

                    value = new SboPictureBox();
                    break;

                case SAPbouiCOM.BoFormItemTypes.it_CHECK_BOX:

                    value = new SboCheckBox();
                    break;

                case SAPbouiCOM.BoFormItemTypes.it_BUTTON_COMBO:

                    value = new SboButtonCombo();

                    break;                

                default:
                    break;
            }
            // The item is attached only after construction, so derived constructors must not touch
            // InternalSboItemObject.
            if (value != null)
                value.InternalSboItemObject = item;

            return value;
        }
       
        /// <summary>
        /// Initializes a new instance of the <see cref="SboControl"/> class. No <see cref="SAPbouiCOM.Item" /> instance is attached to the <see cref="SboControl" />.
        /// </summary>
        public SboControl() { }
        /// <summary>
        /// Creates an instance of type <code>SboControl</code>
        /// </summary>
        /// <param name="coll">The collection to hold the newly created control</param>
        /// <param name="uid">The unique ID of the control</param>
        public SboControl(SboControlCollection coll, string uid)
        {
            // Adding through the collection creates the item on the form and attaches it to this
            // instance, so the constructor must run before any property is used.
            coll.Add(uid, this);
        }
        /// <summary>
        /// Gets the name of the control. Corresponds to the unique ID of the control on the form
        /// </summary>
        public string Name
        {
            get
            {
                return this.UniqueID;
            }
        }
        /// <summary>
        /// Gets the unique ID of the control
        /// </summary>
        public string UniqueID
        {
            get
            {
                return InternalSboItemObject.UniqueID;
            }
        }
        /// <summary>
        /// Gets or sets the level of the pane on which the control is placed in the form
        /// </summary>
        public int PaneLevel
        {
            get
            {
                return InternalSboItemObject.FromPane;
            }
            set
            {
                // One pane level is kept by setting both ends of the pane range, so the control is
                // visible on that pane only; the getter reports FromPane alone.
                InternalSboItemObject.FromPane = value;
                InternalSboItemObject.ToPane = value;
            }
        }
        /// <summary>
        /// Gets the internal SBO API object for the control
        /// </summary>
        /// <typeparam name="T">Type of the returned object. Must match the type of the object that the control holds internally</typeparam>
        /// <returns>The SBO API object for the control</returns>
        [CLSCompliant(false)]
        protected internal T GetSpecificSboItemObject<T>()
        {
            // Specific is cast straight to T, so a wrong T throws an invalid cast instead of
            // returning null.
            return (T)InternalSboItemObject.Specific;
        }
        /// <summary>
        /// Gets or sets the internally held SBO API object for the control
        /// </summary>
        [CLSCompliant(false)]
        public SAPbouiCOM.Item InternalSboItemObject
        {
            get;
            protected internal set;
        }
        /// <summary>
        /// Gets or sets the size of the control
        /// </summary>
        public Size Size
        {
            get
            {
                return new Size(InternalSboItemObject.Width, InternalSboItemObject.Height);
            }
            set
            {
                InternalSboItemObject.Width = value.Width;
                InternalSboItemObject.Height = value.Height;
            }
        }
        /// <summary>
        /// Gets or sets the width of the control
        /// </summary>
        public int Width
        {
            get
            {
                return InternalSboItemObject.Width;
            }
            set
            {
                InternalSboItemObject.Width = value;
            }
        }
        /// <summary>
        /// Gets or sets the height of the control
        /// </summary>
        public int Height
        {
            get
            {
                return InternalSboItemObject.Height;
            }
            set
            {
                InternalSboItemObject.Height = value;
            }
        }
        /// <summary>
        /// Gets or sets the location of the control
        /// </summary>
        public Point Location
        {
            get
            {
                return new Point(InternalSboItemObject.Left, InternalSboItemObject.Top);
            }
            set
            {
                InternalSboItemObject.Left = value.X;
                InternalSboItemObject.Top = value.Y;
            }
        }
        /// <summary>
        /// Gets or sets the left location of the control
        /// </summary>
        public int Left
        {
            get
            {
                return InternalSboItemObject.Left;
            }
            set
            {
                InternalSboItemObject.Left = value;
            }
        }
        /// <summary>
        /// Gets or sets the top location of the control
        /// </summary>
        public int Top
        {
            get
            {
                return InternalSboItemObject.Top;
            }
            set
            {
                InternalSboItemObject.Top = value;
            }
        }
        /// <summary>
        /// Gets or sets the control to be linked
        /// </summary>
        public string LinkTo
        {
            get
            {
                return InternalSboItemObject.LinkTo;
            }
            set
            {
                InternalSboItemObject.LinkTo = value;
            }
        }
        /// <summary>
        /// Gets or sets the size of the font
        /// </summary>
        public int FontSize
        {
            get
            {
                return InternalSboItemObject.FontSize;
            }
            set
            {
                InternalSboItemObject.FontSize = value;
            }
        }
        /// <summary>
        /// Gets or sets the background color of the control
        /// </summary>
        public Color BackColor
        {
            get
            {
                // SAP Business One stores colours with red in the low byte, so red and blue are
                // swapped on both read and write. For example, pure red (255, 0, 0) is stored as
                // 0x0000FF; alpha is always dropped to 255.
                Color clr = Color.FromArgb(InternalSboItemObject.BackColor);
                return Color.FromArgb(clr.B, clr.G, clr.R);
            }
            set
            {
                // The inverse of the getter swap: blue goes into the red channel before conversion
                // to the stored integer.
                Color clr = Color.FromArgb(value.B, value.G, value.R);
                InternalSboItemObject.BackColor = clr.ToArgb() & 0xFFFFFF;
            }
        }
        /// <summary>
        /// Gets or sets the fore color of the control
        /// </summary>
        public Color ForeColor
        {
            get
            {
                Color clr = Color.FromArgb(InternalSboItemObject.ForeColor);
                return Color.FromArgb(clr.B, clr.G, clr.R);
            }
            set
            {
                Color clr = Color.FromArgb(value.B, value.G, value.R);
                InternalSboItemObject.ForeColor = clr.ToArgb() & 0xFFFFFF;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the control is enabled
        /// </summary>
        public bool Enabled
        {
            get
            {
                return InternalSboItemObject.Enabled;
            }
            set
            {
                InternalSboItemObject.Enabled = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the control is visible
        /// </summary>
        public bool Visible
        {
            get
            {
                return InternalSboItemObject.Visible;
            }
            set
            {
                InternalSboItemObject.Visible = value;
            }
        }
        /// <summary>
        /// Gets or sets the first pane from which the control will be visible
        /// </summary>
        public int FromPane
        {
            get
            {
                return InternalSboItemObject.FromPane;
            }
            set
            {
                InternalSboItemObject.FromPane = value;
            }
        }
        /// <summary>
        /// Gets or sets the last pane from which the control will be visible
        /// </summary>
        public int ToPane
        {
            get
            {
                return InternalSboItemObject.ToPane;
            }
            set
            {
                InternalSboItemObject.ToPane = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the control changes the form mode to <c>Update mode</c> when modified
        /// </summary>
        public bool AffectsFormMode
        {
            get
            {
                return InternalSboItemObject.AffectsFormMode;
            }
            set
            {
                InternalSboItemObject.AffectsFormMode = value;
            }
        }
        /// <summary>
        /// Gets the <code>SboControlAttribute</code> assigned to the control
        /// </summary>
        /// <returns>The <code>SboControlAttribute</code> assigned to the control</returns>
        public virtual SboControlAttribute GetSboControlAttribute()
        {
            // Only the attribute on the runtime type is used; a control class without
            // SboControlAttribute yields null.
            return Attribute.GetCustomAttribute(this.GetType(), typeof(SboControlAttribute)) as SboControlAttribute;
        }
        /// <summary>
        /// Key used for resources
        /// </summary>
        public string LocalizationKey { get; set; }
    }
    /// <summary>
    /// A collection of <code>SboControl</code> instances that are bound to a single form.
    /// These controls will all be declared and defined at run-time.
    /// </summary>
    public class SboControlCollection : System.Collections.Generic.ICollection<SboControl>
    {
        private SboForm m_parent;
        /// <summary>
        /// Gets the form the collection belongs to
        /// </summary>
        public SboForm Parent
        {
            get
            {
                return m_parent;
            }
        }

        /// <summary>
        /// Cache of controls wrapped so far, keyed by unique ID; the form may hold more items than
        /// this cache.
        /// </summary>
        private TordeniaDictionary<string, SboControl> m_controls;
        /// <summary>
        /// Contains all known SboControls for the current form. When adding a single SboControl to a form through the Add() method they are not added to the KnownControls collection (since at this point it is not necessary to know what they are).
        /// These controls will be converted to their actual type on the first try to get them from the collection.
        /// </summary>
        public System.Collections.Generic.ICollection<SboControl> KnownControls
        {
           get
            {
                return m_controls.Values;
            }
        }

        private SAPbouiCOM.Items m_internalSboItemsObject;
        /// <summary>
        /// Gets the internal SBO API object representing all controls in the collection
        /// </summary>
        [CLSCompliant(false)]
        protected internal SAPbouiCOM.Items InternalSboItemsObject
        {
            get
            {
                // The items object of the form is fetched on first use and reused afterwards.
                if (m_internalSboItemsObject == null)
                    m_internalSboItemsObject = this.m_parent.InternalSboFormObject.Items;

                return m_internalSboItemsObject;
            }
        }
        /// <summary>
        /// Default initializer that will set the parent form
        /// </summary>
        /// <param name="parent"></param>
        public SboControlCollection(SboForm parent)
        {
            m_parent = parent;
            m_controls = new TordeniaDictionary<string, SboControl>();
        }
        /// <summary>
        /// Determines id the collection contains a control with a given unique ID
        /// </summary>
        /// <param name="uniqueID">Unique ID of the control</param>
        /// <returns>True if the collection contains the control, otherwise, false</returns>
        public bool Contains(string uniqueID)
        {
            // Asks the form itself instead of the cache, so items never wrapped still count; any
            // lookup failure is read as not found.
            try
            {
                this.InternalSboItemsObject.Item(uniqueID);
                return true;
            }
            catch (Exception)
            {                
                return false;
            }
        }

        /// <summary>
        /// Determines if the collection contains a control with a given unique ID
        /// </summary>
        /// <param name="uniqueID">Unique ID of the control</param>
        /// <returns>True if the collection contains the control, otherwise, false</returns>
        public bool ContainsKnownControl(string uniqueID)
        {
            try
            {
                return m_controls.ContainsKey(uniqueID);
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Adds an SBO UI API control to the form
        /// </summary>
        /// <param name="item">Control by its type</param>
        public void Add(SboControl item)
        {
            // Value throws when the control type has no SboControlType, and UniqueID is read
            // before an item is attached, so the control must already have one.
            SboControlType type = SboAttributeHelper.GetControlType(item).Value;


            
            // Replaces the attached item with the newly created form item, then caches it; a
            // duplicate key in the cache throws after the form item was created.
            item.InternalSboItemObject=this.Parent.InternalSboFormObject.Items.Add(item.UniqueID, (SAPbouiCOM.BoFormItemTypes)type);
            m_controls.Add(item.UniqueID, item);
        }

        /// <summary>
        /// Clearing the collection is not supported
        /// </summary>
        public void Clear()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Determines whether a control is contained in the collection
        /// </summary>
        /// <param name="item">The control</param>
        /// <returns>True if the control is contained in the collection, otherwise, false</returns>
        public bool Contains(SboControl item)
        {
            // Unlike Contains(string), a missing item is not caught here, so the lookup failure
            // propagates.
            return this.InternalSboItemsObject.Item(item.UniqueID) != null;
        }

        /// <summary>
        /// Copying the collection into an <code>SboControl</code> array is not supported
        /// </summary>
        /// <param name="array">Array to copy into</param>
        /// <param name="arrayIndex">First item index to copy</param>
        public void CopyTo(SboControl[] array, int arrayIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the number of controls in the collection
        /// </summary>
        public int Count
        {
            get
            {
                // Counts every item on the form, including ones never wrapped, so it can differ
                // from KnownControls.Count.
                return this.InternalSboItemsObject.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the collection is readonly
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Removes a control from the collection. Not applicable when dealing with collections of SBO items (types ending with '...Collection')
        /// </summary>
        /// <param name="item">The control to be removed</param>
        /// <returns>True if successful, otherwise, false</returns>
        public bool Remove(SboControl item)
        {
            throw new NotSupportedException("Items cannot be removed from the form");
        }

        /// <summary>
        /// Gets a collection enumerator
        /// </summary>
        /// <returns>The enumerator</returns>
        public System.Collections.Generic.IEnumerator<SboControl> GetEnumerator()
        {
            // Enumeration walks the form items, not only the cached controls.
            return new SboControlCollectionEnumerator(this.Parent.InternalSboFormObject, this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Gets an <code>SboControl</code> object
        /// </summary>
        /// <param name="uniqueID">ID of the control</param>
        /// <returns>The control</returns>
        public SboControl this[string uniqueID]
        {
            get
            {
                return this.Get<SboControl>(uniqueID);
            }
        }
        /// <summary>
        /// Creates an instance of type <code>T</code> that inherits from <code>SboControl</code> and adds it to the current form
        /// </summary>
        /// <typeparam name="T">Type of the control to add</typeparam>
        /// <param name="uniqueID">The unique ID of the control</param>
        /// <returns>The created control</returns>
        public T Add<T>(string uniqueID)
            where T : SboControl, new()
        {
            // Types without a control type attribute return null instead of throwing, and nothing
            // is added to the form.
            SboControlType? controlType = SboAttributeHelper.GetControlType(typeof(T));
            if (controlType.HasValue)
            {
                SboControlType type = controlType.Value;
                T result = new T();
                // The form item is created before caching; a duplicate uniqueID in the cache
                // throws after the form item exists.
                result.InternalSboItemObject = Parent.InternalSboFormObject.Items.Add(uniqueID, (SAPbouiCOM.BoFormItemTypes)type);
                m_controls.Add(uniqueID, result);
                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// Adds a known SBO control to the form
        /// </summary>
        /// <param name="uid">The unique ID of the control</param>
        /// <param name="sboControl">The SboControl instance that will be bound to SAPbouiCOM control on the form</param>
        /// <returns>The created control</returns>
        public SboControl Add(string uid, SboControl sboControl)
        {
            SboControlAttribute attribute = sboControl.GetSboControlAttribute();
            if (attribute != null)
            {
                // Controls without SboControlAttribute give null and leave the form unchanged.
                sboControl.InternalSboItemObject = Parent.InternalSboFormObject.Items.Add(uid, (SAPbouiCOM.BoFormItemTypes)attribute.ControlType);
                m_controls.Add(uid, sboControl);

                return sboControl;
            }
            else
                return null;
        }
        /// <summary>
        /// Gets an <code>SboControl</code> instance that is part of the collection. The instance will be converted to an object of 
        /// type <code>T</code> the first time it is requested through this method
        /// </summary>
        /// <typeparam name="T">Type of the control. Must inherit <code>SboControl</code></typeparam>
        /// <param name="uniqueID">Unique ID of the control</param>
        /// <returns>The <code>SboControl</code> instance of type <code>T</code></returns>
        public T Get<T>(string uniqueID)
            where T : SboControl
        {
            // A null or empty ID returns null without touching the form.
            if (string.IsNullOrEmpty(uniqueID))
                return null;

            SboControl res;
            if (m_controls.TryGetValue(uniqueID, out res))
            {
                // A cached control of a different type makes this cast throw.
                return (T)res;
            }
            else
            {
                // On first request the item is fetched from the form and wrapped by its item type;
                // an unsupported type caches null under that ID, and a mismatching T throws here
                // before caching.
                T item = (T)SboControl.ConvertItemToSboControl(this.InternalSboItemsObject.Item(uniqueID));
                m_controls.Add(uniqueID, item);

                return item;
            }
        }
        /// <summary>
        /// Tries to get an SBO control from the collection
        /// </summary>
        /// <param name="uniqueID">The unique ID of the control</param>
        /// <param name="sboControl">Contains the control</param>
        /// <returns>True if the control is found, otherwise false</returns>
        public bool TryGet(string uniqueID, out SboControl sboControl)
        {
            // Only looks in the cache; items never wrapped are not found here even though they
            // exist on the form.
            return m_controls.TryGetValue(uniqueID, out sboControl);
        }
    }
}
