/*
 * Holds the extension code under which Program registers the picklist proposal generator.
 */
using System;

namespace Fensanix.Sbo.Logex.Minera.BusinessObjects.Definitions
{
    public static class TordeniaExtensionCodesMINERA
    {
        public const String PICKLIST_PROPOSAL_GENERATOR_MINERA = "MINERA_PPG";
    }
}
