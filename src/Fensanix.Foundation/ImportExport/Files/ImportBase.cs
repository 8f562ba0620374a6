/*
 * Reads a delimited text file into a grid of strings laid out by a list of column definitions.
 * GetFieldValuesFromFile drops leading blank lines and uses the first line as the header. From it,
 * the code adds optional columns, reorders Columns into file order and applies custom display
 * names. It then splits every remaining line into the grid and passes the grid to CheckFields.
 * Columns must hold the expected definitions before the call, because any header name without a
 * definition throws, and each call rewrites Columns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.ImportExport.Files
{
    public abstract class ImportBase
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Describes one expected column: Name is matched against the file header, CustomName is
        /// used in error messages, and ReorderColumns resets Position to the column's index in file
        /// order.
        /// </summary>
        public class ColumnDef
        {
            public readonly string Name;
            public string CustomName;
            public int Position;
            public readonly bool Mandatory;

            public ColumnDef(string name, int position, bool mandatory = false, string customName = null)
            {
                Name = name;
                Position = position;
                Mandatory = mandatory;
                CustomName = customName ?? name;
            }
        }

        public List<ColumnDef> Columns = new List<ColumnDef>();

        /// <summary>
        /// The header must be the first non-blank line. customHeader may be null or empty, in which
        /// case each CustomName keeps its current value.
        /// </summary>
        public string[,] GetFieldValuesFromFile(string filePath, string customHeader, List<ColumnDef> optionalColumnDefs)
        {
            string[] lines = GetLinesWithoutLeadingEmptyLines(filePath);
            SetColumns(customHeader, lines[0], optionalColumnDefs);

            // skipping header
            lines = lines.Skip(1).ToArray();

            string[,] fieldValues = GetFieldValuesFromLines(lines);
            CheckFields(fieldValues);
            return fieldValues;
        }

        protected abstract string[] SplitLine(string line);

        protected virtual string[,] GetFieldValuesFromLines(string[] lines)
        {
            // One row per data line and one column per entry of the reordered Columns, so the
            // column index of a value matches its ColumnDef.
            string[,] fieldValues = new string[lines.Length, Columns.Count];
            for (int i = 0; i < lines.Length; i++)
            {
                try
                {
                    s_log.Info($"Processing line: {lines[i]}");

                    string[] splittedLine = SplitLine(lines[i]);
                    for (int j = 0; j < Columns.Count; j++)
                    {
                        // A mandatory column fails on an empty field and is named by its
                        // CustomName; optional columns may stay empty.
                        if (Columns[j].Mandatory && string.IsNullOrEmpty(splittedLine[j]))
                        {
                            throw new Exception(string.Format("Line: {0} - {1} is not defined", i + 1, Columns[j].CustomName));
                        }
                        fieldValues[i, j] = splittedLine[j];
                    }
                }
                catch (Exception ex)
                {
                    // Every failure on a row, including one thrown by SplitLine, is rethrown with
                    // the 1-based data line number, counted after the header, and with the
                    // original as the inner exception.
                    throw new Exception(string.Format("Line: {0} - ", i + 1) + ex.Message, ex);
                }
            }

            return fieldValues;
        }

        protected virtual void CheckFields(string[,] fieldValues)
        {
            // do nothing - can be specifically overriden
        }

        private void SetColumns(string customHeader, string fileHeader, List<ColumnDef> optionalColumnDefs)
        {
            s_log.Info("Expected header columns defined in the code: " + string.Join(", ", Columns.Select(x => x.Name)));
            s_log.Info("Custom header: " + customHeader);
            s_log.Info("File header: " + fileHeader);
            
            foreach (var column in optionalColumnDefs)
            {
                // This is a case-sensitive substring test on the raw header line, so an optional
                // "Note" column is added when the header contains "Notes".
                if (fileHeader.Contains(column.Name))
                {
                    Columns.Add(column);
                }
            }
            
            s_log.Info("Expected header columns defined in the code with optional columns: " + string.Join(", ", Columns.Select(x => x.Name)));

            try
            {
                s_log.Info("Reorder columns");
                // Reordering must come first, because custom names are then assigned by position
                // in the reordered list.
                ReorderColumns(fileHeader);
                s_log.Info("Set column custom names");
                SetColumnCustomNames(customHeader);
                s_log.Info("Columns with custom names: " + string.Join(", ", Columns.Select(x => (x.CustomName ?? x.Name))));
            }
            catch (Exception ex)
            {
                throw new Exception("Header - " + ex.Message, ex);
            }
        }

        private void SetColumnCustomNames(string customHeader)
        {
            if (!string.IsNullOrEmpty(customHeader))
            {
                // The custom header is split like a data line and its fields are handed out by
                // index, so it needs one field per column.
                string[] customHeaderSplittedLine = SplitLine(customHeader);
                for (int i = 0; i < Columns.Count; i++)
                {
                    Columns[i].CustomName = customHeaderSplittedLine[i];
                }
            }
        }

        /// <summary>
        /// Rebuilds Columns in header order, matching names without regard to case. For definitions
        /// A (mandatory), B and C with the header "c;a", the result is C at 0 and A at 1, and B is
        /// dropped. An unknown header name or an absent mandatory column throws.
        /// </summary>
        private void ReorderColumns(string header)
        {
            string[] fileHeaderSplittedLine = SplitLine(header);
            List<ColumnDef> columns = new List<ColumnDef>();

            foreach (string columnName in fileHeaderSplittedLine)
            {
                ColumnDef columnDef = Columns.FirstOrDefault(def
                    => string.Equals(def.Name, columnName, StringComparison.OrdinalIgnoreCase));
                if (columnDef == null)
                {
                    throw new Exception("Column name: '" + columnName + "' is invalid.");
                }
                columnDef.Position = columns.Count;
                columns.Add(columnDef);
            }

            ColumnDef missingColumn = Columns.FirstOrDefault(def => def.Mandatory && !columns.Contains(def));
            if (missingColumn != null)
            {
                throw new Exception("Mandatory column: '" + missingColumn.Name + "' is missing.");
            }

            Columns = columns;
        }

        private static string[] GetLinesWithoutLeadingEmptyLines(string filePath)
        {
            //TrimStart does not remove \0xfeff character that Dynamics insert at the beginning of the file, so this solution is necessary
            return File.ReadAllLines(filePath, Encoding.UTF8)
                .SkipWhile(line => line.Trim().Length == 0)
                .ToArray();
        }
    }
}
