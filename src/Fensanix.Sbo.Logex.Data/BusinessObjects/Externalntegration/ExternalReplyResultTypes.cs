namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Externalntegration
{
	/// <summary>
	/// ExternalReplyResultTypes items enumeration.
	/// </summary>
	public enum ExternalReplyResultTypes
	{
		/// <summary>
		/// Values are fixed explicitly as 1 and 2, and there is no member with value 0.
		/// </summary>
		Ok = 1,
		Error = 2
	}
}
