/*
 * Converts between big integers and strings in a base whose digits are 0-9 and A-Z minus
 * disallowed characters, and increments such strings.
 */
using System;
using System.Linq;
using System.Numerics;

namespace Fensanix.Foundation.Utilities
{
    public class CustomAlphanumericNumberSystem
    {
        private const string ALPHANUMERIC_CHARACTERS = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        public string Characters { get; }

        public CustomAlphanumericNumberSystem(string disallowedCharacters)
        {
            disallowedCharacters = disallowedCharacters ?? string.Empty;
            // Disallowing "IO" leaves 34 digits in their order, so "10" reads as 34.
            Characters = disallowedCharacters.Aggregate(ALPHANUMERIC_CHARACTERS, (current, ch) => current.Replace(ch.ToString(), string.Empty));
        }

        public BigInteger GetBigIntegerFromString(string strNumber)
        {
            BigInteger number = 0;
            if (strNumber != null)
            {
                for (var i = 0; i < strNumber.Length; i++)
                {
                    // Uses the character's index as its digit value, weighted by the base raised
                    // to its distance from the right; characters outside the set count as -1.
                    number += Characters.IndexOf(strNumber[i]) * BigInteger.Pow(Characters.Length, strNumber.Length - i - 1);
                }
            }

            return number;
        }

        public string GetStringFromBigInteger(BigInteger number)
        {
            string result = number == BigInteger.Zero ? Characters[0].ToString() : string.Empty;

            while (number > 0)
            {
                // Takes off the lowest digit each pass; a negative input skips the loop and yields
                // an empty string.
                number = BigInteger.DivRem(number, Characters.Length, out BigInteger remainder);
                result = Characters[(int)remainder] + result;
            }

            return result;
        }

        public string IncrementString(string strNumber, BigInteger amount)
        {
            return this.GetStringFromBigInteger(this.GetBigIntegerFromString(strNumber) + amount);
        }
    }
}
