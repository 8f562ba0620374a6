using System;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
	/// <summary>
	/// Both actions receive a TordeniaDbConnection, and RequiredConnectionType reports the Type
	/// needed.
	/// </summary>
	public interface IPreAndPostActionInTransaction
	{
		Type RequiredConnectionType { get; }

		void PreAction(TordeniaDbConnection dbConn);

		void PostAction(TordeniaDbConnection dbConn);
	}
}
