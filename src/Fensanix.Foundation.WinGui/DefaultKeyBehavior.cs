/*
 * Supplies ready-made key maps for the on-screen Keyboard: each dictionary maps a
 * KeyboardButton.KeyCode to the KeyBehavior that Keyboard.TryFindBehavior looks up, either to draw
 * a button's text or to act on a press. Every map is built on first read of its property, kept in
 * a static field, and the same instance is returned on each later read. The two qwerty maps differ
 * only in their layout keys; AddImmutableBehaviors gives both the same modifier, navigation and
 * Enter keys. The numeric map is separate and has no modifier keys.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;

using Fensanix.Foundation.Collections;

using Keys = System.Windows.Forms.Keys; // this just for easier recerence to keys

namespace Fensanix.Foundation.WinGui
{
	public static class DefaultKeyBehavior
	{
		/// <summary>
		/// Each field stays null until its property is first read.
		/// </summary>
		private static IDictionary<int, KeyBehavior> s_qwertyNormal;
		private static IDictionary<int, KeyBehavior> s_qwertyShift;
		private static IDictionary<int, KeyBehavior> s_numericNormal;

		/// <summary>
		/// Unshifted layout. Keyboard.SetState only strips Shift and CapsLock from the state before
		/// its lookup, so a map stored under KeyboardStates.None in Keyboard.KeyMappings is used
		/// when no modifier is active.
		/// </summary>
		public static IDictionary<int, KeyBehavior> QwertyNormal
		{
			get
			{
				if (s_qwertyNormal == null)
				{
					TordeniaDictionary<int, KeyBehavior> mapping = new TordeniaDictionary<int, KeyBehavior>();

					mapping.Add(1, new KeyBehavior('`'));
					mapping.Add(2, new KeyBehavior('1'));
					mapping.Add(3, new KeyBehavior('2'));
					mapping.Add(4, new KeyBehavior('3'));
					mapping.Add(5, new KeyBehavior('4'));
					mapping.Add(6, new KeyBehavior('5'));
					mapping.Add(7, new KeyBehavior('6'));
					mapping.Add(8, new KeyBehavior('7'));
					mapping.Add(9, new KeyBehavior('8'));
					mapping.Add(10, new KeyBehavior('9'));
					mapping.Add(11, new KeyBehavior('0'));
					mapping.Add(12, new KeyBehavior('-'));
					mapping.Add(13, new KeyBehavior('='));

					// Code 15 is Back here and Delete in the shifted map, so holding Shift turns
					// the same button into a delete key.
					mapping.Add(15, new KeyBehavior((int)Keys.Back, "<?")); // backspace

					mapping.Add(17, new KeyBehavior('q'));
					mapping.Add(18, new KeyBehavior('w'));
					mapping.Add(19, new KeyBehavior('e'));
					mapping.Add(20, new KeyBehavior('r'));
					mapping.Add(21, new KeyBehavior('t'));
					mapping.Add(22, new KeyBehavior('y'));
					mapping.Add(23, new KeyBehavior('u'));
					mapping.Add(24, new KeyBehavior('i'));
					mapping.Add(25, new KeyBehavior('o'));
					mapping.Add(26, new KeyBehavior('p'));
					mapping.Add(27, new KeyBehavior('['));
					mapping.Add(28, new KeyBehavior(']'));
					mapping.Add(29, new KeyBehavior('\\'));

					mapping.Add(31, new KeyBehavior('a'));
					mapping.Add(32, new KeyBehavior('s'));
					mapping.Add(33, new KeyBehavior('d'));
					mapping.Add(34, new KeyBehavior('f'));
					mapping.Add(35, new KeyBehavior('g'));
					mapping.Add(36, new KeyBehavior('h'));
					mapping.Add(37, new KeyBehavior('j'));
					mapping.Add(38, new KeyBehavior('k'));
					mapping.Add(39, new KeyBehavior('l'));
					mapping.Add(40, new KeyBehavior(';'));
					mapping.Add(41, new KeyBehavior('\''));

					mapping.Add(46, new KeyBehavior('z'));
					mapping.Add(47, new KeyBehavior('x'));
					mapping.Add(48, new KeyBehavior('c'));
					mapping.Add(49, new KeyBehavior('v'));
					mapping.Add(50, new KeyBehavior('b'));
					mapping.Add(51, new KeyBehavior('n'));
					mapping.Add(52, new KeyBehavior('m'));
					mapping.Add(53, new KeyBehavior(','));
					mapping.Add(54, new KeyBehavior('.'));
					mapping.Add(55, new KeyBehavior('/'));
					// The shared codes added here do not overlap any code added above, so the two
					// sets can be merged into one dictionary.
					AddImmutableBehaviors(mapping);

					s_qwertyNormal = mapping;
				}

				return s_qwertyNormal;
			}
		}

		/// <summary>
		/// Shifted layout, with the same codes as QwertyNormal. Keyboard.SetState selects its Shift
		/// entry for both Shift and CapsLock, so caps lock also gives the shifted digit-row
		/// symbols.
		/// </summary>
		public static IDictionary<int, KeyBehavior> QwertyShift
		{
			get
			{
				if (s_qwertyShift == null)
				{
					TordeniaDictionary<int, KeyBehavior> mapping = new TordeniaDictionary<int, KeyBehavior>();

					mapping.Add(1, new KeyBehavior('~'));
					mapping.Add(2, new KeyBehavior('!'));
					mapping.Add(3, new KeyBehavior('@'));
					mapping.Add(4, new KeyBehavior('#'));
					mapping.Add(5, new KeyBehavior('$'));
					mapping.Add(6, new KeyBehavior('%'));
					mapping.Add(7, new KeyBehavior('^'));
					// A Windows Forms button treats a single '&' as a mnemonic prefix; "&&" makes
					// the key show a literal ampersand, while the character sent is still '&'.
					mapping.Add(8, new KeyBehavior('&', displaytext: "&&"));
					mapping.Add(9, new KeyBehavior('*'));
					mapping.Add(10, new KeyBehavior('('));
					mapping.Add(11, new KeyBehavior(')'));
					mapping.Add(12, new KeyBehavior('_'));
					mapping.Add(13, new KeyBehavior('+'));

					// Delete has no character, so it goes through the int constructor and is sent
					// as a virtual key press and release.
					mapping.Add(15, new KeyBehavior((int)Keys.Delete, "Del"));

					mapping.Add(17, new KeyBehavior('Q'));
					mapping.Add(18, new KeyBehavior('W'));
					mapping.Add(19, new KeyBehavior('E'));
					mapping.Add(20, new KeyBehavior('R'));
					mapping.Add(21, new KeyBehavior('T'));
					mapping.Add(22, new KeyBehavior('Y'));
					mapping.Add(23, new KeyBehavior('U'));
					mapping.Add(24, new KeyBehavior('I'));
					mapping.Add(25, new KeyBehavior('O'));
					mapping.Add(26, new KeyBehavior('P'));
					mapping.Add(27, new KeyBehavior('{'));
					mapping.Add(28, new KeyBehavior('}'));
					mapping.Add(29, new KeyBehavior('|'));

					mapping.Add(31, new KeyBehavior('A'));
					mapping.Add(32, new KeyBehavior('S'));
					mapping.Add(33, new KeyBehavior('D'));
					mapping.Add(34, new KeyBehavior('F'));
					mapping.Add(35, new KeyBehavior('G'));
					mapping.Add(36, new KeyBehavior('H'));
					mapping.Add(37, new KeyBehavior('J'));
					mapping.Add(38, new KeyBehavior('K'));
					mapping.Add(39, new KeyBehavior('L'));
					mapping.Add(40, new KeyBehavior(':'));
					mapping.Add(41, new KeyBehavior('"'));

					mapping.Add(46, new KeyBehavior('Z'));
					mapping.Add(47, new KeyBehavior('X'));
					mapping.Add(48, new KeyBehavior('C'));
					mapping.Add(49, new KeyBehavior('V'));
					mapping.Add(50, new KeyBehavior('B'));
					mapping.Add(51, new KeyBehavior('N'));
					mapping.Add(52, new KeyBehavior('M'));
					mapping.Add(53, new KeyBehavior('<'));
					mapping.Add(54, new KeyBehavior('>'));
					mapping.Add(55, new KeyBehavior('?'));
					AddImmutableBehaviors(mapping);

					s_qwertyShift = mapping;
				}

				return s_qwertyShift;
			}
		}

		/// <summary>
		/// Entries shared by both qwerty maps. The four modifier entries carry a KeyboardStates
		/// flag, which Keyboard.ProcessStateModifier XORs into its state, so each press toggles it.
		/// Enter, space and '\r' keys are characters and clear the one-shot modifiers after
		/// sending; Tab, arrows and Escape are virtual keys and leave them set.
		/// </summary>
		private static void AddImmutableBehaviors(IDictionary<int, KeyBehavior> behaviors)
		{
			behaviors.Add(-1, new KeyBehavior(KeyboardStates.SpecialCharacters, "áü"));    // áü
			behaviors.Add(16, new KeyBehavior((int)Keys.Tab, "Tab"));                      // tab
			behaviors.Add(30, new KeyBehavior(KeyboardStates.CapsLock, "CAP"));            // "CapsLock"
			behaviors.Add(44, new KeyBehavior(KeyboardStates.Shift, "Shift"));             // "Shift"
			behaviors.Add(56, new KeyBehavior('\r', "ENTR"));
			// An empty display text leaves this button blank while it still sends '\r'.
			behaviors.Add(560, new KeyBehavior('\r', ""));                                 // hidden enter numeric keypad
			behaviors.Add(57, new KeyBehavior(KeyboardStates.Shift, "Shift"));
			behaviors.Add(58, new KeyBehavior(KeyboardStates.Control, "Ctl"));
			behaviors.Add(61, new KeyBehavior(' ', displaytext: ""));
			behaviors.Add(79, new KeyBehavior((int)Keys.Left, "‹"));
			behaviors.Add(83, new KeyBehavior((int)Keys.Up, "^"));
			behaviors.Add(84, new KeyBehavior((int)Keys.Down, "¡"));
			behaviors.Add(89, new KeyBehavior((int)Keys.Right, "›"));
			behaviors.Add(108, new KeyBehavior('\r', "ENTR"));                   // enter key
			behaviors.Add(110, new KeyBehavior((int)Keys.Escape, "Esc"));        // esc
		}

		/// <summary>
		/// Keypad map. Nearly every entry uses a virtual key code, so Keyboard sends a key down and
		/// key up rather than a Unicode character, and no entry changes the keyboard state.
		/// </summary>
		public static IDictionary<int, KeyBehavior> NumericNormal
		{
			get
			{
				if (s_numericNormal == null)
				{
					// The separator is read only once, when the map is first built; a later change
					// of CurrentUICulture does not change the cached map.
					string decimalSeparator = CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator;

					TordeniaDictionary<int, KeyBehavior> mapping = new TordeniaDictionary<int, KeyBehavior>();
					mapping.Add(1, new KeyBehavior((int)Keys.NumPad0, "0"));
					// For a culture whose separator is "," the key sends Oemcomma and shows ",";
					// for "." it sends Keys.Decimal and shows ".". Any other separator also gets
					// Keys.Decimal but shows its own text.
					mapping.Add(2, new KeyBehavior((decimalSeparator == ",") ? (int)Keys.Oemcomma : (int)Keys.Decimal, decimalSeparator));
					mapping.Add(3, new KeyBehavior((int)Keys.NumPad1, "1"));
					mapping.Add(4, new KeyBehavior((int)Keys.NumPad2, "2"));
					mapping.Add(5, new KeyBehavior((int)Keys.NumPad3, "3"));
					mapping.Add(6, new KeyBehavior((int)Keys.NumPad4, "4"));
					mapping.Add(7, new KeyBehavior((int)Keys.NumPad5, "5"));
					mapping.Add(8, new KeyBehavior((int)Keys.NumPad6, "6"));
					mapping.Add(9, new KeyBehavior((int)Keys.NumPad7, "7"));
					mapping.Add(10, new KeyBehavior((int)Keys.NumPad8, "8"));
					mapping.Add(11, new KeyBehavior((int)Keys.NumPad9, "9"));
					mapping.Add(12, new KeyBehavior((int)Keys.Divide, "/"));
					mapping.Add(13, new KeyBehavior((int)Keys.Multiply, "*"));
					mapping.Add(14, new KeyBehavior((int)Keys.Subtract, "-"));
					mapping.Add(15, new KeyBehavior((int)Keys.Add, "+"));
					mapping.Add(16, new KeyBehavior((int)Keys.Back, "<?"));
					// Unlike the qwerty maps, which send the character '\r', this Enter goes out
					// as the Enter virtual key.
					mapping.Add(17, new KeyBehavior((int)Keys.Enter, "ENTR"));           // Numeric keypad enter
					s_numericNormal = mapping;
				}

				return s_numericNormal;
			}
		}
	}
}
