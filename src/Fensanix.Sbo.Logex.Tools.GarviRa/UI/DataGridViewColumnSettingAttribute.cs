namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI
{
    using System;

    /// <summary>
    /// Tells the component grid whether a property gets a column, and with which header and
    /// whether the user may edit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class DataGridViewColumnSettingAttribute : Attribute
    {
        public DataGridViewColumnSettingAttribute(bool visible)
        {
            this.Visible = visible;
        }

        public DataGridViewColumnSettingAttribute(string headerText, bool visible, bool readOnly)
        {
            this.HeaderText = headerText;
            this.Visible = visible;
            this.ReadOnly = readOnly;
        }

        public string HeaderText { get; private set; }

        public bool Visible { get; private set; }

        public bool ReadOnly { get; private set; }
    }
}
