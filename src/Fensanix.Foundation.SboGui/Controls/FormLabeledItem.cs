/*
 * Binds a form item and its optional static-text label to a user data source, and exposes the
 * source's raw text as typed values. Each typed getter returns null unless a source is attached
 * and its data type matches. Where the getter checks for it, the text must also be non-empty, and
 * it is then parsed with invariant culture. Each setter writes invariant text, writing zero for
 * null, and does nothing while UserDataSource is unset. The constructor stores only the source id,
 * so UserDataSource must be assigned before any value can be read or written.
 */
using System;
using System.Globalization;

using Fensanix.Foundation.SboGui.Data;

namespace Fensanix.Foundation.SboGui.Controls {
	public class FormLabeledItem : FormItem {
		public SboStaticText SboStaticText;

		public FormLabeledItem(SboForm form, string itemId, string staticTextId, string localizationKey, string userDataSourceId)
			: base(itemId) {
			// With no static text id, no label is looked up and SboStaticText stays null;
			// otherwise the label found receives the localization key.
			if (!string.IsNullOrEmpty(staticTextId)) {
				SboStaticText = form.Controls.Get<SboStaticText>(staticTextId);
				SboStaticText.LocalizationKey = localizationKey;
			}

			// Only the id is kept here; the UserDataSource object itself is left to the public
			// setter.
			UserDataSourceId = userDataSourceId;
		}

		public string UserDataSourceId { get; }
		public SboUserDataSource UserDataSource { get; set; }

		/// <summary>
		/// True when no source is attached or its text is null or empty; the numeric getters use it
		/// so an empty field reads as null instead of being parsed.
		/// </summary>
		private bool IsUserDataSourceEmnpty {
			get { return this.UserDataSource == null || String.IsNullOrEmpty(this.UserDataSource.Value); }
		}

		public string ValueString {
			get {
				// Only text-typed sources yield a string; emptiness is not checked here, so an
				// empty text source returns an empty string, not null.
				if (this.UserDataSource != null &&
					(this.UserDataSource.DataType == SboUserDataSourceDataType.LongText ||
					this.UserDataSource.DataType == SboUserDataSourceDataType.ShortText)) {
					return this.UserDataSource.Value;
				} else {
					return null;
				}
			}
			set {
				if (this.UserDataSource != null) {
					this.UserDataSource.Value = value;
				}
			}
		}

		public int? ValueInt {
			get {
				if (!IsUserDataSourceEmnpty &&
					(this.UserDataSource.DataType == SboUserDataSourceDataType.LongNumber ||
					this.UserDataSource.DataType == SboUserDataSourceDataType.ShortNumber)) {
					int value;
					// Integer style allows a sign and surrounding whitespace but no decimal point
					// or group separator, so "12.5" or "1,000" read as null.
					if (Int32.TryParse(this.UserDataSource.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) {
						return value;
					} else {
						return null;
					}
				} else {
					return null;
				}
			}
			set {
				if (this.UserDataSource != null) {
					// A null value is written as "0", so a cleared field reads back as 0, not
					// null.
					UserDataSource.Value = value.HasValue ? value.Value.ToString(CultureInfo.InvariantCulture) : 0.ToString(CultureInfo.InvariantCulture);
				}
			}
		}

		public decimal? ValueDecimal {
			get {
				if (!IsUserDataSourceEmnpty &&
					(this.UserDataSource.DataType == SboUserDataSourceDataType.Measure ||
					this.UserDataSource.DataType == SboUserDataSourceDataType.Percent ||
					this.UserDataSource.DataType == SboUserDataSourceDataType.Price ||
					this.UserDataSource.DataType == SboUserDataSourceDataType.Quantity ||
					this.UserDataSource.DataType == SboUserDataSourceDataType.Rate ||
					this.UserDataSource.DataType == SboUserDataSourceDataType.Sum)) {

					decimal value;
					// Number style with invariant culture accepts '.' as the decimal point and ','
					// as the group separator, so "1,234.5" parses to 1234.5.
					if (decimal.TryParse(this.UserDataSource.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out value)) {
						return value;
					} else {
						return null;
					}
				} else {
					return null;
				}
			}
			set {
				if (this.UserDataSource != null) {
					UserDataSource.Value = value.HasValue ? value.Value.ToString(CultureInfo.InvariantCulture) : decimal.Zero.ToString(CultureInfo.InvariantCulture);
				}
			}
		}

		public double? ValueDouble {
			get {
				if (!IsUserDataSourceEmnpty &&
					(this.UserDataSource.DataType == SboUserDataSourceDataType.Measure ||
					this.UserDataSource.DataType == SboUserDataSourceDataType.Percent ||
					this.UserDataSource.DataType == SboUserDataSourceDataType.Price ||
					this.UserDataSource.DataType == SboUserDataSourceDataType.Quantity ||
					this.UserDataSource.DataType == SboUserDataSourceDataType.Rate ||
					this.UserDataSource.DataType == SboUserDataSourceDataType.Sum)) {
					double value;
					// The double getter accepts the same six numeric types and the same number
					// style as the decimal getter.
					if (double.TryParse(this.UserDataSource.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out value)) {
						return value;
					} else {
						return null;
					}
				} else {
					return null;
				}
			}
			set {
				if (this.UserDataSource != null) {
					UserDataSource.Value = value.HasValue ? value.Value.ToString(CultureInfo.InvariantCulture) : 0d.ToString(CultureInfo.InvariantCulture);
				}
			}
		}
	}
}
