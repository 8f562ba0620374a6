/*
 * Wraps a rectangle form item that has no properties of its own.
 */
namespace Fensanix.Foundation.SboGui.Controls
{
    [Fensanix.Foundation.SboGui.Attributes.SboControl(SboControlType.Rectagle)]
    public class SboRectangle : SboControl
    {
        public SboRectangle()
            : base()
        {
        }

        /// <summary>
        /// Returns true for every item event without handling it.
        /// </summary>
        public override bool GenerateItemEvents(ItemEventArgs e, SboForm parent)
        {
            return true;
        }
    }
}
