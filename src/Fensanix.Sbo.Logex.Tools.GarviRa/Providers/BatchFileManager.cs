/*
 * Writes a single-line command file and reads it back into a new T. The file holds a quoted
 * executable path followed by one /Name:value or /Name+ switch for each public property, tied to
 * properties through BatchFileArgumentSwitchAttribute. WriteBatchFile formats each property by its
 * type and joins the tokens with spaces. ReadBatchFile first splits the text into switch names and
 * raw values, then sets each property from its switch or from the attribute default. The handled
 * types are string, int, bool and lists or arrays of string or int.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.BatchFiles;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.Providers
{   
    /// <summary>
    /// T must have a public parameterless constructor, and every public property must carry
    /// BatchFileArgumentSwitchAttribute, since index 0 is read without a check.
    /// </summary>
    public class BatchFileManager<T> where T : IBatchFile
    {

        public T CreateDefaultBatchFile()
        {
            // The local list receives the recorded ArgumentNullException and is then dropped.
            var ex = new List<Exception>();
            // With no path the read records an error and returns an object filled only with
            // default values.
            return ReadBatchFile(null, ref ex);
        }

        public T ReadBatchFile(string batchFilePath, ref List<Exception> errorList)
        {
            // Because the list is passed by ref, a null list is replaced and the caller sees the
            // new one.
            if (errorList == null)
                errorList = new List<Exception>();

            string batchFileContents;
            if (string.IsNullOrEmpty(batchFilePath))
            {
                // An empty path does not throw; parsing continues on empty text, so every property
                // ends up with its default.
                errorList.Add(new ArgumentNullException("batchFilePath"));
                batchFileContents = "";
            }
            else if (!File.Exists(batchFilePath))
            {
                errorList.Add(new FileNotFoundException());
                batchFileContents = "";
            }
            else
            {
                // Only spaces separate tokens, so a line break in the file becomes part of a
                // token.
                batchFileContents = File.ReadAllText(batchFilePath);
            }
            // The quoted executable path may contain spaces; keep it as a single token.
            if (batchFileContents.StartsWith("\""))
            {
                // The search starts after the opening quote. For example, "C:\My App\x.exe" /Run+
                // becomes "" /Run+, so the path collapses to an empty quoted token. Text without a
                // closing quote is left as it is.
                int pathEnd = batchFileContents.IndexOf('"', 1);
                if (pathEnd != -1)
                    batchFileContents = "\"\"" + batchFileContents.Substring(pathEnd + 1);
            }
            // A quoted value keeps its spaces: tokens are split on spaces outside quotes.
            string[] arguments = Regex.Matches(batchFileContents, "(?:\"[^\"]*\"|[^ ])+").Cast<Match>().Select(m => m.Value).ToArray();

            // Maps each switch name to its raw value, or to null when nothing followed the name.
            TordeniaDictionary<string, string> readArguments = new TordeniaDictionary<string, string>();
            // When a switch has a value but the property type is not handled below, the property
            // keeps whatever this instance already holds.
            T batchFile = Activator.CreateInstance<T>();
            // Starts at 1 because the first token is the quoted executable path written by
            // WriteBatchFile.
            for (int ii = 1; ii < arguments.Length; ii++)
            {
                string argument = arguments[ii];
                string value;
                string name;
                int idx;
                // Each token has at least one character, since the pattern needs one. Tokens that
                // do not start with - or / are recorded as errors and skipped.
                switch (argument[0])
                {
                    case '-':
                    case '/':
                        // The name ends at the first ':', '+' or '-' after the switch character;
                        // e.g. /Run+ gives name Run and value +, /Ids:1, gives name Ids and value
                        // 1,.
                        idx = argument.IndexOfAny(new[] { ':', '+', '-' }, 1, argument.Length - 1);
                        // For /Count:5, idx is 6 and the name is Substring(1, 5) = Count. When no
                        // separator exists, as in /Verbose, the name is the rest of the token. A
                        // '-' inside a name also ends it.
                        name = argument.Substring(1, idx == -1 ? argument.Length - 1 : idx - 1);
                        // /Flag gives null, /Count:5 gives 5 without the colon, and /Run+ keeps
                        // the sign as +. /Count: gives an empty string rather than null, so the
                        // default is not used.
                        if (name.Length + 1 == argument.Length)
                            value = null;
                        else if (argument.Length > name.Length + 1 && argument[name.Length + 1] == ':')
                            value = argument.Substring(name.Length + 2);
                        else
                            value = argument.Substring(name.Length + 1);
                        // Strips the quotes added when a string value containing spaces was
                        // written, so "My Dir" becomes My Dir.
                        if (value != null)
                            value = value.Replace("\"", "");
                        // Writing joins lists with ", ", which splits into tokens such as "1," and
                        // "2"; a trailing comma pulls in the next token to rejoin them.
                        while (value != null && value.EndsWith(","))
                        { // we should take other argument as array
                            // Tokens /Ids:1, and 2 are rejoined here into the value 1,2.
                            value += arguments[ii + 1];
                            ii++;
                        }
                        break;
                    default:
                        // continue skips the Add below, so the token never reaches the property
                        // pass.
                        errorList.Add(new BatchFileReadException(string.Format("Unrecognized command line argument '{0}'", argument)));
                        continue;
                }
                // A repeated switch makes Add fail.
                readArguments.Add(name, value);
            }

            // Every public property is assigned in this pass, either from its switch or from its
            // default.
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                
                var argSwitch = (BatchFileArgumentSwitchAttribute)property.GetCustomAttributes(typeof(BatchFileArgumentSwitchAttribute), true)[0];
                // The lookup uses the attribute's switch name, not the property name, so the two
                // may differ.
                if (readArguments.ContainsKey(argSwitch.ArgumentSwitch))
                {
                    string value = readArguments[argSwitch.ArgumentSwitch];
                    if (value == null)
                    { // no value after argument switch
                        // A bare switch gives the default. For a bool, /Run alone does not mean
                        // true.
                        property.SetValue(batchFile, argSwitch.DefaultValue, null);
                    }
                    else
                    {
                        if (property.PropertyType == typeof(string))
                        {
                            property.SetValue(batchFile, value, null);
                        } else if (property.PropertyType == typeof(List<string>) || property.PropertyType == typeof(string[]))
                        {
                            var values = new List<string>();
                            // Empty entries are dropped, so 1,,2 yields two elements.
                            foreach (var node in value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                            {
                                values.Add(node);
                            }
                            if (property.PropertyType == typeof(List<string>))
                                property.SetValue(batchFile, values, null);
                            else
                                property.SetValue(batchFile, values.ToArray(), null);
                        }
                        else if (property.PropertyType == typeof(List<int>) || property.PropertyType == typeof(int[]))
                        {
                            var values = new List<int>();
                            foreach (var node in value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                            {
                                // Each element must parse as an int; for example, 1,2 gives 1 and
                                // 2.
                                values.Add(Convert.ToInt32(node));
                            }
                            if (property.PropertyType == typeof(List<int>))
                                property.SetValue(batchFile, values, null);
                            else
                                property.SetValue(batchFile, values.ToArray(), null);
                        }
                        else if (property.PropertyType == typeof(int))
                        {
                            // /Count:5 sets 5. Text that is not an integer makes Convert throw
                            // instead of being recorded.
                            property.SetValue(batchFile, Convert.ToInt32(value), null);
                        }
                        else if (property.PropertyType == typeof(bool))
                        {
                            // Any value other than + or - leaves a bool property unset.
                            if (value == "+")
                                property.SetValue(batchFile, true, null);
                            else if (value == "-")
                                property.SetValue(batchFile, false, null);
                        }
                    }
                }
                else
                {
                    // The default must be assignable to the property type, or SetValue throws.
                    property.SetValue(batchFile, argSwitch.DefaultValue, null);
                }
            }
            return batchFile;
        }

        /// <summary>
        /// Unlike reading, a null path or object throws. Nothing is ever added to errorList here.
        /// </summary>
        public void WriteBatchFile(string batchFilePath, T batchFile, string pathToExecute, ref List<Exception> errorList)
        {
            if (errorList == null)
                errorList = new List<Exception>();

            // Only null is rejected here; an empty path is passed on to File.WriteAllText.
            if (batchFilePath == null)
                throw new ArgumentNullException("batchFilePath");
            if (batchFile == null)
                throw new ArgumentNullException("batchFile");

            List<string> arguments = new List<string>();
            // The executable path is quoted so a path with spaces stays one token; so is a string
            // value with a space.
            arguments.Add(string.Format("\"{0}\"", pathToExecute));
            // Every public property is written, including those still holding their defaults.
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                
                var argSwitch = (BatchFileArgumentSwitchAttribute)property.GetCustomAttributes(typeof(BatchFileArgumentSwitchAttribute), true)[0];
                object propertyValue = property.GetValue(batchFile, null);
                // A type not handled below leaves this null, so its switch is written as /Name:
                // with nothing after the colon.
                string value = null;
                if (property.PropertyType == typeof(string))
                {
                    // C:\My Dir is written as "C:\My Dir", which stays one token when read back.
                    value = propertyValue.ToString().Contains(" ") ? string.Format("\"{0}\"", propertyValue) : propertyValue.ToString();
                }
                else if (property.PropertyType == typeof(List<string>))
                {
                    // a and b become a, b. The space splits this into the tokens a, and b, which
                    // reading rejoins into a,b.
                    value = string.Join(", ", ((List<string>)propertyValue).ToArray());
                }
                else if (property.PropertyType == typeof(string[]))
                {
                    value = string.Join(", ", ((string[])propertyValue).ToArray());
                }
                else if (property.PropertyType == typeof(List<int>))
                {
                    // 1 and 2 are written as /Ids:1, 2, which reads back as 1,2.
                    var result = new List<string>();
                    foreach (var one in ((List<int>)propertyValue))
                    {
                        result.Add(one.ToString());
                    }
                    value = string.Join(", ", result.ToArray());
                }
                else if (property.PropertyType == typeof(int[]))
                {
                    var result = new List<string>();
                    foreach (var one in ((int[])propertyValue))
                    {
                        result.Add(one.ToString());
                    }
                    value = string.Join(", ", result.ToArray());
                }
                else if (property.PropertyType == typeof(int))
                {
                    // An int such as 5 is written as /Count:5.
                    value = propertyValue.ToString();
                }
                else if (property.PropertyType == typeof(bool))
                {
                    // Reading sets a bool only from + or -, so these are the only two forms
                    // written.
                    if ((bool)propertyValue)
                        value = "+";
                    else
                        value = "-";
                }
                // Bool switches append + or - directly; other types use a colon, e.g. /Count:5 or
                // /Run+.
                arguments.Add(string.Format("/{0}{1}{2}", argSwitch.ArgumentSwitch, property.PropertyType == typeof(bool) ? "" : ":", value));
            }
            // Overwrites any existing file with one line, e.g. "C:\App\x.exe" /Count:5 /Run+.
            File.WriteAllText(batchFilePath, string.Join(" ", arguments.ToArray()));
        }


    }
}
