/*
 * Holds what one on-screen key does and what it shows. Each public constructor fills exactly one
 * of StateModifier, Character or VirtualKeyCode, and Keyboard.ProcessKeyStroke tests them in that
 * order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Fensanix.Foundation.WinGui
{
	public class KeyBehavior
	{
		private Nullable<KeyboardStates> m_stateModifier;
		private Nullable<char> m_character;
		private string m_displayText;
		private Nullable<int> m_virtualKeyCode;

		/// <summary>
		/// The key's own character becomes its label, so 'q' shows "q".
		/// </summary>
		public KeyBehavior(char character) : this(null, character, null, character.ToString())
		{
		}

		/// <summary>
		/// A char literal with a string, such as ('\r', "ENTR"), binds to this overload and not to
		/// the int one.
		/// </summary>
		public KeyBehavior(char character, string displaytext) : this(null, character, null, displaytext)
		{
		}

		public KeyBehavior(KeyboardStates stateModifier, string displaytext) : this(stateModifier, null, null, displaytext)
		{
		}

		/// <summary>
		/// Callers cast a Keys value to int, e.g. (int)Keys.Tab, to reach this overload.
		/// </summary>
		public KeyBehavior(int virtualKeyCode, string displaytext) : this(null, null, virtualKeyCode, displaytext)
		{
		}

		private KeyBehavior(Nullable<KeyboardStates> stateModifier, Nullable<char> character, Nullable<int> virtualKeyCode, string displaytext)
		{
			m_stateModifier = stateModifier;
			m_character = character;
			m_virtualKeyCode = virtualKeyCode;
			m_displayText = displaytext;
		}

		public Nullable<int> VirtualKeyCode
		{
			get { return m_virtualKeyCode; }
		}

		public string DisplayText
		{
			get { return m_displayText; }
		}

		public Nullable<char> Character
		{
			get { return m_character; }
		}

		public Nullable<KeyboardStates> StateModifier
		{
			get { return m_stateModifier; }
		}
	}
}
