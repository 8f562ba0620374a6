namespace Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Configuration base class for common properties and behaviour.
    /// </summary>
    public abstract class Configuration
    {
        #region Fields
        /// <summary>
        /// Set only through SetParent, which also keeps the parent's back-reference in sync.
        /// </summary>
        protected FensanixConfiguration m_Parent;

        private string m_name;
        #endregion Fields

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="Configuration"/> class.
        /// </summary>
        /// <param name="configurationName">The configuration name.</param>
        /// <exception cref="System.ArgumentNullException">configurationName</exception>
        public Configuration(string configurationName)
        {
            // ArgumentNullException is thrown for an empty name as well as a null one.
            if (string.IsNullOrEmpty(configurationName))
                throw new ArgumentNullException(@"configurationName");

            this.m_name = configurationName;
        }

        /// <summary>
        /// Needed for serialization.
        /// </summary>
        protected Configuration()
        {
        }

        /// <summary>
        /// Sets the parent.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected abstract void SetParent(FensanixConfiguration parent);
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        /// <exception cref="System.ArgumentException">name</exception>
        public string Name
        {
            get { return this.m_name; }
            set
            {
                // The name can be set only once, while it is still null or empty. This lets the
                // serializer assign it after the parameterless constructor, but blocks any later
                // rename.
                if (!string.IsNullOrEmpty(this.m_name))
                {
                    throw new ArgumentException(@"Cannot change " + this.GetType().Name + @".Name", @"Name");
                }
                this.m_name = value;
            }
        }

        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        /// <value>
        /// The parent.
        /// </value>
        [XmlIgnore]
        public FensanixConfiguration Parent
        {
            get { return this.m_Parent; }
            // Subclasses update the parent's collections here, so setting Parent attaches or
            // detaches this instance.
            set { this.SetParent(value); }
        }

        #endregion Properties
    }
}
