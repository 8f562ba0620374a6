/*
 * Records one quality log entry in table TORDENIA_QLOG: a document reference (entry, line and
 * object type), a reason code with free text, and a quality operation type and code.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboObjectType("TORDENIA_QLOG")]
    [SboTableDefinition("TORDENIA_QLOG")]
    public class TordeniaQualityLog : TordeniaDataInternalKey
    {
        public TordeniaQualityLog() : base()
        {
        }

        /// <summary>
        /// DocEntry and DocLine are plain ints with no CanBeNull setting, so an unset reference
        /// reads as 0.
        /// </summary>
        [SboColumnDefinition("DocEntry")]
        public Int32 DocEntry { get; set; }

        [SboColumnDefinition("DocLine")]
        public Int32 DocLine { get; set; }

        [SboColumnDefinition("ObjectType")]
        public string ObjectType { get; set; }

        [SboColumnDefinition(XmlNames.ReasonCode)]
        public string ReasonCode { get; set; }

        [SboColumnDefinition(XmlNames.ReasonFreeText)]
        public string ReasonFreeText { get; set; }

        [SboColumnDefinition(XmlNames.QualityLogOperationType)]
        public string QualityLogOperationType { get; set; }

        [SboColumnDefinition(XmlNames.QualityLogOperationCode)]
        public string QualityLogOperationCode { get; set; }
    }
}
