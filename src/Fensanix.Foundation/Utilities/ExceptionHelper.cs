using System;
using System.Text;
using System.Globalization;
using Fensanix.Foundation;
using Fensanix.Foundation.Reflection;

namespace Fensanix.Foundation.Utilities
{
    public class ExceptionHelper
    {
        [Flags]
        public enum Content
        {
            Message = 0x0000,
            InnerExceptions = 0x0001,
            OuterStackTrace = 0x0002,
            InnerStackTraces = 0x0004,
            MostInnerStackTrace = 0x0008,
            Default = InnerExceptions | OuterStackTrace,
            MessageDetailsAndLastInner = InnerExceptions | MostInnerStackTrace,
        }

        /// <summary>
        /// Formats the specified exception including inner exceptions.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns>The formatted exception.</returns>
        public static String Format( Exception ex, CultureInfo cultureInfo )
        {
            return Format(Content.Default, ex, cultureInfo);
        }

        /// <summary>
        /// Shows the formatted exception (see <see cref="Format(Exception, CultureInfo)"/>) to the
        /// user in a message box, and notes in the log that it was shown.
        /// </summary>
        public static void ShowExceptionMessageInMessageBox(Exception ex, Fensanix.Foundation.Diagnostics.ILog log)
        {
            String text = Format(ex, CultureInfo.CurrentUICulture);
            if (log != null)
            {
                log.DebugFormat("Showing exception message: {0}", text);
            }
            System.Windows.Forms.MessageBox.Show(text, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }

        /// <summary>
        /// Formats the specified exception.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="ex">The exception.</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns>The formatted exception.</returns>
        public static String Format( Content content, Exception ex, CultureInfo cultureInfo )
        {
            return Format(content, false, ex, cultureInfo);
        }

        /// <summary>
        /// Formats the specified content.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="excludeMainMessage">if set to <c>true</c> [exclude main message].</param>
        /// <param name="ex">The exception.</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns>The formatted exception.</returns>
        public static String Format(Content content, Boolean excludeMainMessage, Exception ex, CultureInfo cultureInfo)
        {
            if (ex == null)
            {
                throw new ArgumentNullException("ex");
            }

            StringBuilder b = new StringBuilder();
            if (excludeMainMessage == false)
            {
                // Produces text such as "TypeName: message".
                string message = String.Format("{0}: {1}", ex.GetType().Name, ex.Message);

                if (message.StartsWith("FensanixException: Error "))
                {
                    //hide fact that this is a FensanixException
                    b.Append("FensanixError ");
                    b.Append(message.Substring(25));
                }
                else
                {
                    b.Append(message);
                }
            }
			
            if( (ex.InnerException != null) && ((content & ExceptionHelper.Content.InnerExceptions) != 0))
            {
                // An inner exception's stack trace is shown only when InnerStackTraces is set.
                Content innerContent = content;
                if( (innerContent & ExceptionHelper.Content.InnerStackTraces) != 0)
                {
                    innerContent |= ExceptionHelper.Content.OuterStackTrace;
                }
                else
                {
                    innerContent &= ~Content.OuterStackTrace;
                }

                if (excludeMainMessage == false)
                {
                    b.Append(" --->" + Environment.NewLine);
                }
                // The recursion always includes the inner message, whatever excludeMainMessage is.
                b.Append(Format(innerContent, ex.InnerException, cultureInfo));
                if (excludeMainMessage == false)
                {
                    b.Append(Environment.NewLine + "<---");
                }
            }

            if( ex.StackTrace != null)
            {
                // MostInnerStackTrace prints only for the exception that has no inner exception.
                if( ((content & ExceptionHelper.Content.OuterStackTrace) != 0 )
                    || (((content & ExceptionHelper.Content.MostInnerStackTrace) != 0 ) && ( ex.InnerException == null)) )
                {
                    b.Append( Environment.NewLine );
                    b.Append(ReflectionHelper.CompactStackTrace(ex.StackTrace, true));
                }
            }
            return b.ToString();
        }
    }
}
