using System;
using System.Windows.Forms;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.WinGui.Sbo
{
    /// <summary>
    /// Message box helper utilities.
    /// </summary>
    public static class MessageBox
    {
        #region Fensanix Error handling member methods

        /// <summary>
        /// Displays Fensanix Error sinhzronized with title local error
        /// </summary>
        /// <param name="tordeniaError">Fensanix error ot display</param>
        /// <returns>Dialog result</returns>
        public static DialogResult Show(FensanixError tordeniaError)
        {
            // With no localizer, the message is tordeniaError.ToString() and the caption is empty.
            // tordeniaError must not be null on that path.
            return Show(null, string.Empty, tordeniaError);
        }

        /// <summary>
        /// Displays Fensanix Error sinhzronized with title local error
        /// </summary>
        /// <param name="localizer">Localizer to use, or null</param>
        /// <param name="titleLocalizationKey">Title message localization key</param>
        /// <param name="tordeniaError">Fensanix error ot display</param>
        /// <returns>Dialog result</returns>
        public static DialogResult Show(Localizer localizer, string titleLocalizationKey, FensanixError tordeniaError)
        {
            string message;
            if (localizer != null)
            {
                // The message comes from the resource store for this error. The title key is
                // resolved separately and falls back to the key itself.
                message = localizer.ResourceStore.GetFensanixErrorMessage(tordeniaError);
            }
            else
            {
                message = tordeniaError.ToString();
            }

            string title = GetLocalizedValue(localizer, titleLocalizationKey);

            return ShowError(message, title);
        }

        /// <summary>
        /// Displays Fensanix Error sinhzronized with title local error
        /// </summary>
        /// <param name="owner">Owner object</param>
        /// <param name="localizer">Localizer to use, or null</param>
        /// <param name="titleLocalizationKey">Title message localization key</param>
        /// <param name="tordeniaError">Fensanix error ot display</param>
        /// <returns>Dialog result</returns>
        public static DialogResult Show(System.Windows.Forms.IWin32Window owner, Localizer localizer, string titleLocalizationKey, FensanixError tordeniaError)
        {
            string message;
            if (localizer != null)
            {
                message = localizer.ResourceStore.GetFensanixErrorMessage(tordeniaError);
            }
            else
            {
                message = tordeniaError.ToString();
            }

            string title = GetLocalizedValue(localizer, titleLocalizationKey);

            return ShowError(owner, message, title);
        }

        /// <summary>
        ///  Displays Fensanix Exception sinhzronized with title local error
        /// </summary>
        /// <param name="localizer">Localizer to use, or null</param>
        /// <param name="titleLocalizationKey">Title message localization key</param>
        /// <param name="ex">Exception to display</param>
        /// <returns>Dialog result</returns>
        public static DialogResult Show(Localizer localizer, string titleLocalizationKey, Exception ex)
        {
            FensanixException tordeniaEx = ex as FensanixException;

            // A FensanixException that carries an Error is shown through the error overloads, so it
            // gets the localized message. Any other exception, or one without an Error, shows the
            // exception text instead.
            if (tordeniaEx != null && tordeniaEx.Error != null)
            {
                return Show(localizer, titleLocalizationKey, tordeniaEx.Error);
            }

            string title = GetLocalizedValue(localizer, titleLocalizationKey);

            // ex must not be null, because GetErrorMessage calls ToString on it.
            return ShowError(GetErrorMessage(ex, localizer), title);
        }

        private static string GetErrorMessage(Exception ex, Localizer localizer)
        {
            // By default the full exception text is shown. Only a TransactionAbortedException with
            // a localizer present is formatted by ExceptionHelper, in the resource store's default
            // culture.
            var errorMessage = ex.ToString();
            if (ex is System.Transactions.TransactionAbortedException && localizer != null)
            {
                errorMessage = ExceptionHelper.Format(ExceptionHelper.Content.OuterStackTrace, true, ex, localizer.ResourceStore.DefaultCulture);
            }

            return errorMessage;
        }

        /// <summary>
        /// Displays Fensanix Exception sinhzronized with title local error
        /// </summary>
        /// <param name="owner">Owner object</param>
        /// <param name="localizer">Localizer to use, or null</param>
        /// <param name="titleLocalizationKey">Title message localization key</param>
        /// <param name="ex">Exception to display</param>
        /// <returns>Dialog result</returns>
        public static DialogResult Show(System.Windows.Forms.IWin32Window owner, Localizer localizer, string titleLocalizationKey, Exception ex)
        {
            FensanixException tordeniaEx = ex as FensanixException;

            if (tordeniaEx != null && tordeniaEx.Error != null)
            {
                return Show(owner, localizer, titleLocalizationKey, tordeniaEx.Error);
            }

            string title = GetLocalizedValue(localizer, titleLocalizationKey);

            return ShowError(owner, GetErrorMessage(ex, localizer), title);
        }

        #endregion

        #region Private member methods

        /// <summary>
        /// Gets error with title and displays it.
        /// </summary>
        /// <param name="text">Error</param>
        /// <param name="caption">Error title</param>
        /// <returns>Dialog result</returns>
        private static DialogResult ShowError(string text, string caption)
        {
            // Shows an OK button and the Hand icon, with no owner window.
            return System.Windows.Forms.MessageBox.Show(text, caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Gets error with title and displays it.
        /// </summary>
        /// <param name="owner">Parent object</param>
        /// <param name="text">Error</param>
        /// <param name="caption">Error title</param>
        /// <returns>Dialog result</returns>
        private static DialogResult ShowError(System.Windows.Forms.IWin32Window owner, string text, string caption)
        {
            return System.Windows.Forms.MessageBox.Show(owner, text, caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Gets localized text value fromm localizer and localization key.
        /// </summary>
        /// <param name="localizer">Localizer to use, or null</param>
        /// <param name="localizationKey">Localization key</param>
        /// <returns>Localized text value</returns>
        private static string GetLocalizedValue(Localizer localizer, string localizationKey)
        {
                string value = "";
                if (localizer != null)
                {
                    // The cast throws InvalidCastException if the store returns something other
                    // than a string.
                    value = (string)localizer.ResourceStore.GetValue(localizationKey);
                    // A null or empty lookup falls back to the key, so the caption is never blank
                    // when a key was given.
                    if (string.IsNullOrEmpty(value))
                    {
                        value = localizationKey;
                    }
                }
                else
                {
                    value = localizationKey;
                }

                return value;
        }

        #endregion

        /// <summary>
        /// Localizes message with message formatting arguments and shows it in an SboForm.
        /// </summary>
        /// <param name="localizer">Localizer to use, or null</param>
        /// <param name="textLocalizationKey">Text localization key</param>
        /// <param name="captionLocalizationKey">Caption localization key</param>
        /// <param name="buttons">Message box buttons</param>
        /// <param name="icon">Message box icon</param>
        /// <param name="args">Message formatting arguments</param>
        /// <returns></returns>
        public static DialogResult Show(Localizer localizer, string textLocalizationKey, string captionLocalizationKey, MessageBoxButtons buttons, MessageBoxIcon icon, params object[] args)
        {
            // Delegates to the owner overload with no owner window.
            return Show(null, localizer, textLocalizationKey, captionLocalizationKey, buttons, icon, args);
        }

        /// <summary>
        /// Localizes message with message formatting arguments and shows it in an SboForm.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="localizer">The localizer.</param>
        /// <param name="textLocalizationKey">Text localization key.</param>
        /// <param name="captionLocalizationKey">Caption localization key.</param>
        /// <param name="buttons">The buttons.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="args">The args.</param>
        /// <returns>Dialog result</returns>
        public static DialogResult Show(System.Windows.Forms.IWin32Window owner, Localizer localizer, string textLocalizationKey, string captionLocalizationKey, MessageBoxButtons buttons, MessageBoxIcon icon, params object[] args)
        {
            // Without a localizer, both keys are shown as literal text and args are not used.
            if (localizer != null)
            {
                string caption = GetLocalizedValue(localizer, captionLocalizationKey);
                // Only the message text is formatted with args. The caption is a plain lookup.
                string text = LocalizerHelper.GetMessage(localizer, textLocalizationKey, args);

                return System.Windows.Forms.MessageBox.Show(owner, text, caption, buttons, icon);
            }
            else
            {
                string caption = captionLocalizationKey;
                string text = textLocalizationKey;

                return System.Windows.Forms.MessageBox.Show(owner, text, caption, buttons, icon);
            }
        }
    }
}
