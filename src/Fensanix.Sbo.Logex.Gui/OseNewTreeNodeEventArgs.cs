using System;
using System.ComponentModel;

namespace Fensanix.Sbo.Logex.Gui
{
    /// <summary>
    /// Raised when a new structure element is added under the node with code ParentOseCode; a
    /// handler sets Cancel when the element cannot be created.
    /// </summary>
    public class OseNewTreeNodeEventArgs : CancelEventArgs
    {
        public Type DesignerType { get; private set; }

        public Type OseType { get; private set; }

        public string ParentOseCode { get; private set; }

        public OseNewTreeNodeEventArgs(Type designerType, Type oseType, string parentOseCode)
        {
            DesignerType = designerType;
            OseType = oseType;
            ParentOseCode = parentOseCode;
        }
    }
}
