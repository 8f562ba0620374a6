using System;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls
{
    /// <summary>
    /// Text box editing a semicolon separated list.
    /// </summary>
    public class ListTextBox : TextBox
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ListTextBox"/> class.
        /// </summary>
        public ListTextBox()
        {
        }

        /// <summary>
        /// Gets or sets the list data source.
        /// </summary>
        public string[] ListDataSource
        {
            get
            {
                // Empty entries are dropped, but whitespace-only entries become empty strings
                // after trimming. Example: "a; ;b" gives "a", "", "b".
                string[] parts = this.Text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < parts.Length; i++)
                {
                    if (!String.IsNullOrEmpty(parts[i]))
                    {
                        parts[i] = parts[i].Trim();
                    }
                }

                return parts;
            }
            set
            {
                // Entries are joined with "; ". The getter trims them again, so {"a","b"}
                // round-trips through "a; b".
                this.Text = string.Join("; ", value);
            }
        }
    }
}
