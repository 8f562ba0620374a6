using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Globalization;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation
{
    [Serializable]
    public class FensanixException : Exception
    {
        public FensanixException() : base() 
        {
            // Every constructor sets the same HResult, including the deserializing one, so that
            // value is preserved.
            HResult = Definitions.HRESULT_COR_E_APPLICATION;
        }

        public FensanixException(String message) : base(message) 
        {
            HResult = Definitions.HRESULT_COR_E_APPLICATION;
        }

        public FensanixException(String message, Exception innerException) : base(message, innerException) 
        {
            HResult = Definitions.HRESULT_COR_E_APPLICATION;
        }

        public FensanixException(FensanixError error) : this(error, null) { }

        /// <summary>
        /// The base message is empty; Message builds the text from the error instead.
        /// </summary>
        public FensanixException(FensanixError error, Exception innerException) : base( String.Empty, innerException)
        {
            m_error = error;
            HResult = Definitions.HRESULT_COR_E_APPLICATION;
        }

        protected FensanixException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Validate.IsNotNull(info, "info");
            Validate.IsNotNull(context, "context");

            // The key must match the one written in GetObjectData.
            m_error = (FensanixError)info.GetValue(Definitions.SERIALIZATION_KEY_FENSANIX_ERROR, typeof(FensanixError));
            HResult = Definitions.HRESULT_COR_E_APPLICATION;
        }

        #region Properties
        /// <summary>
        /// Gets the error carried by this exception.
        /// </summary>
        public FensanixError Error
        {
            get
            {
                return m_error;
            }
        }


        /// <summary>
        /// Gets a message that describes the current exception. If no error exists, default <see cref="Exception"/> message is used instead.
        /// </summary>
        /// <value>The message.</value>
        public override string Message
        {
            get
            {
                // Without an error, the normal exception message is used.
                return (m_error == null) ? base.Message : m_error.ToString();
            }
        }
		#endregion

		/// <summary>
		/// Converting to string gives the full formatted chain with stack traces, not only the
		/// message.
		/// </summary>
		public static implicit operator String(FensanixException ex)
		{
			Validate.IsNotNull(ex, "ex");
			return ex.ToString();
		}

		public override string ToString()
		{
			return ExceptionHelper.Format(this, CultureInfo.InvariantCulture);
		}


		/// <summary>
		/// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> with information about the exception.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.</param>
		/// <exception cref="T:System.ArgumentNullException">The <paramref name="info">info</paramref> parameter is a null reference (Nothing in Visual Basic). </exception>
		/// <PermissionSet>
		/// 	<IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="SerializationFormatter"/>
		/// </PermissionSet>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Validate.IsNotNull(info, "info");

			// The base data is written first, then the error under the shared key.
			base.GetObjectData(info, context);
			info.AddValue(Definitions.SERIALIZATION_KEY_FENSANIX_ERROR, m_error, typeof(FensanixError));
		}

        #region helper classes

        private static class Definitions
        {
            public const int HRESULT_COR_E_APPLICATION = unchecked((int)0x80131600);
            public const string SERIALIZATION_KEY_FENSANIX_ERROR = "ERR";
        }
        #endregion

        private FensanixError m_error;
    }
}
