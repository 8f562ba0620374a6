/*
 * Exception type with a parameterless constructor and one that carries a message, both forwarding
 * to Exception.
 */
using System;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.Providers
{
    public class BatchFileReadException : Exception
    {
        public BatchFileReadException() { }
        public BatchFileReadException(string message) : base(message) { }
    }

}
