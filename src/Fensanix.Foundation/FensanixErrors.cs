using System;
using System.Text;
using System.Collections.Generic;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation
{
    public static class FensanixErrors
    {
        #region "1xxx" are for general validation + paramater checking errors

        /// <summary>
        /// Every factory here logs through CreateError as soon as it is called, even if the error
        /// is never thrown.
        /// </summary>
        public static FensanixError ObjectIsNull(ILog log, String parameterName)
        {
            return CreateError(log, FensanixErrorCodes.ObjectIsNull, "The parameter is not set to an object reference: {0}.", parameterName);
        }

        public static FensanixError StringIsNullOrEmpty(ILog log, String parameterName)
        {
            return CreateError(log, FensanixErrorCodes.StringIsNullOrEmpty, "The string is not set to an object reference or is empty: {0}.", parameterName);
        }

        public static FensanixError ObjectHasUnexpectedType(ILog log, string parameterName, Type actualType)
        {
            return CreateError(log, FensanixErrorCodes.ObjectHasUnexpectedType, "The parameter '{0}' is of an unexpected type: '{1}'", parameterName, actualType);
        }

        public static FensanixError TypeIsNotAnInterface(ILog log, string parameterName)
        {
            return CreateError(log, FensanixErrorCodes.TypeIsNotAnInterface, "The parameter '{0}' is not an interface", parameterName);
        }

        public static FensanixError StringHasInvalidFormat(ILog log, string parameterName)
        {
            return CreateError(log, FensanixErrorCodes.StringHasInvalidFormat, "The parameter '{0}' has an invalid format", parameterName);
        }

        public static FensanixError TypeIsNotGeneric( ILog log, string parameterName)
        {
            return CreateError(log, FensanixErrorCodes.TypeIsNotGeneric, "The parameter '{0}' is not a generic type", parameterName);
        }

        /// <summary>
        /// Guid is invalid
        /// </summary>
        public static FensanixError GuidIsEmpty(ILog log, string parameterName)
        {
            return CreateError(log, FensanixErrorCodes.GuidIsEmpty, "The parameter '{0}' is an empty GUID", parameterName);
        }

        #endregion
        #region "2xxx" are for inter-process communication & adaptation type errors

        /// <summary>
        /// The error that can be returned when compiling the generated code fails
        /// </summary>
        public static FensanixError CompileErrorsWhileGeneratingMessageSinkAdapter(ILog log, string errors)
        {
            return CreateError(log, FensanixErrorCodes.CompileErrorsWhileGeneratingMessageSinkAdapter, "Failed to compile the MessageSinkAdapter instance:{0}", errors);
        }

        #endregion

        /// <summary>
        /// Code 1004 belongs to the 1xxx validation range although it sits outside that region.
        /// </summary>
        public static FensanixError ObjectHasUnexpectedValue(ILog log, string parameterName)
        {
            return CreateError(log, FensanixErrorCodes.ObjectHasUnexpectedValue, "The object has an unexpected value: {0}", parameterName);
        }

        #region "3xxx" are for File system related errors

        /// <summary>
        /// Returns an error stating the directory wasn't found
        /// </summary>
        /// <returns></returns>
        public static FensanixError DirectoryNotFound(ILog log, string parameterName )
        {
            return CreateError(log, FensanixErrorCodes.DirectoryNotFound, "The specified Directory could not be found: {0}", parameterName);
        }

        /// <summary>
        /// Returns an error stating the file doesn't exist or could not be found
        /// </summary>
        public static FensanixError FileNotFound(ILog log, string parameterName)
        {
            return CreateError(log, FensanixErrorCodes.FileNotFound, "The specified File does not exist or could not be found: {0}", parameterName);
        }

        #endregion

        #region "4xxx"

        public static FensanixError CannotCreateInstanceOfType(ILog log, Type actualType)
        {
            return CreateError(log, FensanixErrorCodes.CannotCreateInstanceOfType, "An instance of type {0} could not be created", actualType);
        }

        /// <summary>
        /// Returs an error stating the constructor could not be found that matches the arguments
        /// </summary>
        /// <param name="log"></param>
        /// <param name="actualType"></param>
        /// <returns></returns>
        public static FensanixError CannotCreateInstanceOfType(ILog log, Type actualType, object[] arguments)
        {
            // The text built here becomes the error's format, with actualType as parameter {0}.
            // This overload shares code 4000 with the one above.
            StringBuilder b = new StringBuilder();

            b.AppendFormat("Class '{0}' in assembly '{1}' does not contain a constructor accepting arguments:\r\n", actualType.FullName, actualType.Assembly.Location );
            for (int i = 0; i < arguments.Length; ++i)
            {
                b.AppendFormat("   argument {0} : ", i);
                if (arguments[i] != null)
                {
                    Type o = arguments[i].GetType();
                    // Walks the base types of each argument. Example: a string argument gives
                    // "System.String <-- System.Object".
                    while (o != null)
                    {
                        b.Append(o.FullName);

                        o = o.BaseType;
                        if (o != null)
                        {
                            b.Append(" <-- ");
                        }
                    }
                    b.Append("\r\n");
                }
                else
                {
                    // A null argument has no type, so "<null>" is written in its place.
                    b.Append("<null>\r\n");
                }
            }

            return CreateError(log, FensanixErrorCodes.CannotCreateInstanceOfType, b.ToString(), actualType);
        }

        #endregion
        #region "5xxx"

        public static FensanixError AppConfigKeyNotFound(ILog log, string key, Type type)
        {
            // A null type is shown as "<null>" rather than throwing.
            return CreateError(log, FensanixErrorCodes.AppConfigKeyNotFound, "The specified key could not be found or could not be converted to the requested type does not exist or could not be found: {0} (Expected type = {1}", key, type == null ? "<null>" : type.FullName);
        }

        #endregion
        #region "6xxx"

        /// <summary>
        /// There is no convertor to convert a string to an object of the specified type
        /// </summary>
        /// <param name="log"></param>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public static FensanixError NoConvertorForType(ILog log, string objectType)
        {
            return CreateError(log, FensanixErrorCodes.NoConvertorForType, "No convertor found for converting string to object for object of type '{0}'.", objectType);
        }

        #endregion

        /// <summary>
        /// A wrapper for 'new/instantiation' that also logs the error.
        /// Raising 'errors' doesn't require any logging capabilities. But the caller always has the
        /// appropriate object to relay the "Log"ing requestr. This is for consistency
        /// </summary>
        /// <param name="log"></param>
        /// <param name="errorCode"></param>
        /// <param name="format"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static FensanixError CreateError(ILog log, int errorCode, string format, params object[] parameters)
        {
            // The constructor throws if format is null or empty, and that happens before anything
            // is logged.
            FensanixError e = new FensanixError(errorCode, format, parameters);

            // A null log is allowed; the error is then only created.
            if (log != null)
            {
                log.Error(e);
            }
            return e;
        }

        /// <summary>
        /// A wrapper for 'new/instantiation' that also logs the error.
        /// Raising 'errors' doesn't require any logging capabilities. But the caller always has the
        /// appropriate object to relay the "Log"ing requestr. This is for consistency
        /// </summary>
        /// <param name="log"></param>
        /// <param name="errorCode"></param>
        /// <param name="format"></param>
        /// <param name="innerErrors"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static FensanixError CreateError( ILog log, int errorCode, string format, ICollection<FensanixError> innerErrors, params object[] parameters)
        {
            FensanixError e = new FensanixError(errorCode, format, parameters);
            // The inner errors are merged before logging, so the logged error already contains
            // them.
            e.AddInnerErrors( innerErrors );

            if (log != null)
            {
                log.Error(e);
            }

            return e;
        }
    }
}
