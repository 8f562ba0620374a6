using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Wwf.Sbo;
using Fensanix.Foundation.Wwf.Sbo.LocalServices;
using FensanixErrors = Fensanix.Foundation.Wwf.Sbo.FensanixErrors;
using Fensanix.Foundation.Workflows;
using Fensanix.Foundation.Workflows.Parameters;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Messages;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Sbo.Logex.WorkFlowSteps.Screens;

namespace Fensanix.Sbo.Logex.WorkFlowSteps
{
    /// <summary>
    /// A class that encapsulates common functionality for worksteps
    /// </summary>
    public sealed class StepHelper
    {
        public readonly StepFactory StepFactory;

        public StepHelper()
        {
            // The factory keeps this helper, so every step it builds shares this instance.
            StepFactory = new StepFactory(this);
        }

        public ISboProviderService SboProviderService;
        public Action<Type, CultureInfo, ReadOnlyCollection<Parameter>, string, string> ShowCustomizedScreen;
        public string WorkflowId;
        public Func<Message> WaitForMessage;
        public ReadOnlyBinder<CultureInfo> DefaultCultureInfo;
        public string InitialErrorKey;
        /// <summary>
        /// Stores the deviceId
        /// </summary>
        public string DeviceId;
        /// <summary>
        /// Set by a screen when the operator asks to go back. The shown steps never set it back to
        /// false, except after a button click on the scan-location screen.
        /// </summary>
        public bool GoBack;

        /// <summary>
        /// Show the select printer screen and return the selected printer
        /// </summary>
        /// <param name="printers">Name of printers</param>
        /// <param name="reportName">Report name</param> 
        public string GetPrinterFromSelectPrinterScreen(List<string> printers, string reportName)
        {
            // The select screen reads this column layout, so the table must have the single
            // string-value column added below.
            DataSet printerDataSet = new DataSet("StringValueList");
            printerDataSet.Tables.Add("Table");

            // Create table columns
            printerDataSet.Tables[0].Columns.Add(KnownDataSets.StringValueDataSet.Columns.STRING_VALUE.Name);

            // Add printers
            foreach (string printer in printers)
            {
                // One row per printer name, kept in list order. An empty list gives an empty
                // choice list.
                printerDataSet.Tables[0].Rows.Add(new object[] { printer });
            }

            var parameters = new SelectPrinterScreen.StepParameters
            {
                DataSet = printerDataSet,
                ReportName = reportName
            };

            // Always uses the screen id "SelectPrinter" under the helper's current workflow id.
            var selectPrinterScreenStep = StepFactory.Execute(parameters, WorkflowId, "SelectPrinter");

            // Null if the operator left without choosing a printer.
            return selectPrinterScreenStep.DataStore.Printer;
        }


    /// <summary>
    /// Helper method to call a method and handle the exceptions.
    /// This does not call the method within a transaction.
    /// </summary>
    /// <typeparam name="T">Type of object method of Sbo returns</typeparam>
    /// <param name="log">Logger object which is used when an exception is thrown.</param>
    /// <param name="tordeniaError">An out variable that will contain a meaningful error in case the error of the invoked object is null.</param>
    /// <param name="useSboConnection">Whether to force the connection object to use the SBO connection (True).</param>
    /// <param name="useUserNameOfConnectionString">Whether to force the connection to use the username of the connection string (True).</param>
    /// <param name="parameters">An array of objects that will be passed on as arguments to the function while invoking it.</param>
        public T InvokeMethodWithDbConnectionOnThreadWithoutTransaction<T>(ILog log, out FensanixError tordeniaError, bool useSboConnection, bool useUserNameOfConnectionString, DelegateWithTordeniaDbConnection<T> methodDelegate, params object[] parameters)
    {
        // Returns default(T), such as null or 0, whenever an exception is caught. Check
        // tordeniaError, not the result, to detect failure.
        T result = default(T);
        tordeniaError = null;
        try
        {
            result = SboProviderService.InvokeMethodWithDbConnectionOnThreadWithoutTransaction<T>(useSboConnection, useUserNameOfConnectionString, null, null, methodDelegate, parameters);
        }
        catch (TargetInvocationException ti_err)
        {
            MethodInfo info = methodDelegate.Method;
            // Reflection wraps errors thrown by the delegate. An error carried by the inner
            // exception is passed through unchanged.
            if (ti_err.InnerException is FensanixException)
            {
                log.Warn("Execute -- The invoked method threw a fensanix exception: ", ti_err.InnerException);

                tordeniaError = ((FensanixException)ti_err.InnerException).Error;
            }
            else
            {
                // Without an inner exception, only the wrapper's message is available to build the
                // error.
                if (ti_err.InnerException == null)
                {
                    log.Warn("Execute -- The invoked method threw an exception: ", ti_err);

                    tordeniaError = FensanixErrors.ExceptionInvokingSboMethod(log, info, ti_err.Message);
                }
                else
                {
                    log.Warn("Execute -- The invoked method threw a TargetInvocationException with inner exception: ", ti_err.InnerException);

                    tordeniaError = FensanixErrors.ExceptionInvokingSboMethod(log, info, ti_err.InnerException.Message);
                }
            }
        }
        catch (TransactionAbortedException tx_err)
        {
            log.Error("", tx_err);
            MethodInfo info = methodDelegate.Method;
            // Uses the inner cause's message when there is one, since it is more specific than the
            // abort message.
            tordeniaError = FensanixErrors.ExceptionInvokingSboMethod(log, info, tx_err.InnerException == null ? tx_err.Message : tx_err.InnerException.Message);
        }
        catch (FensanixException ex)
        {
            log.Error("", ex);
            // A thrown exception may carry no error object, so one is built from the delegate's
            // method and the message.
            if (ex.Error != null)
            {
                tordeniaError = ex.Error;
            }
            else
            {
                MethodInfo info = methodDelegate.Method;
                tordeniaError = FensanixErrors.ExceptionInvokingSboMethod(log, info, ex.Message);
            }
        }
        catch (Exception ex)
        {
            log.Error("", ex);
            MethodInfo info = methodDelegate.Method;
            tordeniaError = FensanixErrors.ExceptionInvokingSboMethod(log, info, ex.Message);
        }

        return result;
    }

}
}
