namespace Fensanix.Foundation.Data.DbClient
{
	/// <summary>
	/// Stores SQL code string (i.e. statement, clause etc.)
	/// The type has implicit cast definitions builtin. It does not generate ugly code lie this:
	/// 	SqlCodeString sql = (SqlCodeString)string.Format(“SELECT {0} FROM {1} WHERE {2};”, param0, param1, param2);
	/// </summary>
	public struct SqlCodeString
	{
		/// <summary>
		/// A default instance holds null. The + operators turn a null operand into an empty string.
		/// </summary>
		private string m_CodeString;

		public SqlCodeString(string codeString)
		{
			m_CodeString = codeString;
		}

		/// <summary>
		/// takes any string and returns a SqlCodeString holding it.
		/// </summary>
		/// <param name="name">Generated SQL string.</param>
		/// <returns>identifier</returns>
		public static implicit operator SqlCodeString(string name)
		{
			return new SqlCodeString(name);
		}

		/// <summary>
		/// provides in-place cast to a string type - for example when using System.String.Format() method
		/// 	string sqldesc = string.Format(“SQL template {0}”, (SqlCodeString)sql );
		/// </summary>
		/// <param name="ident">identifier.</param>
		/// <returns>string</returns>
		public static implicit operator string(SqlCodeString ident)
		{
			return ident.m_CodeString;
		}

		/// <summary>
		/// adds two sql fragments
		/// </summary>
		/// <param name="left">left part.</param>
		/// <param name="right">right part.</param>
		/// <returns>combined sql</returns>
		public static SqlCodeString operator +(SqlCodeString left, SqlCodeString right)
		{
			// Fragments are joined exactly as given, with no space added, so each fragment must
			// carry its own separators.
			return new SqlCodeString(left.m_CodeString + right.m_CodeString);
		}

		/// <summary>
		/// adds sql fragment and string.
		/// </summary>
		/// <param name="left">left part.</param>
		/// <param name="right">right part.</param>
		/// <returns>combined sql.</returns>
		public static SqlCodeString operator +(SqlCodeString left, string right)
		{
			return new SqlCodeString(left.m_CodeString + right);
		}

		/// <summary>
		/// adds string and sql fragment.
		/// </summary>
		/// <param name="left">left part.</param>
		/// <param name="right">right part.</param>
		/// <returns>combined sql.</returns>
		public static SqlCodeString operator +(string left, SqlCodeString right)
		{
			return new SqlCodeString(left + right.m_CodeString);
		}

		/// <summary>
		/// Representation of this object in form of a string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return m_CodeString;
		}
	}
}
