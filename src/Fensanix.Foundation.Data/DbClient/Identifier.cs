using System;

namespace Fensanix.Foundation.Data.DbClient
{
	/// <summary>
	/// Identifier represents a simple identifier, for example table or column name. 
	/// It would need to escaped as in: [tablename], "tablename", `tablename`, etc.
	/// It just defines implicit casting to a string that contains just a name.
	/// </summary>
	public struct Identifier : IComparable<Identifier>
	{
		/// <summary>
		/// A default instance holds a null name, so converting it to a string gives null.
		/// </summary>
		private readonly string m_name;

		/// <summary>
		/// Initializes a new instance of the <see cref="Identifier"/> struct.
		/// </summary>
		/// <param name="name">The name.</param>
		public Identifier(string name)
		{
			m_name = name;
		}

		/// <summary>
		/// takes any string and returns an identifier holding it as its name.
		/// </summary>
		/// <param name="name">name of the identifier (table name, field name etc.)</param>
		/// <returns>identifier</returns>
		public static implicit operator Identifier(string name)
		{
			return new Identifier(name);
		}

		/// <summary>
		/// provides in-place cast to a string type - for example when using StringBuilder.Append() method
		/// </summary>
		/// <param name="ident">identifier</param>
		/// <returns>string</returns>
		public static implicit operator string(Identifier ident)
		{
			return ident.m_name;
		}

		/// <summary>
		/// adds two identifiers
		/// </summary>
		/// <param name="left">left part</param>
		/// <param name="right">right part</param>
		/// <returns>combined identifier</returns>
		public static Identifier operator +(Identifier left, Identifier right)
		{
			// Concatenation is plain text, with no quoting or separator. For example, "dbo" + "T"
			// gives "dboT".
			return new Identifier(left.m_name + right.m_name);
		}

		/// <summary>
		/// adds identifier and a string, not escaping the string
		/// </summary>
		/// <param name="left">left part</param>
		/// <param name="right">right part</param>
		/// <returns>combined identifier</returns>
		public static Identifier operator +(Identifier left, string right)
		{
			return new Identifier(left.m_name + right);
		}

		/// <summary>
		/// adds string and an identifier, not escaping the first string
		/// </summary>
		/// <param name="left">left part</param>
		/// <param name="right">right part</param>
		/// <returns>combined identifier</returns>
		public static Identifier operator +(string left, Identifier right)
		{
			return new Identifier(left + right.m_name);
		}

		/// <summary>
		/// Compares to another identifier.
		/// </summary>
		/// <param name="other">The other.</param>
		/// <returns></returns>
		public int CompareTo(Identifier other)
		{
			// Ordering ignores case. No Equals or GetHashCode override exists, so equality still
			// compares the name with case.
			return string.Compare(m_name, other.m_name, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Representation of this object in form of a string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return m_name;
		}
	}
}
