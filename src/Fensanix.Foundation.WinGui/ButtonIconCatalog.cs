using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Fensanix.Foundation.WinGui.Properties;

namespace Fensanix.Foundation.WinGui
{
	/// <summary>
	/// Provides automatically determined icons for buttons based on their localization key.
	/// The association is derived from the <see cref="Resources"/> bitmap property names and
	/// the localization key: a bitmap matches when all of its words occur in the key. Keys with
	/// an explicit mapping use an alias defined in <see cref="s_keyAliases"/>
	/// (e.g. <c>MSG_BUTTON_CHECK_ITEM</c> -&gt; <c>select_item</c>,
	/// <c>MSG_BUTTON_SELECT_CUSTOMER</c> -&gt; <c>select_customer</c>).
	/// </summary>
	/// <remarks>
	/// The association is resolved at runtime so that adding a new <c>MSG_BUTTON_*</c>
	/// constant or a new bitmap resource is picked up automatically, without any need
	/// to update hardcoded lists. Icons living outside the <see cref="Resources"/>
	/// can be registered through <see cref="RegisterAlias"/>.
	/// </remarks>
	public static class ButtonIconCatalog
	{
		/// <summary>Bitmap resource properties never used as automatic icons.</summary>
		private static readonly HashSet<string> s_excludedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			"asterisk",
			"DetailedInfo",
			"error",
			"exclamation",
			"Filter",
			"navigate_minus",
			"navigate_plus",
			"Question"
		};

