using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Gui
{
    /// <summary>
    /// Asks for the system form of a document to be shown: the object type of the document, the
    /// type of its base document and its number, as SboAddOn.ShowSystemForm takes them.
    /// </summary>
    public class SboShowSystemFormEventArgs : EventArgs
    {
        public SboShowSystemFormEventArgs(SboObjectType objectType, SboObjectType baseType, int docNum)
        {
            ObjectType = objectType;
            BaseType = baseType;
            DocNum = docNum;
        }

        public SboObjectType ObjectType { get; private set; }

        public SboObjectType BaseType { get; private set; }

        public int DocNum { get; private set; }
    }
}
