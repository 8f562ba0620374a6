/*
 * Serializable record identifying one document line and item, where DocEntry and LineNum are
 * nullable ints that can stay unset.
 */
using System;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects
{
    [Serializable]
    public class DocumentObjectInfo
    {
        #region Public Properties

        public int? DocEntry { get; set; }

        public int? LineNum { get; set; }

        public string ObjType { get; set; }
        public string ItemCode { get; set; }

        #endregion
    }
}
