/*
 * Builds a text message in three parts: a fixed header, a JSON-like body made from a subclass's
 * properties, and a footer that carries the message type given to the constructor. GetMessage
 * joins the three in that order. GetObjectAsJsonText walks the PropertyInfo array from the
 * subclass's PropertyInfos, reads each value from this instance, skips nulls, and writes
 * name:value pairs separated by a comma and a newline. Names, strings, chars and dates pass
 * through DbQueryBuilder.AsIdentifierS, while numbers are written bare.
 */
using Fensanix.Foundation.Data.DbClient;
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.BeasIntegration
{
	public abstract class BeasCommonInputMessageBase
	{
		private string header;

		private string footer;

		/// <summary>
		/// Decides which properties become body entries and in what order; each subclass here
		/// returns its own type's public properties.
		/// </summary>
		protected abstract System.Reflection.PropertyInfo[] PropertyInfos();

		public BeasCommonInputMessageBase(string msgType)
		{
			this.header = $"instance bsl b{Environment.NewLine}#define ls_json{Environment.NewLine}";
			this.footer = $"{Environment.NewLine}#end{Environment.NewLine}b.post={msgType}=<ls_json>{Environment.NewLine}destroy = b{Environment.NewLine}destroy mywo";
		}

		public string GetMessage()
		{
			return this.header + GetObjectAsJsonText() + this.footer;
		}

		private string GetObjectAsJsonText()
		{
			StringBuilder sb = new StringBuilder("{" + Environment.NewLine);
			System.Reflection.PropertyInfo[] propertyInfos = PropertyInfos();
			string prefix = string.Empty;
			System.Reflection.PropertyInfo[] array = propertyInfos;
			foreach (System.Reflection.PropertyInfo propertyInfo in array)
			{
				object value = propertyInfo.GetValue(this);
				if (value != null)
				{
					sb.Append(prefix + DbQueryBuilder.AsIdentifierS(propertyInfo.Name) + ":");
					// A nullable property boxes to its underlying type when it has a value, so a
					// double? holding 2.5 is handled under TypeCode.Double.
					switch (Type.GetTypeCode(value.GetType()))
					{
					case TypeCode.Int16:
					case TypeCode.Int32:
					case TypeCode.Int64:
						sb.Append(value);
						break;
					case TypeCode.Single:
						// At most six decimals with no trailing zeros, in invariant culture: 2.5
						// gives "2.5", 3.0 gives "3", 1.23456789 gives "1.234568".
						sb.Append(((float)value).ToString("0.######", CultureInfo.InvariantCulture));
						break;
					case TypeCode.Double:
						sb.Append(((double)value).ToString("0.######", CultureInfo.InvariantCulture));
						break;
					case TypeCode.Decimal:
						sb.Append(((decimal)value).ToString("0.######", CultureInfo.InvariantCulture));
						break;
					case TypeCode.DateTime:
						// Only the date part is written; the time of day is dropped.
						sb.Append(DbQueryBuilder.AsIdentifierS(((DateTime)value).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)));
						break;
					case TypeCode.Char:
					case TypeCode.String:
						sb.Append(DbQueryBuilder.AsIdentifierS(value.ToString()));
						break;
					}
					// Set only after the first pair is written, so the comma falls between pairs
					// and never before the first one.
					prefix = "," + Environment.NewLine;
				}
			}
			return sb.Append(Environment.NewLine + "}").ToString();
		}
	}
}
