/*
 * Sends a form-loaded notice to another add-on over a local named pipe without blocking the
 * caller. The public method packs the event id, SAP application id, form uid, a target id and both
 * user names into a dictionary and hands it to a BackgroundWorker. The worker builds the pipe name
 * from those values, connects, writes one message and closes the pipe. Failures are caught and
 * passed to handlers that do nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Pipes;

namespace Fensanix.Foundation.SboGui.Utilities
{
    /// <summary>
    /// Informs the Elderix Usability add-on about events of this add-on through a named pipe.
    /// </summary>
    internal static class ElderixExternalEventSender
    {
        #region interface methods

        internal static void InformEventToElderixAddonLoad(int sapApplicationId, string formUidOfLoadedForm, string sapUsername, string windowsUsername)
        {
            try
            {
                Dictionary<string, string> parameters = new Dictionary<string, string>()
                {
                    { "EVENT_ID", "ADDON_FORM_LOADED" },
                    { "SAP_APP_ID", sapApplicationId.ToString() },
                    { "FORM_UID", formUidOfLoadedForm },
                    { "TARGET_UID", "BOY_USABILITY" },
                    { "SAP_USER_NAME", sapUsername } ,
                    { "WIN_USER_NAME", windowsUsername }
                };

                // The worker runs on a pool thread, so the caller returns at once while the pipe
                // connect waits up to three seconds.
                var bgWorker = new BackgroundWorker();
                bgWorker.DoWork += InformEventToElderixDoWork;
                bgWorker.RunWorkerAsync(parameters);
            }
            catch (Exception ex)
            {
                ReactToGeneralException(ex);
            }
        }

        #endregion

        #region private methods - event informing

        private static void InformEventToElderixDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Dictionary<string, string> parameters = (Dictionary<string, string>)e.Argument;
                // The pipe name joins target, app id, SAP user and Windows user with underscores.
                // For example, target T, app 3 and users U and W give T_3_U_W_NAMED_PIPE, and a
                // null user leaves nothing between its underscores.
                string namedPipeId = parameters["TARGET_UID"] + "_" + parameters["SAP_APP_ID"] + "_" + parameters["SAP_USER_NAME"] + "_" + parameters["WIN_USER_NAME"] + "_NAMED_PIPE";

                using (var pipeClient = new NamedPipeClientStream(".", namedPipeId, PipeDirection.Out))
                {
                    try
                    {
                        //for some time, because the Elderix Addon is not started
                        pipeClient.Connect((int)(TimeSpan.FromSeconds(3).TotalMilliseconds));

                        using (var sw = new StreamWriter(pipeClient))
                        {
                            // The message is the event id and the form uid separated by a pipe
                            // character. Disposing the writer flushes it and closes the pipe.
                            sw.Write("{0}|{1}", parameters["EVENT_ID"], parameters["FORM_UID"]);
                        }
                    }
                    catch (TimeoutException ex)
                    {
                        ReactToTimeoutException(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                ReactToGeneralException(ex);
            }
        }

        #endregion

        #region private methods - exceptions

        /// <summary>
        /// Both handlers have empty bodies, so exceptions from setup or from the worker stop here
        /// and are not rethrown.
        /// </summary>
        private static void ReactToGeneralException(Exception exception)
        {
            //both Exception belongs to the BackgroundWorker, so no need to log anything here
        }
        private static void ReactToTimeoutException(TimeoutException exception)
        {
        }
        #endregion

    }
}
