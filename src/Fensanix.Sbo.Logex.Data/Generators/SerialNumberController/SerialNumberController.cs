/*
 * Generates serial numbers in two ways. CreateSerialNumberRange expands a start value and an end
 * value that share a non-numeric prefix into every number between them.
 * GetNewSerialNumbersAndLastGeneratedSerialNumber produces a requested count of spaced-out values
 * after a start value, within a fixed total length. The second path is static and runs in a fixed
 * order: normalize the inputs, validate them, strip the prefix and suffix, then step through
 * blocks that are randomizationNumber values wide. In each block, NextSecureInt picks a
 * cryptographically random offset. Finally the results are padded and wrapped in the prefix and
 * suffix again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Numerics;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.Generators.SerialNumberController
{
    public class SerialNumberController : SboProvider, ISerialNumberController
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Parameter identifiers formed from the extension code, a dot and a short suffix, for
        /// example "DSN_CON.SC-AIUC".
        /// </summary>
        public static class IDs
        {
            public const string ExtCode = "DSN_CON";
            public const string ExtParamAskForDestLocBeforeSerialNumbers = ExtCode + ".SC-ALBS";
            public const string ExtParamAlwaysInUppercase = ExtCode + ".SC-AIUC";
            public const string ExtParamWarnForSentSerialNumberOnPicking = ExtCode + ".SC-WSSP";
        }

        public static class Grouping
        {
            public const string General = "General";
        }

        #region Constructors

        public SerialNumberController()
        {
        }

        /// <summary>
        /// The serial number provider in CreateSerialNumberRange is built on this connection.
        /// </summary>
        public SerialNumberController(SboConnection conn)
        {
            Connection = conn;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Checks whether generating more than one serial number is possible.
        /// <para>
        /// If yes, we return a collection of serial numbers with the same length, counting up
        /// from the starting to the ending serial number. If they cannot be the same
        /// length, we add preceding zeros.
        /// </para>
        /// <para>
        /// E.g.: If the starting serial number is J45 and the destination is J47, we return a collection
        /// with 3 elements: J45, J46 and J47.
        /// </para>
        /// <para>
        /// E.g.: If the starting serial number is 9 and the destination is 125, we return a collection
        /// with 117 elements: 009, 010, 011 ... , 125.
        /// </para>
        /// </summary>
        /// <param name="startSerialNumber">Start serial number of the range.</param>
        /// <param name="endSerialNumber">End serial numner of the range.</param>
        /// <param name="docRef">Incoming document reference.</param>
        public Collection<string> CreateSerialNumberRange(
            TordeniaDictionary<string, TordeniaParameterValue> parameters,
            string startSerialNumber,
            string endSerialNumber,
            DocumentRef docRef)
        {
            Collection<string> createdSerialNumbers = new Collection<string>();

            double firstEndingNumericalValue;
            double secondEndingNumericalValue;
            string firstPrefix = string.Empty;
            string secondPrefix = string.Empty;
            string startingRestOfSerialNumber = startSerialNumber;
            string endingRestOfSerialNumber = endSerialNumber;

            TordeniaSerialNumberProvider serialNbProvider = new TordeniaSerialNumberProvider(Connection);

            // The provider setting decides uppercasing, which is applied only to the generated
            // output, not to the inputs used for parsing.
            bool isUppercase = serialNbProvider.AllwaysEnterInUppercase();

            // The non-short-circuit & makes both parses run, so both numeric values are set when
            // both whole strings are numeric. Prefixes are split off only when neither string
            // parses as a number.
            if (!double.TryParse(startSerialNumber, out firstEndingNumericalValue) & 
                !double.TryParse(endSerialNumber, out secondEndingNumericalValue))
            {
                // In the prefixed case each value must end in a digit; for example, "J45" passes
                // and "45J" is rejected.
                if (!double.TryParse(startSerialNumber.Substring(startSerialNumber.Length - 1), out firstEndingNumericalValue))
                {
                    throw new FensanixException(FensanixErrors.SerialNumberForRangeShouldBeNumeric(s_log, startSerialNumber));
                }

                if (!double.TryParse(endSerialNumber.Substring(endSerialNumber.Length - 1), out secondEndingNumericalValue))
                {
                    throw new FensanixException(FensanixErrors.SerialNumberForRangeShouldBeNumeric(s_log, endSerialNumber));
                }
                // Finds the first position where a digit starts a numeric tail. For example, "J45"
                // gives prefix "J", tail "45" and value 45, and "A007" gives prefix "A", tail
                // "007" and value 7.
                for (int i = 0; i < startSerialNumber.Length; i++)
                {
                    if (char.IsDigit(startSerialNumber[i]) && double.TryParse(startSerialNumber.Substring(i), out firstEndingNumericalValue))
                    {
                        startingRestOfSerialNumber = startSerialNumber.Substring(i);
                        firstPrefix = startSerialNumber.Substring(0, i);
                        break; 
                    }
                }

                for (int i = 0; i < endSerialNumber.Length; i++)
                {
                    if (char.IsDigit(endSerialNumber[i]) && double.TryParse(endSerialNumber.Substring(i), out secondEndingNumericalValue))
                    {
                        endingRestOfSerialNumber = endSerialNumber.Substring(i);
                        secondPrefix = endSerialNumber.Substring(0, i);
                        break; 
                    }
                }

                // The tails must have the same digit count, so "J9" to "J10" is refused while
                // "J09" to "J10" is accepted.
                if (startingRestOfSerialNumber.Length != endingRestOfSerialNumber.Length)
                {
                    throw new FensanixException(FensanixErrors.SerialNumberForRangeAmountDigitsShouldBeEqual(s_log, startSerialNumber, endSerialNumber));
                }
                // The prefixes must match exactly and case-sensitively, so "J45" to "K47" is
                // refused.
                if (!firstPrefix.Equals(secondPrefix))
                {
                    throw new FensanixException(FensanixErrors.SerialNumberForRangePrefixDoesNotMatch(s_log, startSerialNumber, endSerialNumber));
                }
            }

            // Counts up from the start value with both ends included; when the start is greater
            // than the end, the collection comes back empty.
            double currentSerialNumber = firstEndingNumericalValue;
            // Without a prefix, the tails are the whole inputs, so their lengths may differ and
            // shorter numbers get leading zeros. For example, 9 to 125 pads to three digits, "009"
            // through "125", which is 117 entries.
            int maxPaddedLength = Math.Max(startingRestOfSerialNumber.Length, endingRestOfSerialNumber.Length);

            while (currentSerialNumber <= secondEndingNumericalValue)
            {
                // The start value's prefix is used for every number. The numeric part is rendered
                // again from the double, so any leading zeros come only from the padding.
                var serialNumber = firstPrefix + currentSerialNumber.ToString().PadLeft(maxPaddedLength, '0');
                if (isUppercase)
                {
                    serialNumber = serialNumber.ToUpper();
                }
                createdSerialNumbers.Add(serialNumber);
                
                currentSerialNumber++;
            }

            return createdSerialNumbers;
        }

        /// <summary>
        /// Returns numberOfSerialNumbers serial numbers that follow startSerialNumber, each
        /// totalLength long with the given prefix and suffix. As the second tuple item, it also
        /// returns the last value of the final block.
        /// </summary>
        public static Tuple<List<string>, string> GetNewSerialNumbersAndLastGeneratedSerialNumber(
            string prefix,
            string suffix,
            int randomizationNumber,
            int totalLength,
            string disallowedCharacters,
            int numberOfSerialNumbers,
            string startSerialNumber)
        {
            string logParameters = $" prefix: '{prefix}'; suffix: '{suffix}';" +
                $" {nameof(randomizationNumber)}: '{randomizationNumber}';" +
                $" {nameof(totalLength)}: '{totalLength}';" +
                $" disallowedCharacters: '{disallowedCharacters}';" +
                $" {nameof(numberOfSerialNumbers)}: '{numberOfSerialNumbers}';" +
                $" startSerialNumber: '{startSerialNumber}'";
            s_log.Debug(MethodBase.GetCurrentMethod().Name + Environment.NewLine + logParameters);
            // Normalization must run before the checks: nulls become empty strings, text is
            // uppercased with the invariant culture, and a randomization number of 0 or less
            // becomes 1.
            GenerateSerialNumbers_InitializeParametersIfNeeded(ref prefix, ref suffix, ref randomizationNumber,
                ref disallowedCharacters, ref startSerialNumber);
            GenerateSerialNumbers_ParameterChecks(prefix, suffix, totalLength, disallowedCharacters,
                startSerialNumber, numberOfSerialNumbers, logParameters);

            // The disallowed characters are handed to the number system, whose first character is
            // also used for padding below.
            CustomAlphanumericNumberSystem numberSystem = new CustomAlphanumericNumberSystem(disallowedCharacters);

            // This is the width of the part between prefix and suffix. For example, prefix "AB",
            // suffix "Z" and total length 8 leave 5 characters, so "AB00010Z" becomes "00010". The
            // substring is valid because the checks fixed the exact length.
            int trimmedTotalLength = totalLength - prefix.Length - suffix.Length;
            startSerialNumber = startSerialNumber.Substring(prefix.Length, trimmedTotalLength);

            List<string> newSerialNumbers = new List<string>();

            string lastSerialNumber = startSerialNumber;

            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                for (int i = 0; i < numberOfSerialNumbers; i++)
                {
                    // Each result lies in its own block of randomizationNumber values, at a random
                    // offset between 0 and randomizationNumber minus 1 from the block base. With
                    // randomizationNumber 1 the offset is always 0, so the first result is the
                    // start value itself.
                    string newSerialNumber = numberSystem.IncrementString(lastSerialNumber, NextSecureInt(random, randomizationNumber));

                    // A result longer than the middle width means this length cannot hold so many
                    // numbers, and the run aborts.
                    if (newSerialNumber.Length > trimmedTotalLength)
                    {
                        s_log.Error(MethodBase.GetCurrentMethod().Name + Environment.NewLine + logParameters);
                        throw new FensanixException(FensanixErrors.NotEnoughSerialNumberForLength(s_log, totalLength));
                    }


                    newSerialNumbers.Add(newSerialNumber);
                    // The block base always advances by the full randomizationNumber whatever the
                    // random offset was, so each block starts where the previous one ended.
                    lastSerialNumber = numberSystem.IncrementString(lastSerialNumber, randomizationNumber);
                    // The next base is checked as well, so the run also fails when the value after
                    // the final block no longer fits the width.
                    if (lastSerialNumber.Length > trimmedTotalLength)
                    {
                        s_log.Error(MethodBase.GetCurrentMethod().Name + Environment.NewLine + logParameters);
                        throw new FensanixException(FensanixErrors.NotEnoughSerialNumberForLength(s_log, totalLength));
                    }
                }
            }

            // Stepping back one from the next unused base gives the last value of the final block.
            // For example, with randomizationNumber 1, three numbers from start S are S, S+1 and
            // S+2, and the last value is S+2.
            lastSerialNumber = numberSystem.IncrementString(lastSerialNumber, -1);

            // Restores the full format: each result is left-padded with the number system's first
            // character to the middle width, then wrapped in the prefix and suffix.
            newSerialNumbers = newSerialNumbers
                .Select(x => prefix +
                    x.PadLeft(trimmedTotalLength, numberSystem.Characters[0]) +
                    suffix)
                .ToList();

            lastSerialNumber = prefix +
                lastSerialNumber.PadLeft(trimmedTotalLength, numberSystem.Characters[0]) +
                suffix;

            return new Tuple<List<string>, string>(newSerialNumbers, lastSerialNumber);
        }

        /// <summary>
        /// Method to save created serial numbers
        /// </summary>
        /// <param name="createdSerialNumbers">Created serial numbers</param>
        /// <param name="docRef">Document ref.</param>
        public int SerialNumbersAdded(TordeniaDictionary<string, TordeniaParameterValue> parameters, Collection<string> createdSerialNumbers, DocumentRef docRef)
        {
            return 0;
        }

        /// <summary>
        /// Checks conditions whether the serial number entry form hase to be opened
        /// </summary>
        /// <param name="parameters">Logex parameters</param>
        /// <param name="fromTordeniaWarehouse">Source warehouse</param>
        /// <param name="toTordeniaWarehouse">Destination warehouse</param>
        /// <param name="fromLocation">Source location</param>
        /// <param name="toLocation">Destination location</param>
        /// <param name="listOfItemCodes">List of item codes given for movement</param>
        /// <returns>Reason (enum) whether we need to open the form or not (and if not then WHY)</returns>
        public EnterSerialNumbers NeedToEnterSerialNumbers(
            TordeniaDictionary<string, TordeniaParameterValue> parameters, 
            string fromTordeniaWarehouse, string toTordeniaWarehouse, string fromLocation,
            string toLocation,
            Collection<string> listOfItemCodes)
        {
            return EnterSerialNumbers.DoNotEnter;
        }

        /// <summary>
        /// Method to validate serial number check
        /// </summary>
        /// <param name="objectType">Document type</param>
        /// <param name="docEntry">Document doc entry</param>
        /// <param name="serialKey">Serial number doc entry</param>
        /// <param name="serialNumbers">Available serial numbers</param>
        /// <param name="itriKey">Item transaction info key</param>
        /// <param name="inStock">Whether item is in stock</param>
        /// <param name="sourceTordeniaWarehouseCode">Source warehouse</param>
        /// <param name="destinationTordeniaWarehouseCode">Destination warehouse</param>
        /// <param name="sourceStorageLocationCode">Source location</param>
        /// <param name="destinationStorageLocationCode">Destination location</param>
        /// <param name="listOfErrors">List with errors</param>
        /// <returns>List of allowed processes</returns>
        public Collection<FensanixError> IsSerialNumberAllowed(
            TordeniaDictionary<string, TordeniaParameterValue> parameters,
            string objectType, int? docEntry, 
            int? serialKey, Collection<string> serialNumbers, int? itriKey, bool? inStock, string sourceTordeniaWarehouseCode, 
            string destinationTordeniaWarehouseCode, string sourceStorageLocationCode, string destinationStorageLocationCode, 
            int? baseEntry, string baseType, string itemCode, 
            Collection<FensanixError> listOfErrors, 
            Collection<string> fullListOfSerialNumbers, 
            ref TordeniaDictionary<string, SerialNumberWarnReply> warnings)
        {
            return listOfErrors;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Returns an evenly distributed integer from 0 to maxExclusive minus 1. A bound of 1 or
        /// less, including zero and negative bounds, returns 0 without reading any random bytes.
        /// </summary>
        private static int NextSecureInt(RandomNumberGenerator random, int maxExclusive)
        {
            if (maxExclusive <= 1)
            {
                return 0;
            }

            byte[] buffer = new byte[4];
            uint range = (uint)maxExclusive;
            // limit is the largest multiple of the range that does not exceed uint.MaxValue; drawn
            // values at or above it are rejected so that every remainder is equally likely. For
            // range 10, uint.MaxValue % 10 is 5, so the limit is 4294967290, and the accepted
            // values split evenly over 0 to 9.
            uint limit = uint.MaxValue - (uint.MaxValue % range);
            uint value;
            // Each attempt draws four fresh bytes. For small ranges a retry is rare; for range 10,
            // only 5 of about 4.3 billion values are rejected.
            do
            {
                random.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            }
            while (value >= limit);

            // The cast back to int cannot overflow, because the remainder is below maxExclusive.
            return (int)(value % range);
        }

        /// <summary>
        /// The parameters are passed by reference, so the caller continues with the normalized
        /// values. The invariant culture keeps the uppercasing independent of the current culture.
        /// </summary>
        private static void GenerateSerialNumbers_InitializeParametersIfNeeded(
             ref string prefix,
             ref string suffix,
             ref int randomizationNumber,
             ref string disallowedCharacters,
             ref string startSerialNumber)
        {
            // Place to initialize parameters if default values are needed
            prefix = (prefix ?? String.Empty).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            suffix = (suffix ?? String.Empty).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            disallowedCharacters = (disallowedCharacters ?? String.Empty).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            startSerialNumber = (startSerialNumber ?? String.Empty).ToUpper(System.Globalization.CultureInfo.InvariantCulture);

            // A randomization number of 1 makes each block a single value, so the numbers follow
            // the start one by one without random gaps.
            if (randomizationNumber <= 0)
            {
                randomizationNumber = 1;
            }
        }

        /// <summary>
        /// Validates the normalized inputs in a fixed order and throws a FensanixException on the
        /// first check that fails.
        /// </summary>
        private static void GenerateSerialNumbers_ParameterChecks(
            string prefix,
            string suffix,
            int totalLength,
            string disallowedCharacters,
            string startSerialNumber,
            int numberOfSerialNumbers,
            string logParameters)
        {
            // The try wraps every check, so any failure logs the full parameter text once before
            // the exception leaves.
            try
            {
                if (numberOfSerialNumbers <= 0)
                {
                    throw new FensanixException(FensanixErrors.NumberOfSerialNumbersShouldBeMoreThanZero(s_log));
                }

                // Prefix and suffix are compared ordinally on uppercased values, so a prefix given
                // as "ab" matches a start value given as "AB…".
                if (!startSerialNumber.StartsWith(prefix, StringComparison.Ordinal))
                {
                    throw new FensanixException(FensanixErrors.DoesntStartWithPrefix(s_log, startSerialNumber, prefix));
                }

                if (!startSerialNumber.EndsWith(suffix, StringComparison.Ordinal))
                {
                    throw new FensanixException(FensanixErrors.DoesntEndWithSuffix(s_log, startSerialNumber, suffix));
                }

                // Together, the two length checks require the start value to be exactly
                // totalLength characters long.
                if (startSerialNumber.Length < totalLength)
                {
                    throw new FensanixException(FensanixErrors.IsShorterThanLength(s_log, startSerialNumber, totalLength));
                }

                if (startSerialNumber.Length > totalLength)
                {
                    throw new FensanixException(FensanixErrors.IsLongerThanLength(s_log, startSerialNumber, totalLength));
                }

                // At least one character must remain between prefix and suffix; for example, total
                // length 4 with prefix "AB" and suffix "CD" is rejected.
                if (prefix.Length + suffix.Length >= totalLength)
                {
                    throw new FensanixException(FensanixErrors.SumOfPrefixSuffixLengthsIsGreaterOrEqualToTotalLength(s_log, totalLength, prefix, suffix));
                }

                // Each disallowed character, uppercased like the start value, is looked for in the
                // whole start value, prefix and suffix included.
                foreach (char character in disallowedCharacters)
                {
                    if (startSerialNumber.Contains(character))
                    {
                        throw new FensanixException(FensanixErrors.ContainsDisallowedCharacters(s_log, startSerialNumber));
                    }
                }
            }
            catch (FensanixException)
            {
                // throw; rethrows the original exception, with its stack trace kept, after the
                // error has been logged.
                s_log.Error(MethodBase.GetCurrentMethod().Name + Environment.NewLine + logParameters);
                throw;
            }
        }
        #endregion
    }
}
