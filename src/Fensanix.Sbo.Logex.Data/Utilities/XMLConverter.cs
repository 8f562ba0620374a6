/*
 * Converts localization data between an XML document and a separator-delimited text file in both
 * directions, and merges one language column of such a file back into an existing XML document.
 * Export walks the XML twice: the first pass through Recursif only gathers language codes to build
 * the header, and the second rebuilds each row from the key fields, the property fields and the
 * collected language values. Import groups adjacent text rows that share a key under one key
 * element and checks each translation's curly braces against the English text through
 * CheckCurlyBracket. The instance fields carry the header, the current row, the language values
 * and the English brace count between these calls, so one instance should run one conversion at a
 * time. Both import methods report failures and warnings through a true return value and the log
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Sbo.Logex.Data.Utilities
{

    #region Imports
    #endregion

    ///<summary>
    /// XMLConverter Class
    ///</summary>
	public class XMLConverter
	{
        #region Constructors

        ///<summary>
        /// XMLConverter
        ///</summary>
	    public XMLConverter()
        {
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Header line being built: it starts as the column-header constant and gains CHAR_SEP plus
        /// the code for each language code that Recursif sees for the first time.
        /// </summary>
        private string m_line1 = "";
        /// <summary>
        /// Current output row; ConvertXMLToCsv seeds it with the key prefix, and Recursif appends
        /// each non-value leaf of a property followed by SEPARATOR.
        /// </summary>
        private string m_line2 = "";
        /// <summary>
        /// Text of the last LOCALIZATION_VALUE element read; Recursif gives it to the next
        /// LANGUAGE_CODE it meets, so a value pairs correctly only when its element comes before
        /// its code.
        /// </summary>
        private string m_tempLanguage = "";
	    /// <summary>
	    /// Maps each language code to its value in the property being processed; codes are added
	    /// once, and values are reset to empty after every row so a language missing from a
	    /// property yields an empty cell.
	    /// </summary>
	    private readonly TordeniaDictionary<string, string> m_languages = new TordeniaDictionary<string, string>();
	    /// <summary>
	    /// Key-level fields of the current key element, each followed by a semicolon, repeated at
	    /// the start of every row of that key.
	    /// </summary>
	    private string m_startStringLine2 = "";
        /// <summary>
        /// Count of opening braces in the most recent English value seen by CheckCurlyBracket;
        /// other languages are compared against it, so English must be checked before the other
        /// languages of the same property.
        /// </summary>
        private int m_bracketPairs;

	    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Public methods

        /// <summary>
        /// Convert the XML file to CSV file
        /// </summary>
        /// <param name="xmlFilename">The XML file name</param>
        /// <param name="csvFile">The CSV file name</param>
        public void ConvertXMLToCsv(string xmlFilename, string csvFile)
        {
			XmlTextReader reader = null;
            StreamWriter outputFile = null;

			try
			{
                // The CSV file is overwritten, not appended to, and Encoding.UTF8 writes a byte
                // order mark at its start.
                outputFile = new StreamWriter(csvFile, false, Encoding.UTF8);

                // Resetting the header and the language map lets the same instance export more
                // than once without carrying columns over from an earlier run.
                m_line1 = Definitions.COLUMN_HEADER;
                m_languages.Clear();

				var doc = new XmlDocument();
				reader = new XmlTextReader(xmlFilename);
				// With no resolver set, external resources referenced by the document are not
				// fetched while it loads.
				reader.XmlResolver = null;
				doc.Load(reader);

				// Takes the document's second child as the root, as when only an XML declaration
				// precedes the root element.
				XmlNode root = doc.ChildNodes[1];

				/* get all available languages */
				foreach (XmlNode localizationkeyNode in root.ChildNodes)
				{
					// The first pass only fills m_languages and m_line1; the row text Recursif
					// builds in m_line2 here is thrown away, and keys flagged as canceled still
					// add their languages to the header.
					m_startStringLine2 = "";

					foreach (XmlNode localizationkeyChildNode in localizationkeyNode.ChildNodes)
					{
						if (localizationkeyChildNode.Name == Definitions.LOCALIZATION_PROPERTIES)
						{
							foreach (XmlNode localProperty in localizationkeyChildNode.ChildNodes)
							{
								Recursif(localProperty);
							}
						}
					}
				}

				// The header is complete only after the first pass, so it is written before any
				// data row.
				outputFile.WriteLine(m_line1);

				// Values left from the first pass are cleared so the first row does not inherit
				// the last property's texts; iterating a copy of the keys keeps the loop apart
				// from the writes to the dictionary.
				foreach (var key in new List<string>(m_languages.Keys))
				{
					m_languages[key] = "";
				}

				foreach (XmlNode localizationkeyNode in root.ChildNodes)
				{
					// The prefix is rebuilt for each key from the key's children that come before
					// LOCALIZATION_PROPERTIES; children after it do not reach rows already
					// written.
					m_startStringLine2 = "";

					foreach (XmlNode localizationkeyChildNode in localizationkeyNode.ChildNodes)
					{
						if (localizationkeyChildNode.Name == Definitions.LOCALIZATION_PROPERTIES)
						{
							foreach (XmlNode localProperty in localizationkeyChildNode.ChildNodes)
							{
								/* build output line (lines in CSV file are read to late, so saved them into a var) */
								m_line2 = m_startStringLine2;
								// Recursif appends the property's plain fields to m_line2 and
								// stores each language's text in m_languages.
								Recursif(localProperty);
								// Language cells follow the property fields in the dictionary's
								// enumeration order, which lines up with the header only if that
								// order is the order in which the codes were added.
								foreach (var language in m_languages)
								{
									m_line2 = m_line2 + language.Value + Definitions.SEPARATOR;
								}

								// Clearing after each row means a language with no value in the
								// next property gives an empty cell instead of repeating this
								// row's text.
								var keys = new List<string>(m_languages.Keys);
								foreach (var key in keys)
								{
									m_languages[key] = "";
								}
								// Drops one trailing character, the last separator; if SEPARATOR
								// is one semicolon, prefix "K;APP;", fields "Title" and "EXT" and
								// values "Hello" and "Hallo" give the row
								// "K;APP;Title;EXT;Hello;Hallo".
								m_line2 = m_line2.Substring(0, m_line2.Length - 1);

								outputFile.WriteLine(m_line2);
							}
						}
						else if (localizationkeyChildNode.Name != Definitions.CANCELED)
						{
							// Every other key-level child except the canceled flag joins the
							// prefix with a literal semicolon, whatever SEPARATOR holds.
							m_startStringLine2 = m_startStringLine2 + localizationkeyChildNode.InnerText + ";";
						}
						else if (localizationkeyChildNode.InnerText == Definitions.CANCELED_TRUE)
						{
							// A canceled flag holding CANCELED_TRUE skips the rest of the key's
							// children, so only property lists placed after the flag are left out
							// of the file.
							break;
						}
					}
				}

				outputFile.Close();
			}
			finally
			{
				// Also runs when an exception occurs, so the reader and the partly written file
				// are released before the exception reaches the caller.
				if (outputFile != null)
				{
					outputFile.Close();
				}
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

        /// <summary>
        /// Recursion method to complete one line for the csv-file
        /// </summary>
        /// <param name="node">The root node</param>
        private void Recursif(XmlNode node)
        {
            // Walks the children in document order; results are left in the shared fields instead
            // of being returned.
            foreach (XmlNode nextNode in node.ChildNodes)
            {
                // A child whose first child is an element is treated as a container and descended
                // into; any other child is handled as a leaf below. Only the first child is
                // tested, so content that starts with text counts as a leaf.
                if ((nextNode.ChildNodes.Count > 0) && (nextNode.ChildNodes[0].NodeType == XmlNodeType.Element))
                {
                    Recursif(nextNode);
                }
                else if (nextNode.Name == Definitions.LOCALIZATION_VALUE)
                {
                    m_tempLanguage = nextNode.InnerText;

                    #region correct the 'tabs'
                    // CRLF breaks are replaced by the NEW_LINE marker so a multi-line value stays
                    // on one row; both import methods turn the marker back into CRLF. A bare LF
                    // without CR is not replaced.
                    if (m_tempLanguage.IndexOf("\r\n", StringComparison.Ordinal) > -1)
                    {
                        m_tempLanguage = m_tempLanguage.Replace("\r\n", Definitions.NEW_LINE);
                    }
                    else if (String.Compare(m_tempLanguage, "", StringComparison.Ordinal) == 0)
                    {
                        // An empty value becomes one space so the cell is not empty; on import
                        // such a cell trims to nothing and gets no value element.
                        m_tempLanguage = " ";
                    }
                    #endregion
                }
                else if (nextNode.Name == Definitions.LANGUAGE_CODE)
                {
                    // A code seen for the first time adds a header column and a dictionary entry;
                    // in export this happens during the first pass, so the second pass only
                    // updates values.
                    if (!m_languages.ContainsKey(nextNode.InnerText))
                    {
                        m_line1 = m_line1 + Definitions.CHAR_SEP + nextNode.InnerText;
                        m_languages.Add(nextNode.InnerText, "");
                    }
                    // Pairs the code with the most recently read value text; if no value element
                    // came before it in this property, an earlier property's text is used.
                    m_languages[nextNode.InnerText] = m_tempLanguage;
                }
                else if (nextNode.Name != Definitions.CANCELED)
                {
                    // Any other leaf, such as the property tag or the extension code, is appended
                    // in document order, which sets the order of the row's leading columns.
                    m_line2 = m_line2 + nextNode.InnerText + Definitions.SEPARATOR;
                }
                else if (nextNode.Name == Definitions.LOCALIZATION_PROPERTY)
                {
                    if (nextNode.HasChildNodes)
                    {
                        m_line2 = m_line2 + nextNode.InnerText + Definitions.SEPARATOR;
                    }
                    else
                    {
                        m_line2 = m_line2 + Definitions.SEPARATOR;
                    }
                }
            }
        }

        /// <summary>
        /// Convert the CSV file to XML file
        /// </summary>
        /// <param name="csvFileName">The name of the CSV file</param>
        /// <param name="xmlFileName">The name of the XML file</param>
        /// <returns>True if an exception was thrown or a warning was found</returns>
        public bool ConvertCsvToXml(string csvFileName, string xmlFileName)
        {
            string[] columnNames = null;
            List<string> columnNameList = new List<string>();
            XmlTextWriter xmlWriter = null;
            // Set by any bracket warning or any exception; later successful lines never clear it.
            bool returnBoolean = false;
            // Last English value written, used to drop other-language values that only repeat it;
            // it is not reset between lines, so a line with a blank English cell compares against
            // an earlier line's English text.
            string tempText = "";

            try
            {
                // True while a key element and its LOCALIZATION_PROPERTIES element are left open
                // so that the following lines with the same key can add properties to them.
                bool bLeadingNodesWritten = false;
                var lines = new List<string>();
                if (File.Exists(csvFileName))
                {
                    // The whole file is read into memory before any XML is written.
                    var sr = new StreamReader(csvFileName, Encoding.Default);
                    //Read the first line of text
                    columnNames = sr.ReadLine().Split(Definitions.CHAR_SEP);
                    foreach (var columnName in columnNames)
                    {
                        columnNameList.Add(columnName.Trim());
                    }

                    //Continue to read until you reach end of file
                    while (!sr.EndOfStream)
                    {
                        lines.Add(sr.ReadLine());
                    }
                    sr.Close();
                }
                else
                {
                    throw new FileNotFoundException("The CSV file does not exist.", csvFileName);
                }

                // Placeholder meaning that no key is open; the first line always starts a key
                // through the i == 0 test.
                string prevLineLocalizationKey = "???????????????????";

                #region xmlWriter
                // Creates or overwrites the XML file; the indentation only affects layout.
                xmlWriter = new XmlTextWriter(xmlFileName, Encoding.UTF8);
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement(Definitions.TEST_ROOT);

                for (int i = 0; i < lines.Count; i++)
                {
                    // A line identical to the one before it is skipped, so adjacent exact
                    // duplicates give one property; identical lines that are not adjacent are both
                    // written.
                    if ((i <= 0) || (String.Compare(lines[i], lines[i - 1], StringComparison.Ordinal) != 0))
                    {
                        // Columns are key, application type code, property tag and extension code,
                        // then one column per language named in the header; Split ignores quotes,
                        // so a value containing CHAR_SEP is split as well.
                        string[] linecolumns = lines[i].Split(Definitions.CHAR_SEP);
                        var linecolumnList = new List<string>();
                        linecolumnList.AddRange(linecolumns);               // linecolumns --> linecolumnList
                        int linecolumnlistidx = 0;
                        // Language columns run up to the header's count, so every data line needs
                        // at least that many columns; a shorter one throws into the outer catch
                        // and leaves the XML file partly written.
                        int totalcolumncount = columnNameList.Count;

                        // A new key element starts when the key column differs from the open key;
                        // keys are grouped only when their lines are adjacent, so lines with keys
                        // A, B, A give two elements for A.
                        if ((i == 0) || (prevLineLocalizationKey != linecolumnList[0]))
                        {
                            if (bLeadingNodesWritten)
                            {
                                // Closes LOCALIZATION_PROPERTIES and the key element that the
                                // previous key's lines left open.
                                xmlWriter.WriteEndElement();
                                xmlWriter.WriteEndElement();
                                bLeadingNodesWritten = false;
                            }
                            prevLineLocalizationKey = "???????????????????";

                            xmlWriter.WriteStartElement(Definitions.TORDENIA_LOCALIZATION_KEY);

                            xmlWriter.WriteElementString(Definitions.CANCELED,
                                                         Definitions.CANCELED_INNER_TEXT);

                            xmlWriter.WriteElementString(Definitions.LOCALIZATION_KEY,
                                                         NormalizeTags(linecolumnList[linecolumnlistidx].Trim()));
                            // After the key and application type code the index is 2, the property
                            // tag column; when this block is skipped because the key matches the
                            // open one, it stays 0 and the key column is tested below instead.
                            linecolumnlistidx++;

                            xmlWriter.WriteElementString(
                                Definitions.APPLICATION_TYPE_CODE, linecolumnList[linecolumnlistidx].Trim());
                            linecolumnlistidx++;

                            xmlWriter.WriteStartElement(Definitions.LOCALIZATION_PROPERTIES);
                        }

                        #region Write LocalizationProperties


                        xmlWriter.WriteStartElement(Definitions.TORDENIA_LOCALIZATION_PROPERTY);

                        xmlWriter.WriteElementString(Definitions.CANCELED,
                                                     Definitions.CANCELED_INNER_TEXT);

                        // A blank property tag writes a complete property and closes all four open
                        // levels, so the key ends at once, and the placeholder key makes the next
                        // line start a new key element.
                        if (linecolumnList[linecolumnlistidx].Trim() == "")
                        {
                            xmlWriter.WriteElementString(
                                Definitions.LOCALIZATION_PROPERTY, NormalizeTags(linecolumnList[linecolumnlistidx].Trim()));
                            linecolumnlistidx++;

                            xmlWriter.WriteElementString(Definitions.EXTENSION_CODE, linecolumnList[linecolumnlistidx].Trim());
                            linecolumnlistidx++;

                            xmlWriter.WriteStartElement(Definitions.LOCALIZATION_VALUES);

                            // Walks the language columns from index 4; a cell that is empty or
                            // only spaces is skipped and gets no value element.
                            for (; linecolumnlistidx < totalcolumncount; linecolumnlistidx++)
                            {
                                if (linecolumnList[linecolumnlistidx].Trim() != "")
                                {
                                    if (String.Compare(linecolumnList[linecolumnlistidx].Trim(), " ",
                                                       StringComparison.Ordinal) == 0)
                                    {
                                        linecolumnList[linecolumnlistidx] = "";
                                    }

                                    if (
                                        linecolumnList[linecolumnlistidx].Trim().IndexOf(Definitions.NEW_LINE,
                                                       StringComparison.Ordinal) > -1)
                                    {
                                        // Restores the CRLF line breaks that export replaced with
                                        // the NEW_LINE marker.
                                        linecolumnList[linecolumnlistidx] =
                                            linecolumnList[linecolumnlistidx].Trim().Replace(
                                                Definitions.NEW_LINE, "\r\n");
                                    }

                                    if (!String.IsNullOrWhiteSpace(linecolumnList[linecolumnlistidx].Trim()))
                                    {
                                        // English is always written; another language is written
                                        // only when its text differs from the last English value,
                                        // so English "OK" and German "OK" on one property give
                                        // only the English element. This relies on English
                                        // standing left of the other languages in the header.
                                        if (((columnNames[linecolumnlistidx].Trim() == Definitions.ENGLISH) ||
                                             (tempText != linecolumnList[linecolumnlistidx].Trim())))
                                        {
                                            xmlWriter.WriteStartElement(Definitions.TORDENIA_LOCALIZATION_VALUE);
                                            xmlWriter.WriteElementString(
                                                Definitions.CANCELED, Definitions.CANCELED_INNER_TEXT);

                                            try
                                            {
                                                // Columns 0 to 3 are passed only for the log text; a
                                                // true result marks the whole conversion as having
                                                // warnings, but the value is still written.
                                                if (CheckCurlyBracket(linecolumnList[linecolumnlistidx],
                                                    columnNames[linecolumnlistidx], linecolumnList[0],
                                                    linecolumnList[1], linecolumnList[2], linecolumnList[3]))
                                                {
                                                    returnBoolean = true;
                                                }

                                                xmlWriter.WriteElementString(
                                                    Definitions.LOCALIZATION_VALUE,
                                                    NormalizeTags(linecolumnList[linecolumnlistidx].Trim()));
                                                // Records the English text for the duplicate test of
                                                // the languages to its right.
                                                if (columnNames[linecolumnlistidx].Trim() == Definitions.ENGLISH)
                                                {
                                                    tempText = linecolumnList[linecolumnlistidx].Trim();
                                                }
                                            }
                                            catch
                                            {
                                                // If the check or the write throws, an empty value
                                                // element is written instead and the language code
                                                // still follows, so the conversion carries on.
                                                xmlWriter.WriteStartElement(Definitions.LOCALIZATION_VALUE);
                                                xmlWriter.WriteEndElement();
                                            }
                                            // The language code is the raw header name, without
                                            // trimming.
                                            xmlWriter.WriteElementString(Definitions.LANGUAGE_CODE,
                                                                     columnNames[linecolumnlistidx]);
                                            xmlWriter.WriteEndElement(); //TORDENIA_LOCALIZATION_VALUE
                                        }
                                    }
                                }
                            }

                            xmlWriter.WriteEndElement(); //LOCALIZATION_VALUES
                            xmlWriter.WriteEndElement(); //TORDENIA_LOCALIZATION_PROPERTY
                            xmlWriter.WriteEndElement(); //LOCALIZATION_PROPERTIES
                            xmlWriter.WriteEndElement(); //TORDENIA_LOCALIZATION_KEY
                        }
                        else
                        {
                            // Leaves LOCALIZATION_PROPERTIES and the key element open so the next
                            // line with the same key adds its property to them; they are closed
                            // when a different key arrives, or by WriteEndDocument.
                            bLeadingNodesWritten = true;
                            prevLineLocalizationKey = linecolumnList[0];
                            // Set to 2 because this branch is also reached with the index still 0
                            // when the key matched the open key.
                            linecolumnlistidx = 2;

                            xmlWriter.WriteElementString(
                                Definitions.LOCALIZATION_PROPERTY, NormalizeTags(linecolumnList[linecolumnlistidx].Trim()));
                            linecolumnlistidx++;

                            xmlWriter.WriteElementString(Definitions.EXTENSION_CODE, linecolumnList[linecolumnlistidx].Trim());
                            linecolumnlistidx++;

                            xmlWriter.WriteStartElement(Definitions.LOCALIZATION_VALUES);

                            // Same value handling as the blank-tag branch, without its outer blank
                            // test, which IsNullOrWhiteSpace already covers.
                            for (; linecolumnlistidx < totalcolumncount; linecolumnlistidx++)
                            {
                                if (String.Compare(linecolumnList[linecolumnlistidx].Trim(), " ",
                                                   StringComparison.Ordinal) == 0)
                                {
                                    linecolumnList[linecolumnlistidx] = "";
                                }

                                if (
                                    linecolumnList[linecolumnlistidx].Trim().IndexOf(Definitions.NEW_LINE,
                                                   StringComparison.Ordinal) > -1)
                                {
                                    linecolumnList[linecolumnlistidx] =
                                        linecolumnList[linecolumnlistidx].Trim().Replace(
                                            Definitions.NEW_LINE, "\r\n");
                                }

                                if (!String.IsNullOrWhiteSpace(linecolumnList[linecolumnlistidx].Trim()))
                                {
                                    if (((columnNames[linecolumnlistidx].Trim() == Definitions.ENGLISH) ||
                                         (tempText != linecolumnList[linecolumnlistidx].Trim())))
                                    {
                                        xmlWriter.WriteStartElement(Definitions.TORDENIA_LOCALIZATION_VALUE);
                                        xmlWriter.WriteElementString(
                                            Definitions.CANCELED, Definitions.CANCELED_INNER_TEXT);

                                        try
                                        {
                                            if (CheckCurlyBracket(linecolumnList[linecolumnlistidx],
                                                columnNames[linecolumnlistidx], linecolumnList[0],
                                                linecolumnList[1], linecolumnList[2], linecolumnList[3]))
                                            {
                                                returnBoolean = true;
                                            }

                                            xmlWriter.WriteElementString(
                                                Definitions.LOCALIZATION_VALUE,
                                                NormalizeTags(linecolumnList[linecolumnlistidx].Trim()));
                                            if (columnNames[linecolumnlistidx].Trim() == Definitions.ENGLISH)
                                            {
                                                tempText = linecolumnList[linecolumnlistidx].Trim();
                                            }
                                        }
                                        catch
                                        {
                                            xmlWriter.WriteStartElement(Definitions.LOCALIZATION_VALUE);
                                            xmlWriter.WriteEndElement();
                                        }
                                        xmlWriter.WriteElementString(Definitions.LANGUAGE_CODE,
                                                                 columnNames[linecolumnlistidx]);
                                        xmlWriter.WriteEndElement(); //TORDENIA_LOCALIZATION_VALUE
                                    }
                                }
                            }
                            // Only the values list and the property are closed here; the key level
                            // stays open.
                            xmlWriter.WriteEndElement(); //LOCALIZATION_VALUES
                            xmlWriter.WriteEndElement(); //TORDENIA_LOCALIZATION_PROPERTY
                        }
                        #endregion Write LocalizationProperties
                    }
                }

                // WriteEndDocument closes every element still open, including a key left open by
                // the last lines.
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();
                xmlWriter.Close();
                #endregion
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
                // Any failure, including a missing CSV file or first line, is logged and reported
                // as true, the same result as a content warning.
                returnBoolean = true;
            }
            finally
            {
                // Closes the file after a failure too; the XML may then end in the middle of an
                // element.
                if (xmlWriter != null)
                {
                    xmlWriter.Close();
                }
            }

            return returnBoolean;
        }

        /// <summary>
        /// Checks one value's curly braces, logs any problem and returns true when it logged; it is
        /// called once per written value in header order and shares m_bracketPairs between calls.
        /// </summary>
        private bool CheckCurlyBracket(string localizationValue, string language, string localizationKey, string applicationTypeCode, string tordeniaLocalizationProperty, string extensionCode)
        {
            int localizationValueCurlyBracket = 0;
            bool isWarn = false;
            // The language is compared after trimming, unlike the untrimmed code written to the
            // XML.
            bool isEnLang = (language.Trim() == Definitions.ENGLISH);
            int curlyBracketScoresInt = 0;

            if (isEnLang)
            {
                // Each English value restarts the reference count, which then applies to the
                // languages that follow until the next English value; a blank English cell leaves
                // the earlier count in place.
                m_bracketPairs = 0;
            }

            foreach (Char oneChar in localizationValue)
            {
                switch (oneChar)
                {
                    case '{':
                        localizationValueCurlyBracket++;
                        // A depth above one means nested braces, so "{{0}}" warns on its second
                        // opening brace.
                        if (localizationValueCurlyBracket > 1)
                        {
                            isWarn = true;
                        }

                        if (isEnLang)
                        {
                            m_bracketPairs++;
                        }
                        else
                        {
                            curlyBracketScoresInt++;
                        }
                        break;
                    case '}':
                        localizationValueCurlyBracket--;
                        // A closing brace with nothing open warns and resets the depth, so "}{"
                        // warns once; a brace left open at the end, as in "a {0", does not warn by
                        // itself.
                        if (localizationValueCurlyBracket < 0)
                        {
                            isWarn = true;
                            localizationValueCurlyBracket = 0;
                        }
                        break;
                }
            }
            
            // A structural problem is reported on its own; the count comparison with English runs
            // only when the structure passed.
            if (isWarn)
            {
                s_log.Warn("The pairs of courly brackets are not correct. LocalizationKey: " + localizationKey +
                                 " ApplicationTypeCode: " + applicationTypeCode +
                                 " LocalizationPropertyTag: " + tordeniaLocalizationProperty +
                                 " ExtensionCode: " + extensionCode + " Language code: " + language +
                                 " Localization value: " + localizationValue);
            }
            else if (!isEnLang && (m_bracketPairs != curlyBracketScoresInt))
            {

                // Fewer opening braces than English is a warning and more is an error: English
                // "Hello {0}, {1}" sets the count to 2, so German "Hallo {0}" logs a warning and
                // "Hallo {0} {1} {2}" an error, and both return true.
                if (m_bracketPairs > curlyBracketScoresInt)
                {
                    s_log.Warn(string.Format(
                        "The number of curly bracket pair is not correct. LocalizationKey: {0} ApplicationTypeCode: {1} LocalizationPropertyTag: {2} ExtensionCode: {3} Language code: {4} NumOfBracketPairs: {5} < {6} (English)",
                        localizationKey, applicationTypeCode, tordeniaLocalizationProperty, extensionCode,
                        language, curlyBracketScoresInt, m_bracketPairs));
                }
                else
                {
                    s_log.Error(string.Format(
                        "The number of curly bracket pair is not correct. LocalizationKey: {0} ApplicationTypeCode: {1} LocalizationPropertyTag: {2} ExtensionCode: {3} Language code: {4} NumOfBracketPairs: {5} > {6} (English)",
                        localizationKey, applicationTypeCode, tordeniaLocalizationProperty, extensionCode,
                        language, curlyBracketScoresInt, m_bracketPairs));
                }
                isWarn = true;
            }

            return isWarn;
        }

        /// <summary>
        /// Update XML from CSV file
        /// </summary>
        /// <param name="csvFileName">The CSV file name</param>
        /// <param name="xmlFileName">The XML file name which will be updated</param>
        /// <param name="targetLanguageCode">Language code of the Language which should be updated</param>
        /// <returns>True if there was an error, False if updating the XML file was sucessfull</returns>
        public bool UpdateCsvToXml(string csvFileName, string xmlFileName, string targetLanguageCode)
        {
            // Index of the target language's column; not finding it aborts the update.
            int columnIndex = 0;
            List<string> columnNameList = new List<string>();
            StreamReader sr = null;
            XmlDocument xmlDocument = null;
            // Marks that the current property already had a value element for the target language;
            // it is cleared after each matching property.
            bool updatedFlag = false;
            bool colCountFlag = false;
            bool returnBoolean = false;

            try
            {
                var lines = new List<string>();
                if (File.Exists(csvFileName))
                {
                    // Passing true lets a byte order mark pick the encoding, such as the UTF-8
                    // mark written by export.
                    sr = new StreamReader(csvFileName, Encoding.Default, true);

                    //get the columnNames of csv file
                    string sline = sr.ReadLine();
                    // Header names are not trimmed here, so targetLanguageCode must match a header
                    // cell exactly, spaces included.
                    columnNameList.AddRange(sline.Split(Definitions.CHAR_SEP));

                    //Load the xml file
                    if (File.Exists(xmlFileName))
                    {
                        // If the XML file is missing, xmlDocument stays null and its first use
                        // below throws into the catch, which returns true without writing
                        // anything.
                        var reader = new XmlTextReader(xmlFileName);
                        reader.XmlResolver = null;
                        xmlDocument = new XmlDocument();
                        xmlDocument.Load(reader);
                        reader.Close();
                    }

                    #region Search for target language index
                    //search column index for target language
                    foreach (string s in columnNameList)
                    {
                        if (s == targetLanguageCode)
                        {
                            // IndexOf returns the first matching column, the same one the loop
                            // stopped at.
                            columnIndex = columnNameList.IndexOf(s);
                            colCountFlag = true;
                            break;
                        }
                    }
                    if (!colCountFlag)
                    {
                        // Thrown before any data line is read; the catch logs it and returns true,
                        // leaving the XML file untouched.
                        throw new Exception("The languagecode you entered could not be found in the CSV-file.");
                    }
                    #endregion

                    //Read the rest of the CSV file,line by line
                    while (!sr.EndOfStream)
                    {
                        lines.Add(sr.ReadLine());
                    }
                    sr.Close();
                    sr = null;
                }

                // When the CSV file does not exist no line is read and xmlDocument is null, so the
                // Save call throws into the catch and the result is true.
                for (int counter = 0; counter < lines.Count; counter++)
                {
                    #region Update XML for each line
                    // Skips a line identical to the one before it, as ConvertCsvToXml does.
                    if ((counter <= 0) || (String.Compare(lines[counter], lines[counter - 1], StringComparison.Ordinal) != 0))
                    {
                        string[] linecolumns = lines[counter].Split(Definitions.CHAR_SEP);
                        var linecolumnList = new List<string>();
                        linecolumnList.AddRange(linecolumns);           // linecolumns --> linecolumnList
        
                        // Columns 0 to 3 locate the entry; they are normalized as on import but
                        // not trimmed, so stray spaces prevent a match.
                        string localizationKey = NormalizeTags(linecolumnList[0]);
                        string applicationTypeCode = NormalizeTags(linecolumnList[1]);
                        string localizationPropertyTag = NormalizeTags(linecolumnList[2]);
                        string extensionCode = NormalizeTags(linecolumnList[3]);
                        // The target text has its quotes normalized, the NEW_LINE marker turned
                        // back into CRLF, and surrounding whitespace trimmed.
                        string localizationValue = NormalizeTags(linecolumnList[columnIndex]).Replace(Definitions.NEW_LINE, "\r\n").Trim();
                        bool csvTagFoundInXml = false;

                        // Only direct children of the TEST_ROOT element are searched; a key
                        // element without LOCALIZATION_KEY or APPLICATION_TYPE_CODE gives null
                        // from SelectSingleNode and ends the update in the catch.
                        foreach (XmlNode node in xmlDocument.SelectSingleNode("child::" + Definitions.TEST_ROOT).ChildNodes)
                        {
                            if (node.SelectSingleNode("child::" + Definitions.LOCALIZATION_KEY).InnerText.Equals(localizationKey) && applicationTypeCode == node.SelectSingleNode("child::" + Definitions.APPLICATION_TYPE_CODE).InnerText)
                            {
                                #region Update the search value if it was found
                                // Every property of the matched key whose tag and extension code
                                // match is updated, not just the first.
                                foreach (XmlNode localizationPropertyNode in node.SelectNodes("child::" + Definitions.LOCALIZATION_PROPERTIES + "/child::" + Definitions.TORDENIA_LOCALIZATION_PROPERTY))
                                {
                                    if (localizationPropertyTag == localizationPropertyNode.SelectSingleNode("child::" + Definitions.LOCALIZATION_PROPERTY).InnerText 
                                        && extensionCode == localizationPropertyNode.SelectSingleNode("child::" + Definitions.EXTENSION_CODE).InnerText)
                                    {
                                        csvTagFoundInXml = true;
                                        //Update
                                        foreach (XmlNode localizationValueNode in localizationPropertyNode.SelectNodes("child::" + Definitions.LOCALIZATION_VALUES + "/child::" + Definitions.TORDENIA_LOCALIZATION_VALUE))
                                        {
                                            //search the node of the target language in that XML
                                            if (localizationValueNode.SelectSingleNode("child::" + Definitions.LANGUAGE_CODE).InnerText.Equals(targetLanguageCode))
                                            {
                                                //replace text into target node
                                                XmlNode textNode = localizationValueNode.SelectSingleNode("child::" + Definitions.LOCALIZATION_VALUE);
                                                // A blank cell deletes the target language's value
                                                // element from the property instead of writing empty
                                                // text.
                                                if (string.IsNullOrWhiteSpace(localizationValue))
                                                {
                                                    localizationPropertyNode.SelectSingleNode("child::" + Definitions.LOCALIZATION_VALUES).RemoveChild(localizationValueNode);
                                                }
                                                else
                                                {
                                                    var newTextNode = xmlDocument.CreateNode(XmlNodeType.Element, Definitions.LOCALIZATION_VALUE, null);
                                                    newTextNode.InnerText = localizationValue;
                                                    // The old LOCALIZATION_VALUE element is swapped for
                                                    // a new one, keeping its CANCELED and LANGUAGE_CODE
                                                    // siblings.
                                                    localizationValueNode.ReplaceChild(newTextNode, textNode);
                                                }

                                                updatedFlag = true;
                                                // Stops at the first value element for the target
                                                // language; any later one for the same language
                                                // keeps its text.
                                                break;
                                            }
                                        }

                                        //if there is no these language node
                                        if (!updatedFlag)
                                        {
                                            // A non-blank cell for a language the property lacks
                                            // adds a new value element with CANCELED, value and
                                            // code children in that order, as ConvertCsvToXml
                                            // writes them.
                                            if (!string.IsNullOrWhiteSpace(localizationValue))
                                            {
                                                //create new 
                                                XmlNode newLanguageCodeNode = xmlDocument.CreateNode(XmlNodeType.Element, Definitions.TORDENIA_LOCALIZATION_VALUE, null);
                                                XmlNode newCanceledNode = xmlDocument.CreateNode(XmlNodeType.Element, Definitions.CANCELED, null);
                                                newCanceledNode.InnerText = Definitions.CANCELED_INNER_TEXT;
                                                XmlNode newTextNode = xmlDocument.CreateNode(XmlNodeType.Element, Definitions.LOCALIZATION_VALUE, null);
                                                newTextNode.InnerText = localizationValue;
                                                XmlNode newLanguageNode = xmlDocument.CreateNode(XmlNodeType.Element, Definitions.LANGUAGE_CODE, null);
                                                newLanguageNode.InnerText = targetLanguageCode;

                                                //combine node
                                                newLanguageCodeNode.AppendChild(newCanceledNode);
                                                newLanguageCodeNode.AppendChild(newTextNode);
                                                newLanguageCodeNode.AppendChild(newLanguageNode);
                                                localizationPropertyNode.SelectSingleNode("child::" + Definitions.LOCALIZATION_VALUES).AppendChild(newLanguageCodeNode);
                                            }
                                        }

                                        updatedFlag = false;
                                    }
                                }

                                // Only the first key element with this key and application type
                                // code is searched; later ones with the same pair are left alone.
                                break;
                                #endregion
                            }
                        }

                        #region Add warning message if some keys were not found
                        // An entry the XML lacks is logged and makes the result true, but the
                        // remaining lines are still applied and the file is still saved.
                        if (!csvTagFoundInXml)
                        {
                            s_log.WarnFormat("The CSV-tag could not be found in the XML-file. LocalizationKey: {0} ApplicationTypeCode: {1} LocalizationPropertyTag: {2} ExtensionCode: {3}", localizationKey, applicationTypeCode, localizationPropertyTag, extensionCode);
                            returnBoolean = true;
                        }
                        #endregion
                    }
                    #endregion
                }
                //save this xml file
                xmlDocument.Save(xmlFileName);
            }
            catch (Exception ex)
            {
                // Any exception before the save leaves the XML file unchanged on disk, since every
                // edit was made on the in-memory document.
                s_log.Error(ex);
                returnBoolean = true;
            }
            finally
            {
                // Releases the CSV reader when reading stopped early, as after the language-code
                // exception; on the normal path it was already closed and set to null.
                if (sr != null)
                {
                    sr.Close();
                }
            }

            return returnBoolean;
        }

        /// <summary>
        /// Undoes CSV-style quoting: doubled quotes become single ones, then a value that starts
        /// and ends with a quote loses those two quotes; "Say ""hi""" becomes "Say "hi"" and then
        /// Say "hi".
        /// </summary>
        private static string NormalizeTags(string tag)
        {
            // Replace double-double quotation mark into single double quotation mark
            tag = tag.Replace("\"\"", "\"");

            // Remove surroding quotation mark from .Title .HeaderText
            if (tag.StartsWith("\""))
            {
                // Any value that starts and ends with a quote is unwrapped; a value that is one
                // quote, or two quotes before the replacement, leads to Substring(1, -1), which
                // throws.
                if (tag.EndsWith(".Title\"") || tag.EndsWith(".HeaderText\"") || tag.EndsWith(".Visible\"")
                    || tag.EndsWith("\""))
                {
                    // Starting double quotation mark is omitted
                    tag = tag.Substring(1, tag.Length - 2);
                }
            }

            return tag;
        }

        #endregion

    }
}
