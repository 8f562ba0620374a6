using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Globalization;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation
{
    /// <summary>
    /// Errors compare equal when their codes match, whatever their format or parameters. They also
    /// compare equal to a plain int holding the same code. A null error converts to the int 0.
    /// </summary>
    [Serializable]
    public class FensanixError
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FensanixError"/> class.
        /// </summary>
        /// <param name="errorCode">The error code that can be used to identify this error and look it up in the corresponding error-message resource.</param>
        /// <param name="format">Default message format in case the resource for the current user's culture is not found. Example: "Error {0} : {1}".</param>
        /// <param name="parameters">An array of objects to include in the message.</param>
        public FensanixError(int errorCode, string format, params object[] parameters)
        {
            // Only the format must be non-empty. Parameters may be null, but GetParameters and
            // ToString would then fail on the null array.
            Validate.IsNotNullOrEmpty(format, "format");

            m_errorCode = errorCode;
            m_format = format;
            m_parameters = parameters;
        }

        /// <summary>
        /// Gets the error code.
        /// </summary>
        public int ErrorCode
        {
            get
            {
                return m_errorCode;
            }
        }

        /// <summary>
        /// Gets the default format of the message (technical in case of 'Error' class).
        /// </summary>
        /// <value>The default format.</value>
        public string DefaultFormat
        {
            get
            {
                return m_format;
            }
        }

        /// <summary>
        /// Gets the parameters to the message format.
        /// </summary>
        /// <returns>Array of parameters to the message format.</returns>
        public object[] GetParameters()
        {
            // Returns a copy, so callers cannot change the stored parameters by editing the array
            // they get back.
            return ((object[])(m_parameters.Clone()));
        }

        /// <summary>
        /// Gets the inner errors of this error.
        /// </summary>
        public Collection<FensanixError> InnerErrors
        {
            get
            {
                return m_innerErrors;
            }
        }

        /// <summary>
        /// Adds the specified errors to the inner errors of this error.
        /// </summary>
        /// <param name="errors">The errors.</param>
        /// <exception cref="T:ArgumentNullException">
        /// parameter is null.
        /// </exception>
        public void AddInnerErrors( ICollection<FensanixError> errors )
        {
            // Adds to the existing inner errors, so calling this more than once keeps adding.
            FensanixErrorHelper.MergeErrors( m_innerErrors, errors );
        }

        public override string ToString()
        {
			// Uses the invariant culture and the default format, so the text is the same on every
			// machine.
			return FensanixErrorHelper.FensanixErrorAsLocalizedString(this, this.LocalizeFensanixErrorFunction, this.LocalizeInnerErrorTextFunction, CultureInfo.InvariantCulture);
        }

        string LocalizeFensanixErrorFunction(FensanixError error, CultureInfo cultureInfo)
        {
            //returning the extra information for "reflection" errors
            try
            {
                // Five nulls are appended after the real parameters. A format that uses up to five
                // more placeholders than were supplied still renders, and the extra placeholders
                // come out empty. Example: format "{0} in {1}" with one parameter "x" gives "Error
                // N: x in ".
                var parameters = new List<object>(error.GetParameters());
                parameters.AddRange(new object[] { null, null, null, null, null });

                // If formatting still throws (more than five missing placeholders or a malformed
                // format), the catch falls through to the plain output below.
                return string.Format("Error {0}: {1}", error.ErrorCode, string.Format(error.DefaultFormat, parameters.ToArray()));
            }
            catch
            {
            }

            var currentErrorParameters = error.GetParameters();

            string[] objectStrings = new string[currentErrorParameters.Length];
            for (int i = 0; i < currentErrorParameters.Length; i++)
            {
                objectStrings[i] = Convert.ToString(currentErrorParameters[i]);
            }

            // Fallback output: the raw format, then "§", then the parameters joined with ", ".
            // This never uses the format's placeholders, so it cannot throw on them.
            return string.Format("Error {0}: {1}", error.ErrorCode, string.Format("{0} § {1}", error.DefaultFormat, string.Join(", ", objectStrings)));
        }


        private string LocalizeInnerErrorTextFunction(int numberOfInnerErrors, CultureInfo cultureInfo)
        {
            return string.Format("{0} inner error(s):", numberOfInnerErrors);
        }


        #region equality

		public override bool Equals(Object obj)
		{
			if (obj == null)
			{
				return false;
			}
			else if ((object)this == obj)
			{
				return true;
			}
			else
			{
                FensanixError error = obj as FensanixError;

				if (error != null)
				{
					return (this == error);
				}

				// A boxed int is compared by code, so Equals(1000) is true for an error with code
				// 1000.
				if (obj is int)
				{
					return (this == ((int)obj));
				}
				return false;
			}
		}

		/// <summary>
		/// The hash uses only the error code, to stay consistent with Equals and ==.
		/// </summary>
		public override int GetHashCode()
		{
			return m_errorCode.GetHashCode();
		}
	
		public static bool operator ==(FensanixError left, FensanixError right)
		{
			// The casts to object avoid calling this operator again. Two nulls are equal; null and
			// non-null are not.
			if (((object)left) == null)
			{
				return ((Object)right == null);
			}
			else if (((object)right == null))
			{
				return false;
			}
			else // dereference left and right below
			{
				return left.ErrorCode == right.ErrorCode;
			}
		}
		
		public static bool operator !=(FensanixError left, FensanixError right)
		{
			return (!(left == right));
		}

        public static bool operator ==(FensanixError left, int right)
        {
            // A null error never equals any int, not even 0, although the implicit int conversion
            // turns null into 0.
            if (left == null)
            {
                return false;
            }
            return left.ErrorCode == right;
        }

        public static bool operator !=(FensanixError left, int right)
        {
            if (left == null)
            {
                return true;
            }
            return ! (left.ErrorCode == right);
        }

        public static bool operator ==(int left, FensanixError right)
        {
            return (right == left);
        }

        public static bool operator !=(int left, FensanixError right)
        {
            return (right != left);
        }

        public static implicit operator int(FensanixError error)
        {
            if (error == null)
            {
                return 0;
            }
            else
            {
                return error.ErrorCode;
            }
        }

		#endregion

        #region helper classes

        /// <summary>
        /// These texts match the literals used in the localize functions above; change both
        /// together.
        /// </summary>
        public static class Definitions
        {
            /// <summary>
            /// Default format can be used for parameter validation if the format used is 'Error'
            /// </summary>
            public const string DEFAULT_ERROR_MESSAGE_FORMAT = "Error {0}: {1}";

            public const string DEFAULT_TEXT_INNER_ERRORS = "{0} inner error(s):";
        }
		#endregion

        #region fields

        string m_format;
        object[] m_parameters;
        int m_errorCode;

        Collection<FensanixError> m_innerErrors = new Collection<FensanixError>();

        #endregion
    }
}