		/// <summary>
		/// Localization keys which never get an icon although their words
		/// might match a bitmap's name.
		/// </summary>
		private static readonly HashSet<string> s_neverMatch = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			"MSG_BUTTON_OTHER_TASK",
			"MSG_BUTTON_QUANTITY",
			"MSG_BUTTON_BATCH_RECEIVING",
			"MSG_BUTTON_NO_BATCH_RECEIVING"
		};

		/// <summary>
		/// Explicit button background colors for localization keys.
		/// </summary>
		private static readonly Dictionary<string, Color> s_keyBackColors = new Dictionary<string, Color>(StringComparer.OrdinalIgnoreCase)
		{
			{ "MSG_BUTTON_BATCH_RECEIVING", ColorTranslator.FromHtml("#D0F3D7") },
			{ "MSG_BUTTON_NO_BATCH_RECEIVING", ColorTranslator.FromHtml("#FAD1D1") }
		};

		/// <summary>
		/// Words of a key which should match a bitmap's word with a different spelling
		/// (<c>sscc</c>/<c>luid</c>, <c>moveable</c>/<c>movable</c>, ...).
		/// </summary>
		private static readonly Dictionary<string, string[]> s_synonyms = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
		{
			{ "sscc", new[] { "luid" } },
			{ "luid", new[] { "sscc" } },
			{ "print", new[] { "reprint" } },
			{ "reprint", new[] { "print" } },
			{ "movable", new[] { "moveable" } },
			{ "moveable", new[] { "movable" } }
		};

		/// <summary>All candidate bitmap resources with their prepared words.</summary>
		private static readonly Lazy<Entry[]> s_entries = new Lazy<Entry[]>(BuildEntries);

		/// <summary>
		/// Reads the generated resource properties, which are non-public, so NonPublic is in the
		/// flags. Sorting by name fixes which entry wins a tie, because FindMatchingIcon keeps the
		/// first of equally good matches. No bitmap is loaded here; each one is fetched only when
		/// its getter runs.
		/// </summary>
		private static Entry[] BuildEntries()
		{
			// RemoveEmptyEntries matters because an empty word would be a prefix of every key word
			// in AllWordsPresent and would match any key. For example, select_empty_location gives
			// select, empty and location.
			return typeof(Properties.Resources)
				.GetProperties(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public)
				.Where(p => p.PropertyType == typeof(Bitmap) && !s_excludedNames.Contains(p.Name))
				.OrderBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
				.Select(p => new Entry(
					p.Name.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries),
					() => (Image)p.GetValue(null)))
				.ToArray();
		}

		/// <summary>
		/// Explicit mapping from a localization key (whole key, lookup is case insensitive)
		/// to an existing bitmap resource name of <see cref="Resources"/>.
		/// Icons missing from this table are resolved by the key/resource-name match.
		/// </summary>
		private static readonly Dictionary<string, string> s_keyAliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			{ "MSG_BUTTON_CHECK_ITEM", "select_item" },                   // check goods
			{ "MSG_BUTTON_CHECKS", "select_all" },                        // all checks
			{ "MSG_BUTTON_FILTER_STOCK", "Filter" },                      // filter stock
			{ "MSG_BUTTON_LOCATION_IS_EMPTY", "select_empty_location" },
			{ "MSG_BUTTON_PACKING_FINISH", "packing_finish_pallet" },     // filling of a pallet is completed
			{ "MSG_BUTTON_SELECT_CUSTOMER", "select_customer" },
			{ "MSG_BUTTON_CYCLE_COUNT_NO_TASK", "cycle_count_no_task" },  // no cycle count task
			{ "MSG_BUTTON_SELECT_DELIVERY", "select_delivery" },          // select delivery
			{ "MSG_BUTTON_NO_ORDER", "no_order" },
			{ "MSG_BUTTON_NO_LOGISTIC_CARRIER", "no_log_carrier" },
			{ "MSG_BUTTON_OTHER_MOVABLE_LOCATION", "select_movablelocation" },
			{ "MSG_BUTTON_USE_OTHER_MOVEABLE_LOCATION", "select_movablelocation" },
			{ "MSG_BUTTON_NO_MOVEABLE_LOCATION", "no_movable_loc" },
			{ "MSG_BUTTON_SELECT_MOVEABLE_LOCATION", "select_movablelocation" },
			{ "MSG_BUTTON_NO_LABEL", "no_label" },
			{ "MSG_BUTTON_COUNT_ITEMS", "select_item" },
			{ "MSG_BUTTON_COUNT_LOCATION", "select_location" },
			{ "MSG_BUTTON_RETOUR_SALES", "sales_return" },                // create sales return
			{ "MSG_BUTTON_CREATE_NORMAL_SSCC", "new_sscc" },              // new logistic unit
			{ "MSG_BUTTON_NEW_LOGISTIC_UNIT", "new_sscc" },
			{ "MSG_BUTTON_WEIGHING", "weight" },
			{ "MSG_BUTTON_PO_FILTER_AUTO_SELECT_ORDER", "select_delivery" },
			{ "MSG_BUTTON_UNLOAD_MOVABLE_LOCATION_TO_DOCK", "select_dock" },
			{ "MSG_BUTTON_CONTINUOUS_PICKING_FOR_PRODUCTION", "cont_picking_prod" },
			{ "MSG_BUTTON_ENTER_WEIGHT_MANUALLY", "weight" },
			{ "MSG_BUTTON_NEW_LABEL", "new_label" },
			{ "MSG_BUTTON_SELECT_ZONE_TYPE", "select_zone_type" },
			{ "MSG_BUTTON_SHIP_ALL_PICKED_ITEMS", "ship_picked_items" },
			{ "MSG_BUTTON_LOAD_PARTIAL_SSCC", "partial_sscc" },
			{ "MSG_BUTTON_MAKE_NEW_SSCC", "new_sscc" },
			{ "MSG_BUTTON_USE_MASTER_AND_SUB_SSCC", "use_master_use_sub" },
			{ "MSG_BUTTON_PRINT_LOGISTIC_LABEL", "print_sscc_label" },
			{ "MSG_BUTTON_LOAD_ALL_SSCC", "load_all_sscc" },
			{ "MSG_BUTTON_RECEIPT", "receipt" },
			{ "MSG_BUTTON_NO_DELIVERY", "no_order" },
			{ "MSG_BUTTON_PACKING_FINISH_PALLET", "sscc_full" },
			{ "MSG_BUTTON_ADJUST_SSCC", "select_sscc" },
			{ "MSG_BUTTON_CHECK_LOCATION", "select_location" },
			{ "MSG_BUTTON_CHECK_SSCC", "select_sscc" },
			{ "MSG_BUTTON_REPRINT_LOGISTICS_LABEL", "print_sscc_label" },
			{ "MSG_BUTTON_SELECT_RETURN_REQUEST", "sales_return" },
			{ "MSG_BUTTON_COMPONENT_WEIGHING_PRODUCTION", "weight" },
			{ "MSG_BUTTON_DISASSEMBLY", "disassemble" },
			{ "MSG_BUTTON_NO_SERIAL_NUMBER", "no_label" },
			{ "MSG_BUTTON_PRODUCE", "production" },
			{ "MSG_BUTTON_DISASSEMBLE", "disassemble" },
			{ "MSG_BUTTON_CHANGE_LINED_UP_LOCATIONS", "change_line_up_locations" },
			{ "MSG_BUTTON_ADD_ITEMS_TO_USE", "add_new_item" },
			{ "MSG_BUTTON_PRINT_PRODUCT_LABEL", "print_item_label" },
			{ "MSG_BUTTON_END_PRODUCTION_ORDER", "end_production_order" },
			{ "MSG_BUTTON_STOP_PRODUCTION", "stop" },
			{ "MSG_BUTTON_ON_HOLD_PRODUCTION", "pause" },
			{ "MSG_BUTTON_BACK_TO_PRODUCTION_LINE", "back" },
			{ "MSG_BUTTON_PRODUCE_BY_PRODUCTS", "by_products" },
			{ "MSG_BUTTON_DISASSEMBLE_ON_EXISTING_SSCC", "select_sscc" },
			{ "MSG_BUTTON_PRODUCE_ON_EXISTING_SSCC", "select_sscc" },
			{ "MSG_BUTTON_TIME_REGISTRATION_STOP", "stop" },
			{ "MSG_BUTTON_TIME_REGISTRATION_DOWN", "pause" },
			{ "MSG_BUTTON_TIME_REGISTRATION_START", "start" },
			{ "MSG_BUTTON_TIME_REGISTRATION_OVERVIEW", "global_info" },
			{ "MSG_BUTTON_ENTER_ADMIN_PASSWORD", "password" },
			{ "MSG_BUTTON_MAKE_SALES_ORDER", "select_delivery" },
			{ "MSG_BUTTON_ORDER", "select_delivery" },
			{ "MSG_BUTTON_CANCEL_ORDER", "no_order" },
			{ "MSG_BUTTON_ADD_MORE_ITEMS", "add_new_item" },
			{ "MSG_BUTTON_RECEIVE_ITEMS", "receipt" }
		};

		/// <summary>
		/// Static initializers run in declaration order, so this field must stay below
		/// s_keyAliases. Above it, BuildAliasGetters would enumerate null and the type initializer
		/// would fail.
		/// </summary>
		private static readonly Dictionary<string, Func<Image>> s_aliasGetters = BuildAliasGetters();

		/// <summary>
		/// Prepared words of one resource. GluedWords drops the separators so the name can be found
		/// inside a key whose underscores were removed, e.g. movable_location becomes
		/// movablelocation.
		/// </summary>
		private struct Entry
		{
			public readonly string[] Words;
			public readonly string GluedWords;
			public readonly Func<Image> IconGetter;

			public Entry(string[] words, Func<Image> iconGetter)
			{
				Words = words;
				GluedWords = string.Concat(words);
				IconGetter = iconGetter;
			}
		}

		private static Dictionary<string, Func<Image>> BuildAliasGetters()
		{
			Dictionary<string, Func<Image>> getters = new Dictionary<string, Func<Image>>(StringComparer.OrdinalIgnoreCase);
			foreach (KeyValuePair<string, string> aliasPair in s_keyAliases)
			{
				// GetProperty compares the name case-sensitively here, so an alias value must
				// spell the property exactly, although keys are compared ignoring case. An alias
				// whose resource is missing or is not a Bitmap is dropped silently, and its key
				// falls back to word matching. Excluded names such as Filter still work as
				// aliases, because s_excludedNames is not consulted here.
				PropertyInfo property = typeof(Properties.Resources).GetProperty(aliasPair.Value, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public);
				if (property != null && property.PropertyType == typeof(Bitmap))
				{
					// property is declared inside the loop, so each getter captures its own
					// resource.
					getters[aliasPair.Key] = () => (Image)property.GetValue(null);
				}
			}

			return getters;
		}

		/// <summary>
		/// Registers an icon for a localization key from outside the <see cref="Resources"/>;
		/// takes precedence over the resource name matching.
		/// </summary>
		/// <param name="localizationKey">Localization key of the button.</param>
		/// <param name="iconGetter">Icon provider, evaluated when an icon is applied.</param>
		public static void RegisterAlias(string localizationKey, Func<Image> iconGetter)
		{
			// Replaces any table alias for the same key. A key in s_neverMatch still gets no icon,
			// because FindMatchingIcon checks that set first.
			s_aliasGetters[localizationKey] = iconGetter;
		}

		/// <summary>
		/// Returns an icon for the given localization key, or <c>null</c> if there is no
		/// matching bitmap resource.
		/// </summary>
		/// <param name="localizationKey">Localization key of the button.</param>
		internal static Image FindMatchingIcon(string localizationKey)
		{
			// TryGetValue on s_aliasGetters throws for a null key, so this guard must stay ahead
			// of it.
			if (string.IsNullOrEmpty(localizationKey))
			{
				return null;
			}

			if (s_neverMatch.Contains(localizationKey))
			{
				return null;
			}

			Func<Image> aliasGetter;
			if (s_aliasGetters.TryGetValue(localizationKey, out aliasGetter))
			{
				return aliasGetter();
			}

			// MSG and BUTTON stay in the set and take part in matching like any other key word.
			HashSet<string> keyWords = new HashSet<string>(localizationKey.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries), StringComparer.OrdinalIgnoreCase);
			// MSG_BUTTON_SELECT_MOVEABLE_LOCATION becomes MSGBUTTONSELECTMOVEABLELOCATION.
			string gluedKey = localizationKey.Replace("_", "");

			// a resource name written without separators may occur anywhere in the key,
			// but only multi-word names are matched that way here
			Entry? matchingEntry = null;
			foreach (Entry entry in s_entries.Value)
			{
				// Single-word names are matched here only word by word; their substring test
				// happens in the fallback below. A tie in word count keeps the alphabetically
				// first name, because the comparison is strict.
				if (AllWordsPresent(entry.Words, keyWords) || (entry.Words.Length > 1 && gluedKey.IndexOf(entry.GluedWords, StringComparison.OrdinalIgnoreCase) >= 0))
				{
					// the most specific icon wins
					if (matchingEntry == null || entry.Words.Length > matchingEntry.Value.Words.Length)
					{
						matchingEntry = entry;
					}
				}
			}

			if (matchingEntry != null)
			{
				return matchingEntry.Value.IconGetter();
			}

			// fall back to a single-word resource name contained anywhere in the key; the longest one wins
			Entry? matchingSingleWordEntry = null;
			// Only reached when nothing matched above. Example: a key word RESTART contains the
			// single-word name start, which the word test rejects because neither word is a prefix
			// of the other. Equal lengths keep the alphabetically first name.
			foreach (Entry entry in s_entries.Value)
			{
				if (entry.Words.Length == 1 && gluedKey.IndexOf(entry.GluedWords, StringComparison.OrdinalIgnoreCase) >= 0)
				{
					if (matchingSingleWordEntry == null || entry.GluedWords.Length > matchingSingleWordEntry.Value.GluedWords.Length)
					{
						matchingSingleWordEntry = entry;
					}
				}
			}

			return matchingSingleWordEntry?.IconGetter();
		}

		/// <summary>
		/// Returns <c>true</c> when a <c>MSG_BUTTON_*</c> key deliberately has no icon,
		/// i.e. <see cref="FindMatchingIcon"/> would not guess one.
		/// </summary>
		/// <param name="localizationKey">Localization key of the button.</param>
		internal static bool ShouldNeverHaveIcon(string localizationKey)
		{
			// Reports only membership in s_neverMatch; a key that simply matches no resource still
			// returns false.
			return !string.IsNullOrEmpty(localizationKey) && s_neverMatch.Contains(localizationKey);
		}

		/// <summary>
		/// Returns the explicit background color of the given localization key, if there is one.
		/// </summary>
		/// <param name="localizationKey">Localization key of the button.</param>
		/// <param name="backColor">The background color, or the default color if there is none.</param>
		internal static bool TryGetBackColor(string localizationKey, out Color backColor)
		{
			// The dictionary lookup throws on a null key. Null and empty keys therefore return
			// false with default(Color), which is Color.Empty.
			if (string.IsNullOrEmpty(localizationKey))
			{
				backColor = default(Color);
				return false;
			}

			return s_keyBackColors.TryGetValue(localizationKey, out backColor);
		}

		/// <summary>
		/// Returns <c>true</c> when every word of the bitmap resource is a word of the key,
		/// has a synonym in the key or is a prefix of a key word or vice versa
		/// (<c>navigate_left</c> ~ <c>MSG_BUTTON_NAV_EDGE_LEFT</c>).
		/// </summary>
		private static bool AllWordsPresent(string[] words, HashSet<string> keyWords)
		{
			foreach (string word in words)
			{
				if (keyWords.Contains(word))
				{
					continue;
				}

				string[] synonyms;
				// Synonyms are looked up by the resource word, so each pair needs an entry in both
				// directions to work whichever spelling the resource uses.
				if (s_synonyms.TryGetValue(word, out synonyms) && synonyms.Any(keyWords.Contains))
				{
					continue;
				}

				// Prefixes count both ways, so short words match widely. The resource word no
				// accepts the key words NORMAL or NOTE, and the key word NAV accepts the resource
				// word navigate.
				if (keyWords.Any(keyWord => keyWord.StartsWith(word, StringComparison.OrdinalIgnoreCase) || word.StartsWith(keyWord, StringComparison.OrdinalIgnoreCase)))
				{
					continue;
				}

				return false;
			}

			return true;
		}
	}
}
