using System;

namespace Fensanix.Foundation.Wwf.Sbo.DataObjects
{
	/// <summary>
	/// A class that contains informations about a SAP Business One user.
	/// </summary>
	[Serializable]
	public class SboUserInfo
	{
		/// <summary>
		/// Holds the password in plain text, and since the class is [Serializable] that text is
		/// serialized with it.
		/// </summary>
		private string m_username;
		private string m_password;

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>The password.</value>
		public string Password
		{
			get
			{
				return m_password;
			}
			set
			{
				m_password = value;
			}
		}

		/// <summary>
		/// Gets or sets the username.
		/// </summary>
		/// <value>The username.</value>
		public string Username
		{
			get
			{
				return m_username;
			}
			set
			{
				m_username = value;
			}
		}
	}
}
