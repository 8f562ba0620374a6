/*
 * Maps command line arguments onto a settings object's public instance fields by reflection.
 * ParseArguments wraps each field marked with ArgumentAttribute in a private Argument, sends each
 * switch to the Argument that FindSwitch picks and every other argument to the default-argument
 * field, and lets each Argument gather converted values in SetValue. Fields are written only in
 * Finish, after the whole command line is read, so duplicate, required and default rules see every
 * argument. ParseArgumentsWithUsageWithErrorMessage adds error and usage output, and
 * ArgumentsUsage builds help text from the same attributes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Text;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.CommandLine
{
    /// <summary>
    /// Fills the <see cref="ArgumentAttribute"/> fields of a settings object from command line
    /// arguments. Arguments that are no switch go to the field marked with
    /// <see cref="DefaultArgumentAttribute"/>.
    /// </summary>
    public static class Parser
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Parses the arguments into destination; on errors each error and the usage text are
        /// written to the error output and the log, and false is returned.
        /// </summary>
        public static bool ParseArgumentsWithUsageWithErrorMessage(string[] arguments, object destination)
        {
            // Passing the list's Add method as the reporter gathers every error, so all of them
            // print before the single usage text.
            List<string> errors = new List<string>();
            if (ParseArguments(arguments, destination, errors.Add))
            {
                return true;
            }

            string usage = ArgumentsUsage(destination.GetType());
            foreach (string error in errors)
            {
                Console.Error.WriteLine(error);
                s_log.Error(error);
            }
            Console.Error.WriteLine(usage);
            // Errors are logged at Error level, but the usage text only at Info level.
            s_log.Info(usage);
            return false;
        }

        /// <summary>
        /// Parses the arguments into destination, passing each error to reporter.
        /// </summary>
        /// <returns>true when no error was found</returns>
        public static bool ParseArguments(string[] arguments, object destination, ErrorReporter reporter)
        {
            Validate.IsNotNull(destination, "destination");

            List<Argument> switches = new List<Argument>();
            Argument defaultArgument = null;
            // Only public instance fields count; fields without the attribute are ignored, and
            // properties are never filled.
            foreach (FieldInfo field in destination.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                ArgumentAttribute attribute = (ArgumentAttribute)Attribute.GetCustomAttribute(field, typeof(ArgumentAttribute));
                if (attribute == null)
                {
                    continue;
                }
                // A DefaultArgumentAttribute is also an ArgumentAttribute, so it is checked first;
                // if several fields carry it, the last one met replaces the others.
                if (attribute is DefaultArgumentAttribute)
                {
                    defaultArgument = new Argument(field, attribute);
                }
                else
                {
                    switches.Add(new Argument(field, attribute));
                }
            }

            bool ok = true;
            // A null array is parsed as an empty command line, so only Finish runs and reports any
            // missing required arguments.
            arguments = arguments ?? new string[0];
            for (int i = 0; i < arguments.Length; i++)
            {
                string argument = arguments[i];
                // Any argument longer than one character that starts with '-' or '/' is taken as a
                // switch, so a value such as "-5" or "/tmp" never reaches the default argument; a
                // lone "-" or "/" does.
                if (argument.Length > 1 && (argument[0] == '-' || argument[0] == '/'))
                {
                    string text = argument.Substring(1);
                    // Only the first ':' or '=' splits, so "/out:C:\x" gives name "out" and value
                    // "C:\x"; with no separator the value stays null, which Convert reads as true
                    // for a bool field.
                    int separator = text.IndexOfAny(new[] { ':', '=' });
                    string name = separator < 0 ? text : text.Substring(0, separator);
                    string value = separator < 0 ? null : text.Substring(separator + 1);

                    Argument target = FindSwitch(switches, name);
                    // Tried only when the exact name failed and no value was given: "-verbose+"
                    // matches nothing, so "verbose" is looked up and "+" becomes the value.
                    if (target == null && separator < 0 && (name.EndsWith("+") || name.EndsWith("-")))
                    {
                        // "-name+" / "-name-" for bool switches
                        target = FindSwitch(switches, name.Substring(0, name.Length - 1));
                        value = name.Substring(name.Length - 1);
                    }
                    if (target == null)
                    {
                        reporter(string.Format("Unrecognized command line argument '{0}'", argument));
                        ok = false;
                        continue;
                    }
                    // A value ending in ',' takes in the next argument: "/c:A," "B," "C" becomes
                    // "A,B,C", then A, B and C are trimmed and set one by one, and empty items as
                    // in "A,,B" are dropped. An array switch without a value falls through to the
                    // single SetValue below.
                    if (target.IsCollection && value != null)
                    {
                        // A list is written as "/c:A, B, C" (the setup tool's batch files): a value
                        // ending in ',' goes on in the next argument; each item is one value.
                        while (value.EndsWith(",") && i + 1 < arguments.Length)
                        {
                            value += arguments[++i];
                        }
                        foreach (string item in value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            // The &= keeps a failure while every remaining item is still set.
                            ok &= target.SetValue(item.Trim(), reporter);
                        }
                        continue;
                    }
                    ok &= target.SetValue(value, reporter);
                }
                else if (defaultArgument != null)
                {
                    // Every non-switch argument goes to the default field; for a non-array field a
                    // second one is a duplicate unless the 0x0004 bit is set.
                    ok &= defaultArgument.SetValue(argument, reporter);
                }
                else
                {
                    reporter(string.Format("Unrecognized command line argument '{0}'", argument));
                    ok = false;
                }
            }

            // Finish runs for every field even after errors, so missing required arguments are
            // still reported and fields with valid values are written even when the result is
            // false.
            foreach (Argument target in switches)
            {
                ok &= target.Finish(destination, reporter);
            }
            if (defaultArgument != null)
            {
                ok &= defaultArgument.Finish(destination, reporter);
            }
            return ok;
        }

        /// <summary>
        /// One line per switch: its names, the kind of value and its help text.
        /// </summary>
        public static string ArgumentsUsage(Type argumentType)
        {
            StringBuilder usage = new StringBuilder("Command line arguments:");
            foreach (FieldInfo field in argumentType.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                ArgumentAttribute attribute = (ArgumentAttribute)Attribute.GetCustomAttribute(field, typeof(ArgumentAttribute));
                if (attribute == null)
                {
                    continue;
                }
                Argument argument = new Argument(field, attribute);
                usage.AppendLine();
                // A field Output with ShortName "o" of type string[] gives "  -Output
                // (-o):<String>  help"; the default-argument field shows no switch name.
                usage.AppendFormat("  {0}{1}:<{2}>  {3}",
                                   attribute is DefaultArgumentAttribute ? "" : "-" + argument.LongName,
                                   string.IsNullOrEmpty(attribute.ShortName) ? "" : " (-" + attribute.ShortName + ")",
                                   argument.ElementType.Name, attribute.HelpText);
            }
            return usage.ToString();
        }

        /// <summary>
        /// Case-insensitive match on long or short name; when names clash, the first field in
        /// GetFields order wins.
        /// </summary>
        private static Argument FindSwitch(List<Argument> switches, string name)
        {
            foreach (Argument argument in switches)
            {
                if (string.Equals(argument.LongName, name, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(argument.ShortName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return argument;
                }
            }
            return null;
        }

        /// <summary>
        /// Per-field state for one parse: whether the switch appeared and the values converted so
        /// far, held until Finish writes them.
        /// </summary>
        private class Argument
        {
            private readonly FieldInfo m_field;
            private readonly ArgumentAttribute m_attribute;
            private readonly ArrayList m_values = new ArrayList();
            /// <summary>
            /// Set by the first SetValue call, even one whose text fails to convert.
            /// </summary>
            private bool m_seen;

            public Argument(FieldInfo field, ArgumentAttribute attribute)
            {
                m_field = field;
                m_attribute = attribute;
            }

            public string LongName { get { return string.IsNullOrEmpty(m_attribute.LongName) ? m_field.Name : m_attribute.LongName; } }

            public string ShortName { get { return m_attribute.ShortName; } }

            /// <summary>
            /// Only array fields are collections; a List&lt;T&gt; field is converted as one value.
            /// </summary>
            public bool IsCollection { get { return m_field.FieldType.IsArray; } }

            public Type ElementType { get { return IsCollection ? m_field.FieldType.GetElementType() : m_field.FieldType; } }

            /// <summary>
            /// All bits of flag must be set, so a zero flag such as AtMostOnce always passes; the
            /// LastOccurenceWins test checks bit 0x0004.
            /// </summary>
            private bool Has(ArgumentTypes flag) { return (m_attribute.Type & flag) == flag; }

            public bool SetValue(string text, ErrorReporter reporter)
            {
                // A non-array field given twice fails here unless the 0x0004 bit is set; then the
                // later value replaces the earlier one at the Clear below.
                if (m_seen && !IsCollection && !Has(ArgumentTypes.LastOccurenceWins))
                {
                    reporter(string.Format("Duplicate '{0}' argument", LongName));
                    return false;
                }
                m_seen = true;

                object value;
                if (!Convert(text, out value))
                {
                    reporter(string.Format("'{0}' is not a valid value for the '{1}' command line option", text, LongName));
                    return false;
                }
                if (IsCollection)
                {
                    // Contains compares converted values with Equals, so with Unique "/c:A,A"
                    // reports the second A, and strings compare case-sensitively.
                    if (Has(ArgumentTypes.Unique) && m_values.Contains(value))
                    {
                        reporter(string.Format("Duplicate '{0}' argument '{1}'", LongName, value));
                        return false;
                    }
                    m_values.Add(value);
                }
                else
                {
                    m_values.Clear();
                    m_values.Add(value);
                }
                return true;
            }

            public bool Finish(object destination, ErrorReporter reporter)
            {
                // Never seen: a required field fails, a DefaultValue is assigned as given without
                // conversion, an array field without default gets an empty array rather than null,
                // and any other field keeps its current value.
                if (!m_seen)
                {
                    if (Has(ArgumentTypes.Required))
                    {
                        reporter(string.Format("Missing required argument '{0}'", LongName));
                        return false;
                    }
                    if (m_attribute.DefaultValue != null)
                    {
                        m_field.SetValue(destination, m_attribute.DefaultValue);
                    }
                    else if (IsCollection)
                    {
                        m_field.SetValue(destination, Array.CreateInstance(ElementType, 0));
                    }
                    return true;
                }
                // The field is left unchanged here.
                if (m_values.Count == 0)
                {
                    // every value given was invalid, and has been reported
                    return true;
                }
                if (IsCollection)
                {
                    // ToArray(ElementType) builds a typed array such as int[] in the order the
                    // values came; a plain object[] could not be assigned to the field.
                    m_field.SetValue(destination, m_values.ToArray(ElementType));
                }
                else
                {
                    m_field.SetValue(destination, m_values[0]);
                }
                return true;
            }

            /// <summary>
            /// Bool fields take null or "+" as true and "-" as false; other text such as "False"
            /// goes through the converter like any type. Conversion uses the invariant culture, so
            /// "1.5" reads the same under any system culture, and any exception becomes a false
            /// result that SetValue reports.
            /// </summary>
            private bool Convert(string text, out object value)
            {
                value = null;
                Type type = ElementType;
                if (type == typeof(bool))
                {
                    if (text == null || text == "+")
                    {
                        value = true;
                        return true;
                    }
                    if (text == "-")
                    {
                        value = false;
                        return true;
                    }
                }
                // A non-bool switch given without a value, such as "-count" alone, fails here.
                if (text == null)
                {
                    return false;
                }
                try
                {
                    value = type == typeof(string)
                        ? text
                        : TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.InvariantCulture, text);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }
}
