namespace Fensanix.Foundation.SboGui.Controls
{    
    /// <remarks>
    /// wrapper object for sbo forms ease development
    /// </remarks>
    public class FormItem
    {
        /// <summary>
        /// The id is kept as given and cannot change afterwards; no check is made for null or
        /// empty.
        /// </summary>
        public FormItem(string itemId)
        {
            ItemId = itemId;
        }

        public string ItemId { get; private set; }        
    }
}
