/*
 * Provides a lazily created shared controller instance and declares the cycle-count extension. It
 * defines the extension's identity, its parameters with defaults and groups, the valid values for
 * the count type and SSCC-move parameters, and a dependency between two settings. A validation
 * callback lets "Activate Stock Count Audit" be switched on only when no registrations are pending
 * and every lost-and-found location is empty.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System.Linq;

namespace Fensanix.Sbo.Logex.Data.Generators.CycleCountController
{
    public partial class CycleCountController : ICycleCountController
    {
        /// <summary>
        /// The singleton instance
        /// </summary>
        private static CycleCountController m_me;
        /// <summary>
        /// Provides a singleton instance.
        /// </summary>
        public static CycleCountController Me
        {
            get
            {
                // The extension properties are filled once, on first access, before the instance
                // is handed out.
                if (m_me == null)
                {
                    m_me = new CycleCountController();
                    m_me.FillExtensionParameterProperties();
                }
                return m_me;
            }
        }

        /// <summary>
        /// Fills extension parameter properties.
        /// </summary>
        protected override void FillExtensionParameterProperties()
        {
            // The codes tie the pieces together: the extension type "C_C_C" and extension "DECCC"
            // are linked to each other, and every parameter code below is prefixed with "DECCC.".
            Property = new TordeniaProperty("CCCTRL", "Cycle count controller", "C_C_C", "DECCC");
            ExtensionType = new TordeniaExtensionType("C_C_C", "Cycle count controller", typeof(ICycleCountController));
            Extension = new TordeniaExtension("DECCC", "Controls the cycle counting", typeof(CycleCountController), "C_C_C");

            FillExtensionParameters();
            FillParameterValidValues();

            // Links DECCC.CC-SCR set to "True" with CC-SDDCC set to "True".
            AddExtensionParameterDependency("DECCC.CC-SCR", "True", "CC-SDDCC", "True");
        }

        /// <summary>
        /// Fills the extension parameters.
        /// </summary>
        protected override void FillExtensionParameters()
        {
            // The short codes and defaults here match the lookups in the controller, such as
            // CC-DAYS and CC-OPER at 0, and CC-ASK and CC-MQSD at True.
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-DAYS", "Count after number of days", "DECCC", "CONVINT", "0", "CC-DAYS", "General", null));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-OPER", "Count after number of operations", "DECCC", "CONVINT", "0", "CC-OPER", "General", null));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-ASK", "Allow user to skip count", "DECCC", "CONVBOOL", "True", "CC-ASK", "General", null));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-CWLE", "Count location when it becomes empty", "DECCC", "CONVBOOL", "False", "CC-CWLE", "General", null));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-SDDCC", "Show differences during cycle count", "DECCC", "CONVBOOL", "False", "CC-SDDCC", "General", null));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-SDDOO", "Show differences during other operations", "DECCC", "CONVBOOL", "True", "CC-SDDOO", "General", null));
            // Both count types default to "LostAndFound", and their valid values match the strings
            // accepted by the switch in PerformCount.
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-TCC", "Count type cycle count", "DECCC", "CONVVL", "LostAndFound", "CC-TCC", "General", null));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-TOPE", "Count type other operations", "DECCC", "CONVVL", "LostAndFound", "CC-TOPE", "General", null));
            // Both price list parameters default to -1.
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-PL", "Price list for goods issue", "DECCC", "CONVINT", "-1", "CC-PL", "General", null));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-PLGR", "Price list for goods receipt", "DECCC", "CONVINT", "-1", "CC-PLGR", "General", null));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-ERSC", "Enter reason when skipping count?", "DECCC", "CONVBOOL", "False", "CC-ERSC", "General", null));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-SAPI", "Allow to select account in case of perpetual inventory?", "DECCC", "CONVBOOL", "False", "CC-SAPI", "General", null));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-AHB", "Auto handle batch?", "DECCC", "CONVBOOL", "False", "CC-AHB", "General", null));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-DBAHB", "Default batch on auto handle batch", "DECCC", "CONVSTR", "CC_BATCH", "CC-DBAHB", "General", null));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-EREAS", "Enter reason on direct cycle count?", "DECCC", "CONVBOOL", "False", "CC-EREAS", "General", null));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-ASML", "Auto select batch/BBD when monolot pallet", "DECCC", "CONVBOOL", "False", "CC-ASML", "General", null));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-AMLU", "Auto move SSCC", "DECCC", "CONVVL", "NoMove", "CC-AMLU", "General", null));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-PDQLU", "Propose default quantity on logistic unit", "DECCC", "CONVBOOL", "False", "CC-PDQLU", "General", null));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-DMSR", "Dummy serial number format", "DECCC", "CONVSTR", "", "CC-DMSR", "General", null));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-RSND", "Registration: Store lines with no difference", "DECCC", "CONVBOOL", "False", "CC-RSND", "General", null));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-SCSI", "Show current stock items", "DECCC", "CONVBOOL", "False", "CC-SCSI", "General", null));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-AQCS", "Allow to adjust quantity of current stock items", "DECCC", "CONVBOOL", "False", "CC-AQCS", "General", null));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-PMSP", "Manually set price on processing the count", "DECCC", "CONVBOOL", "False", "CC-PMSP", "General", null));
            // Only this parameter has a validation callback, which runs with the new value and a
            // connection.
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-SCR", "Activate Stock Count Audit", "DECCC", "CONVBOOL", "False", "CC-SCR", "General", ValidateStockCountRegistration));
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-MQSD", "Maintain current quality status when reducing quantity", "DECCC", "CONVBOOL", "True", "CC-MQSD", "General", null));
            // This is the only parameter in the "Recount" group, which matches the Grouping
            // constants.
            ExtensionParameters.Add(new TordeniaExtensionParameter("DECCC.CC-HSQR", "Hide current stock quantity", "DECCC", "CONVBOOL", "False", "CC-HSQR", "Recount", null));
        }

        /// <summary>
        /// Fills the parameter valid values.
        /// </summary>
        protected override void FillParameterValidValues()
        {
            // Anything other than these two values for CC-TCC or CC-TOPE makes PerformCount throw
            // as an unknown cycle count type.
            ParameterValidValues.Add(new TordeniaParameterValidValues("CC-TCC", "LostAndFound", "'Lost and Found' location"));
            ParameterValidValues.Add(new TordeniaParameterValidValues("CC-TCC", "Registration", "Only register the difference"));
            ParameterValidValues.Add(new TordeniaParameterValidValues("CC-TOPE", "LostAndFound", "'Lost and Found' location"));
            ParameterValidValues.Add(new TordeniaParameterValidValues("CC-TOPE", "Registration", "Only register the difference"));
            ParameterValidValues.Add(new TordeniaParameterValidValues("CC-AMLU", "NoMove", "No move"));
            ParameterValidValues.Add(new TordeniaParameterValidValues("CC-AMLU", "Ask", "Ask user"));
            ParameterValidValues.Add(new TordeniaParameterValidValues("CC-AMLU", "AutoMove", "Auto move"));
        }

        /// <summary>
        /// Callback function to validate CC-SCR setting
        /// </summary>
        /// <param name="parameterValue"></param>
        /// <param name="connection"></param>
        static void ValidateStockCountRegistration(string parameterValue, TordeniaDbConnection connection)
        {
            // The check runs only when the value is the exact string "True". Switching the setting
            // off is not checked.
            if (parameterValue == "True")
            {
                TordeniaCycleCountRegistrationProvider prov = new TordeniaCycleCountRegistrationProvider(connection);
                // Any existing registration blocks activation, and the message uses the
                // parameter's display name.
                if (prov.GetFirstBO() != null)
                {
                    //Only activate this functionality if no Cycle Count Registrations exist
                    throw new System.Exception("[" + Me.ExtensionParameters.FirstOrDefault(x => x.Code == "DECCC.CC-SCR").Name + "] can be checked only if pending Cycle Count Registrations do NOT exist.");
                }

                //and that 'Lost and Found' is empty
                using (var rs = new TordeniaOseWarehouseProvider(connection).GetAllOseWarehouses())
                {
                    // Each warehouse's lost-and-found location is checked, and the first one with
                    // a quantity above 0 blocks activation.
                    while (!rs.EoF)
                    {
                        TordeniaOseWarehouseInfo w = new TordeniaOseProvider(connection).GetTordeniaWarehouseInfo(rs.Code);

                        double? luidKey;
                        TordeniaInventoryProvider provInventory = new TordeniaInventoryProvider(connection);
                        double qty = provInventory.GetCurrentQuantityForLocation(w.StorageLocationCodeLostAndFound, out luidKey);
                        if (qty > 0)
                        {
                            throw new System.Exception("[" + Me.ExtensionParameters.FirstOrDefault(x => x.Code == "DECCC.CC-SCR").Name + "] can be checked only if the 'Lost and Found' location is empty in every warehouse.");
                        }
                        rs.MoveNext();
                    }
                }
            }
        }
    }
}
