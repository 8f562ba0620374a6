/*
 * Converts a pick list status between a one-character string column and TordeniaPickListStatus.
 * The twelve letters in the attributes, from 'N' Not Ready to 'F' Forced Closed, map one-to-one to
 * twelve states in both directions. Reading a letter and writing the result back therefore gives
 * the same letter, for example 'K' → Packed → "K". NotReady is the fallback: an unknown letter
 * reads as NotReady and an unlisted enum value writes 'N'. A shared instance is kept in Me.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('N', "Not Ready")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('A', "Partially Ready")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('R', "Ready")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('I', "Partially Picked")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('P', "Picked")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('T', "Partially Packed")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('K', "Packed")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('L', "Partially shipped")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('S', "Shipped")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('E', "Partially delivered")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('C', "Closed")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('F', "Forced Closed")]
	public class TordeniaPickListStatusConvertor : Fensanix.Foundation.Data.Sbo.ISboBOPropertyColumnConvertor
	{
		/// <summary>
		/// Single instance created by the static constructor, for callers to share.
		/// </summary>
		public static readonly Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors.TordeniaPickListStatusConvertor Me;

		static TordeniaPickListStatusConvertor()
		{
			Me = new Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors.TordeniaPickListStatusConvertor();
		}

		public object ConvertColumnToBOProperty(object columnValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(columnValue, "columnValue");
			Fensanix.Foundation.Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
			// Letters are case-sensitive, and the column must hold exactly one character or
			// Convert.ToChar throws; 'p' reads as NotReady, not Picked.
			switch (Convert.ToChar(columnValue))
			{
			case 'A':
				return TordeniaPickListStatus.PartiallyReady;
			case 'R':
				return TordeniaPickListStatus.Ready;
			case 'I':
				return TordeniaPickListStatus.PartiallyPicked;
			case 'P':
				return TordeniaPickListStatus.Picked;
			case 'T':
				return TordeniaPickListStatus.PartiallyPacked;
			case 'K':
				return TordeniaPickListStatus.Packed;
			case 'L':
				return TordeniaPickListStatus.PartiallyShipped;
			case 'S':
				return TordeniaPickListStatus.Shipped;
			case 'E':
				return TordeniaPickListStatus.PartiallyDelivered;
			case 'C':
				return TordeniaPickListStatus.Closed;
			case 'F':
				return TordeniaPickListStatus.ForcedClosed;
			default:
				// Covers 'N' and every letter not listed above.
				return TordeniaPickListStatus.NotReady;
			}
		}

		public object ConvertBOPropertyToColumn(object propertyValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(propertyValue, "propertyValue");
			Fensanix.Foundation.Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaPickListStatus));
			// Several letters are not the state's initial: PartiallyPicked is 'I', PartiallyPacked
			// 'T', Packed 'K', PartiallyShipped 'L' and PartiallyDelivered 'E'. Keep this switch
			// and the reading switch in step when adding a state.
			switch ((TordeniaPickListStatus)propertyValue)
			{
			case TordeniaPickListStatus.PartiallyReady:
				return 'A'.ToString();
			case TordeniaPickListStatus.Ready:
				return 'R'.ToString();
			case TordeniaPickListStatus.PartiallyPicked:
				return 'I'.ToString();
			case TordeniaPickListStatus.Picked:
				return 'P'.ToString();
			case TordeniaPickListStatus.PartiallyPacked:
				return 'T'.ToString();
			case TordeniaPickListStatus.Packed:
				return 'K'.ToString();
			case TordeniaPickListStatus.PartiallyShipped:
				return 'L'.ToString();
			case TordeniaPickListStatus.Shipped:
				return 'S'.ToString();
			case TordeniaPickListStatus.PartiallyDelivered:
				return 'E'.ToString();
			case TordeniaPickListStatus.Closed:
				return 'C'.ToString();
			case TordeniaPickListStatus.ForcedClosed:
				return 'F'.ToString();
			default:
				return 'N'.ToString();
			}
		}
	}
}
