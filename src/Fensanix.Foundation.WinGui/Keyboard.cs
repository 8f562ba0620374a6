using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Win32;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.WinGui
{
	/// <summary>
	/// On-screen keyboard. It picks a layout from KeyMappings by state and sends presses as
	/// synthesized input.
	/// </summary>
	public class Keyboard : UserControl
	{
		private const int WM_KEYDOWN = 0x0100;
		private const int WM_KEYUP = 0x0101;
		private const int WM_CHAR = 0x0102;

		// member variables...
		private KeyboardStates m_state;
		private IDictionary<KeyboardStates, IDictionary<int, KeyBehavior>> m_keyMappings = new TordeniaDictionary<KeyboardStates, IDictionary<int, KeyBehavior>>();
		private IDictionary<int, KeyBehavior> m_currentKeyMapping;
		private IContainer components;

		// constructors...
		public Keyboard()
		{
			InitializeComponent();
		}

		// methods...
		protected override void OnLoad(EventArgs e)
		{
			// Wires the buttons present at load, at any depth. Buttons added later are not wired.
			HookupChildControls(this);

			// Windows' table puts a key whose cell a wider key before it in its row already covers into the
			// next free cell of that row, where the designer shows it; Mono's lays such a key out nowhere and
			// leaves it at its designer location, under other keys. There each key is given that cell.
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
			{
				foreach (TableLayoutPanel table in Controls.OfType<TableLayoutPanel>())
				{
					foreach (IGrouping<int, Control> row in table.Controls.Cast<Control>().GroupBy(key => table.GetRow(key)))
					{
						int nextColumn = 0;
						foreach (Control key in row.OrderBy(key => table.GetColumn(key)).ToList())
						{
							table.SetColumn(key, Math.Max(table.GetColumn(key), nextColumn));
							nextColumn = table.GetColumn(key) + table.GetColumnSpan(key);
						}
					}
				}
			}

			// KeyMappings must be filled before load, or every button starts blank.
			SetState(KeyboardStates.None);

			base.OnLoad(e);
		}

		private void HookupChildControls(Control parentControl)
		{
			foreach (Control control in parentControl.Controls)
			{
				HookupChildControls(control);

				KeyboardButton button = control as KeyboardButton;
				if (button != null)
				{
					button.Click += delegate(object sender, EventArgs eventArgs)
					{
						ProcessKeyStroke(((KeyboardButton) sender).KeyCode);
					};
				}
			}
		}
		
		/// <summary>
		/// Keys are states with CapsLock folded into Shift, so no entry is needed for CapsLock.
		/// </summary>
		protected internal IDictionary<KeyboardStates, IDictionary<int, KeyBehavior>> KeyMappings
		{
			get { return m_keyMappings; }
		}

		public KeyboardStates State
		{
			get { return m_state; }
		}

		private void ProcessKeyStroke(int keyCode)
		{
			KeyBehavior behavior = TryFindBehavior(keyCode);
			if (behavior == null)
			{
				return;
			}

			// A modifier only toggles state and sends nothing. A virtual key is sent and leaves
			// the modifiers as they are.
			if (behavior.StateModifier != null)
			{
				ProcessStateModifier(behavior.StateModifier.Value);
				return;
			}

			if (behavior.Character != null)
			{
				ProcessCharacter(behavior.Character.Value);
				// Shift, Control and SpecialCharacters last for one character. CapsLock stays
				// until pressed again.
				ClearOneShotStateModifiers();
				return;
			}

			if (behavior.VirtualKeyCode != null)
			{
				ProcessVirtualKeyCode(behavior.VirtualKeyCode.Value);
			}
		}

		private void ClearOneShotStateModifiers()
		{
			KeyboardStates state = m_state;
			state &= ~KeyboardStates.SpecialCharacters;
			state &= ~KeyboardStates.Shift;
			state &= ~KeyboardStates.Control;

			SetState(state);
		}

		private void ProcessStateModifier(KeyboardStates state)
		{
			KeyboardStates currentState = m_state;
			// XOR toggles the flag. For example, None ^ Shift gives Shift, and pressing Shift
			// again gives None.
			KeyboardStates newState = currentState ^ state;
			SetState(newState);
		}

		private void ProcessCharacter(char character)
		{
			// With the Unicode flag and wVk 0, the character is sent as-is whatever input layout
			// is active.
			SendKeyboardInput(new KEYBDINPUT() { wVk = 0, wScan = character, dwFlags = (uint)KEYEVENTF.UNICODE });
		}

		private void ProcessVirtualKeyCode(int keyCode)
		{
			SendKeyboardInput(new KEYBDINPUT() { wVk = (ushort)keyCode, wScan = 0, dwFlags = 0 });
			// The key-up input releases the key again.
			SendKeyboardInput(new KEYBDINPUT() { wVk = (ushort)keyCode, wScan = 0, dwFlags = (uint)KEYEVENTF.KEYUP });
		}

		private void SendKeyboardInput(KEYBDINPUT keybdInput)
		{
			// user32's SendInput stands only on Windows; elsewhere (Mono) the key goes to the focused
			// control as the messages Windows makes of it.
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
			{
				SendKeyMessages(keybdInput);
				return;
			}
			// The INPUT layout differs by process bitness, and the size passed must match the
			// array element type.
			if (RuntimeHelperDesktop.IsX64())
			{
				SendKeyboardInputx64(keybdInput);
			}
			else
			{
				INPUT input = new INPUT();
				input.type = (uint)InputType.Keyboard;
				input.ki = keybdInput;

				NativeMethods.SendInput(1, new INPUT[] { input }, Marshal.SizeOf(typeof(INPUT)));
			}
		}

		/// <summary>
		/// A character goes as WM_CHAR. A virtual key goes as key down, then, unless the control took it
		/// as a dialog key, its character where it has one (Back, Tab, Enter and Escape are their own
		/// control characters), then key up.
		/// </summary>
		private void SendKeyMessages(KEYBDINPUT keybdInput)
		{
			// A virtual key's key up goes out below with its key down.
			if ((keybdInput.dwFlags & (uint)KEYEVENTF.KEYUP) != 0)
			{
				return;
			}

			Control control = FindForm();
			while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null)
			{
				control = ((ContainerControl)control).ActiveControl;
			}

			if (control == null)
			{
				return;
			}

			// On Windows a touch on the keyboard activates its window, which gives that control the focus again;
			// under X without a window manager the window is not activated (e.g. after a box of its own closed),
			// and the control, which takes the keys, would not report the focus its screens ask for.
			if (!control.Focused)
			{
				control.Focus();
			}

			if (keybdInput.wVk == 0)
			{
				SendKeyMessage(control, WM_CHAR, keybdInput.wScan);
				return;
			}

			if (SendKeyMessage(control, WM_KEYDOWN, keybdInput.wVk) && keybdInput.wVk < 32)
			{
				SendKeyMessage(control, WM_CHAR, keybdInput.wVk);
			}
			SendKeyMessage(control, WM_KEYUP, keybdInput.wVk);
		}

		/// <summary>
		/// Hands the message to the control as the message loop does; false when the control took it
		/// before its window procedure (a dialog key).
		/// </summary>
		private static bool SendKeyMessage(Control control, int msg, int wParam)
		{
			Message message = Message.Create(control.Handle, msg, (IntPtr)wParam, IntPtr.Zero);
			if (control.PreProcessControlMessage(ref message) == PreProcessControlState.MessageProcessed)
			{
				return false;
			}

			control.WindowTarget.OnMessage(ref message);
			return true;
		}

		private static void SendKeyboardInputx64(KEYBDINPUT keybdInput)
		{
			INPUTx64 input = new INPUTx64();
			input.type = (uint) InputType.Keyboard;
			input.ki = keybdInput;

			NativeMethods.SendInput(1, new INPUTx64[] { input }, Marshal.SizeOf(typeof(INPUTx64)));
		}

		private void SetState(KeyboardStates state)
		{
			m_state = state;
			KeyboardStates keyMappingState = m_state;

			// Shift, CapsLock or both all pick the shift layout. For example, Shift|CapsLock maps
			// to Shift, not back to normal.
			bool shiftActive = ((m_state & KeyboardStates.Shift) != 0) || ((m_state & KeyboardStates.CapsLock) != 0);

			keyMappingState &= ~KeyboardStates.Shift;
			keyMappingState &= ~KeyboardStates.CapsLock;

			if (shiftActive == true)
			{
				keyMappingState |= KeyboardStates.Shift;
			}

			// With no mapping for the state, every button goes blank and presses are ignored.
			if (m_keyMappings.TryGetValue(keyMappingState, out m_currentKeyMapping) == false)
			{
				m_currentKeyMapping = null;
			}

			UpdateKeyboardButtons();
		}

		private void UpdateKeyboardButtons()
		{
			UpdateChildKeyboardButtons(this);
		}

		private void UpdateChildKeyboardButtons(Control parentControl)
		{
			foreach (Control control in parentControl.Controls)
			{
				UpdateChildKeyboardButtons(control);
				
				KeyboardButton button = control as KeyboardButton;
				if (button != null)
				{
					KeyBehavior behavior = TryFindBehavior(button.KeyCode);
					if (behavior == null)
					{
						button.Text = string.Empty;
						continue;
					}

					button.Text = behavior.DisplayText;

					if (behavior.StateModifier != null)
					{
						// Both Shift buttons, 44 and 57, share one flag, so they light together.
						if ((behavior.StateModifier.Value & m_state) != 0)
						{
							button.Highlighted = true;
						}
						else
						{
							button.Highlighted = false;
						}
					}
				}
			}
		}

		private KeyBehavior TryFindBehavior(int keyCode)
		{
			KeyBehavior behavior = null;
			if (m_currentKeyMapping != null)
			{
				m_currentKeyMapping.TryGetValue(keyCode, out behavior);
			}

			return behavior;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		}
	}
}
