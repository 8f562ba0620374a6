/*
 * Hands out SSCC codes from one configured number range and validates that range configuration.
 * GetNewSSCC reads the stored row inside a transaction, advances its current value with
 * wrap-around, appends a check digit through AddChecksumToSSCC and writes the new value back.
 * CheckBO guards the row that GetNewSSCC reads. IsValidChecksumSSCC reuses the same check-digit
 * routine to verify an incoming 18-digit code.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaSSCCProvider : TordeniaDataInternalKeyProvider<TordeniaSSCC>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaSSCCProvider()
        {
        }

        public TordeniaSSCCProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        #region Check methods

        /// <summary>
        /// This accepts only a single TORDENIA_SSCC configuration row, a consistent range, and values
        /// that fit the 17-digit body of a code.
        /// </summary>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaSSCC bo, bool baseDocumentIsClosing = false)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            // The query text is built from bo.InternalKey, and any converted result other than
            // zero rejects the object.
            string numberOfSSCCLinesQeury = SboCommands.GetQueryGetNumberOfSSCCLines(bo.InternalKey, Connection.DbCultureInfo);
            if (SystemInt32Convertor.ObjectToInt(Connection.CreateCommand(numberOfSSCCLinesQeury).ExecuteScalar(), 0, -1) != 0)
            {
                errors.Add(FensanixErrors.OnlyOneSSCCRowAllowed(s_log));
            }

            // Every check runs even after an earlier one fails, so one call can report several
            // errors.
            if (bo.StartRange > bo.EndRange)
            {
                errors.Add(FensanixErrors.StartSSCCRangeIsLargerThenEndSSCCRange(s_log, bo.StartRange, bo.EndRange));
            }

            if (bo.CurrentSSCC < bo.StartRange || bo.CurrentSSCC > bo.EndRange)
            {
                errors.Add(FensanixErrors.CurrentSSCCNotInRange(s_log, bo.CurrentSSCC, bo.StartRange, bo.EndRange));
            }

            if (!CheckIfSSCCIsValid(bo.StartRange))
            {
                errors.Add(FensanixErrors.SSCCValueIsNotValid(s_log, bo.StartRange, "StartRange"));
            }

            if (!CheckIfSSCCIsValid(bo.EndRange))
            {
                errors.Add(FensanixErrors.SSCCValueIsNotValid(s_log, bo.EndRange, "EndRange"));
            }
        }

        /// <summary>
        /// Compares the length of the decimal text, so 99999999999999999 (17 digits) passes and
        /// 100000000000000000 (18 digits) fails; a minus sign counts as a character.
        /// </summary>
        public static bool CheckIfSSCCIsValid(long sscc)
        {
            return sscc.ToString().Length <= 17;
        }

        #endregion

        #region New SSCC methods

        
        public string GetNewSSCC(bool createNewSSCC)
        {
            string retVal;

            // The read, increment and write share one transaction scope, so an exception before
            // Complete leaves the stored counter unchanged.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                //Table locking for HANA
                if (Connection.ConnectionStringObject.ServerType == SboServerType.HANA)
                {
                    // On HANA the table lock is taken before the row is read, so the counter is
                    // read and updated under that lock.
                    string hanaLockQuery = SboCommands.ObtainTableLockForHana("TORDENIA_SSCC", Connection.DbTool);
                    SboRecordsetHelper.RunQueryNoReturn(s_log, hanaLockQuery, Connection);
                }

                using (TordeniaSSCC sscc = GetFirstBO(createNewSSCC))
                {
                    if (sscc != null)
                    {
                        long currSSCC = sscc.CurrentSSCC;
                        currSSCC++;
                        // Wrapping goes to StartRange + 1, not StartRange: with Start 100, End 102
                        // and current 102, the next value 103 exceeds 102 and becomes 101.
                        if (currSSCC > sscc.EndRange)
                        {
                            currSSCC = sscc.StartRange + 1;
                        }

                        sscc.CurrentSSCC = currSSCC;
                        retVal = AddChecksumToSSCC(currSSCC);

                        // With createNewSSCC false the code is still computed and returned, but
                        // the advanced counter is not written back here.
                        if (createNewSSCC)
                            UpdateBO(sscc, false, false);
                    }
                    else
                        throw new FensanixException(FensanixErrors.NoSSCCDefined(s_log));
                }


                scope.Complete();
            }

            return retVal;
        }

        public string GetNewSSCC()
        {
            return GetNewSSCC(true);
        }

        #endregion

        #region Helper methods
        /// <summary>
        /// Pads to 17 digits and appends a modulo-10 check digit, weighting digits 3, 1, 3, … from
        /// the rightmost. For 1 the body is 00000000000000001, the sum is 3*1 = 3, and 10 - 3 gives
        /// check digit 7, so the result is 000000000000000017.
        /// </summary>
        private static string AddChecksumToSSCC(long currentSSCC)
        {
            string retVal = currentSSCC.ToString().PadLeft(17, '0');
            // PadLeft never shortens, so a value longer than 17 characters is rejected here rather
            // than truncated.
            if (retVal.Length > 17)
            {
                throw new FensanixException(FensanixErrors.CurrentSSCCTooBig(s_log, currentSSCC));
            }

            int oddSum = 0;
            int evenSum = 0;
            int digitIndex = 0;

            for (int i = retVal.Length - 1; i > -1; i--)
            {
                int number = Convert.ToInt32(Convert.ToString(retVal[i]));
                if (digitIndex % 2 == 0)
                    oddSum += number;
                else
                    evenSum += number;
                digitIndex++;
            }

            int controlDigit = 3 * oddSum + evenSum;
            controlDigit = controlDigit % 10;
            // A remainder of 0 keeps 0 as the check digit instead of producing 10.
            if (controlDigit != 0)
                controlDigit = 10 - controlDigit;

            return (retVal + controlDigit);
        }

        public static bool IsValidChecksumSSCC(string sscc)
        {
            // Only exactly 18 digits pass; the first 17 always fit in a long, and the code is
            // valid when recomputing its check digit gives back the same string.
            if (MatchesRegex(sscc, "^[0-9]{18}$"))
            {
                string checkedSSCC = AddChecksumToSSCC(Convert.ToInt64(sscc.Substring(0, 17)));
                if (sscc == checkedSSCC)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool MatchesRegex(string input, string regexString)
        {
            // IgnorePatternWhitespace ignores unescaped spaces in regexString, so a pattern that
            // must match a literal space has to escape it.
            RegexOptions options = RegexOptions.IgnoreCase
                     | RegexOptions.IgnorePatternWhitespace;

            // A new Regex is built on every call, with case-insensitive and
            // pattern-whitespace options.
            Regex regEx = new Regex(regexString, options);

            return regEx.Match(input).Success;
        }

        #endregion
    }
}
