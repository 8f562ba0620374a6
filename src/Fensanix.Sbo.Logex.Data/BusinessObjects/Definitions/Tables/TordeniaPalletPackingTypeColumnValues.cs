/*
 * Names four pallet packing types with codes of one to three letters: "ASK", "MP", "P" and "PMC".
 * A column holding them needs room for three characters. Because "P" begins "PMC", values must be
 * compared whole, not by prefix.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaPalletPackingTypeColumnValues
    {
        public static class AskUser
        {
            public const string VALUE = "ASK";
            public const string DESCR = "Ask user";
        }

        public static class MultiplePallet
        {
            public const string VALUE = "MP";
            public const string DESCR = "Multiple Pallet";
        }

        public static class Pallet
        {
            public const string VALUE = "P";
            public const string DESCR = "Pallet";
        }

        public static class PalletMultipleCarton
        {
            public const string VALUE = "PMC";
            public const string DESCR = "Pallet - Multiple Carton";
        }

    }
}
