/*
 * Command-line entry point that parses a day count and name=value assignments, opens an SBO
 * connection named in configuration, and runs a sales delivery. Each assignment is matched to a
 * public property of the delivery controller by exact name and converted to that property's type,
 * then NumberOfDays is set and MakeSalesDelivery is called. Any error is reported through
 * ShowError and ends the run before MakeSalesDelivery.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Reflection;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.CommandLine;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;

using Fensanix.Sbo.Logex.Data.Generators;
using Fensanix.Sbo.Logex.Data.Providers;


namespace Fensanix.Sbo.Logex.Tools.SalesDeliveryTool 
{
    class Program 
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        static void Main(string[] args) 
        {
            var thisCommandLineSettings = new SalesDeliveryToolCommandLineSettings();

            if (!Parser.ParseArgumentsWithUsageWithErrorMessage(args, thisCommandLineSettings)) 
            {
                ShowError("There were errors when parsing the command line parameters of the application!");
                return;
            }

            int numberOfDays = thisCommandLineSettings.NumberOfDays;

            var variables = new TordeniaDictionary<string, string>();
            for (int x = 0; x < thisCommandLineSettings.variables.Length; x++)
            {
                int position = thisCommandLineSettings.variables[x].IndexOf('=');
                // IndexOf gives -1 when there is no '=' and 0 when the name is empty, so both are
                // rejected; later '=' signs stay in the value, e.g. "Note=a=b" gives name "Note"
                // and value "a=b".
                if (position <= 0) 
                {
                    ShowError("Invalid value assignment! \"" + thisCommandLineSettings.variables[x] + "\"");
                    return;
                }

                string name = thisCommandLineSettings.variables[x].Substring(0, position).Trim();

                // Only the first character is checked: it must be an underscore or an ASCII
                // letter, and the rest of the trimmed name may hold any characters.
                if ((name.Length == 0) || ((name[0] != '_') && ((name[0] < 'A') || (name[0] > 'Z')) && ((name[0] < 'a') || (name[0] > 'z'))))
                {
                    ShowError("Invalid variable name! \"" + thisCommandLineSettings.variables[x] + "\"");
                    return;
                }

                if (variables.ContainsKey(name))
                {
                    ShowError("Duplicate variable name! \"" + thisCommandLineSettings.variables[x] + "\"");
                    return;
                }

                // The value is not trimmed, so spaces after '=' are passed on to the conversion.
                variables.Add(name, thisCommandLineSettings.variables[x].Substring(position + 1));
            }

            ConnectionStringSettings sboConnectionString = ConfigurationManager.ConnectionStrings[thisCommandLineSettings.ConnectionStringName];
            if (sboConnectionString == null)
            {
                ShowError(thisCommandLineSettings.ConnectionStringName + " is not found in the ConnectionStrings section! Cannot connect to SAP Business One!");
                return;
            }

            using (var connection = new SboConnection(sboConnectionString.ConnectionString))
            {
                connection.Open();

                var provider = new TordeniaCreateSAPDeliveryFromTORDENIADeliveryProvider(connection);
                Fensanix.Sbo.Logex.Data.Generators.CreateSAPDeliveryFromTORDENIADeliveryController.ICreateSAPDeliveryFromTORDENIADeliveryController controller = provider.GetCreateDeliveryController();

                if (variables.Count > 0)
                {
                    PropertyInfo[] publicProperties = controller.GetType().GetProperties();
                    foreach (PropertyInfo publicProperty in publicProperties)
                    {
                        foreach (KeyValuePair<string, string> keyValue in variables)
                        {
                            // Matching is ordinal, so names are case-sensitive; the invariant
                            // culture makes "1.5" convert the same way on any locale.
                            if (keyValue.Key.Equals(publicProperty.Name, StringComparison.Ordinal))
                            {
                                publicProperty.SetValue(controller, Convert.ChangeType(keyValue.Value, publicProperty.PropertyType, System.Globalization.CultureInfo.InvariantCulture));
                                // Matched entries are removed so that whatever is left is unknown;
                                // the break right after Remove leaves the inner loop before it
                                // moves on over the changed dictionary.
                                variables.Remove(keyValue.Key);
                                break;
                            }
                        }
                        if (variables.Count == 0)
                        {
                            break;
                        }
                    }

                    // Every unmatched assignment is reported, not just the first, and the run
                    // stops before any delivery is made.
                    if (variables.Count > 0)
                    {
                        foreach (KeyValuePair<string, string> keyValue in variables)
                        {
                            ShowError("Unknown variable name in this assignment: \"" + keyValue.Key + "=" + keyValue.Value + "\"");
                        }
                        return;
                    }
                }

                // This is set after the assignments, so the -d value (7 by default) overrides a
                // NumberOfDays=... assignment.
                controller.NumberOfDays = numberOfDays;
                controller.MakeSalesDelivery();
            }
        }

        private static void ShowError(string message) 
        {
            s_log.Error(message);
            Console.WriteLine("ERROR: {0}", message);
        }
    }
}
