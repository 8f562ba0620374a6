using Fensanix.Foundation.SboGui.Attributes;

namespace Fensanix.Foundation.SboGui.Controls {
    /// <summary>
    /// A multi-line edit text SBO control.
    /// </summary>
    [SboControl(SboControlType.ExtendedEdit)]
    public class SboMultiLineEditText : SboEditTextBase {
    }
}
