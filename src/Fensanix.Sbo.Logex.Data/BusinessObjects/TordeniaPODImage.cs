/*
 * Maps rows of the TORDENIA_PDIM table, each linking an image path to a base entry and an optional
 * base line, and binds them to TordeniaPODImageProvider.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// The POD image
    /// </summary>
    [SboObjectType("TORDENIA_PDIM")]
    [SboTableDefinitionAttribute("TORDENIA_PDIM")]
    [SboBusinessObject(typeof(TordeniaPODImageProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaPODImage : TordeniaDataInternalKey
    {
        [SboColumnDefinitionAttribute("BaseEntry")]
        public Int32 BaseEntry { get; set; }

        /// <summary>
        /// Nullable, so an image can be stored with no line reference.
        /// </summary>
        [SboColumnDefinitionAttribute("BaseLine")]
        public int? BaseLine { get; set; }

        [SboColumnDefinitionAttribute("ImagePath")]
        public String ImagePath { get; set; }
    }
}
