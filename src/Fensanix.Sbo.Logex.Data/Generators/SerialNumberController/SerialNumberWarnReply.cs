/*
 * Holds a message key and its matching parameters as two settable properties with no logic; both
 * start null until assigned.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Shared.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.SerialNumberController {
    public class SerialNumberWarnReply {
        public SerialNumberWarnReply() {

        }
        public string MessageKey { get; set; }
        public object[] MessageParams { get; set; }
    }
}
