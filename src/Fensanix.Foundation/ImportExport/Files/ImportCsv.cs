/*
 * Splits a CSV line for ImportBase by trying separators in turn and then trimming the fields.
 */
using System;
using System.Reflection;

using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.ImportExport.Files
{
    public abstract class ImportCsv : ImportBase
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Tries ';', then tab, then ',' and keeps the first that yields exactly Columns.Count
        /// fields, so each line picks its own separator; "a,b" with two columns passes on the
        /// comma. The header is split here too, so it must have as many fields as Columns holds at
        /// that point.
        /// </summary>
        protected override string[] SplitLine(string line)
        {
            char separator = ';';
            string[] splitedLine = StringHelper.SplitCsvLine(line, separator);

            if (splitedLine.Length != Columns.Count)
            {
                separator = '\t';
                splitedLine = StringHelper.SplitCsvLine(line, separator);

                if (splitedLine.Length != Columns.Count)
                {
                    separator = ',';
                    splitedLine = StringHelper.SplitCsvLine(line, separator);

                    if (splitedLine.Length != Columns.Count)
                    {
                        throw new Exception("Number of columns should be " + Columns.Count);
                    }
                }
            }

            // Trim leading and trailing spaces, double quotas and single quotas
            for (int i = 0; i < splitedLine.Length; i++)
                splitedLine[i] = splitedLine[i].Trim(' ', '"', '\'');

            return splitedLine;
        }
    }
}
