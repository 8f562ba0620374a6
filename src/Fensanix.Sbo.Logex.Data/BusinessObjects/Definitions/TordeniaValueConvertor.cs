/*
 * Type a value is converted to, numbered 1 to 5.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
	public enum TordeniaValueConvertor
	{
		String = 1,
		Int = 2,
		Double = 3,
		Date = 4,
		ValidValueList = 5
	}
}
