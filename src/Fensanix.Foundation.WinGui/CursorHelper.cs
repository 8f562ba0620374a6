/*
 * Switches the mouse cursor for a scope and restores it on Dispose. Construction pushes
 * Cursor.Current onto a static stack shared by all instances, under a lock, and can also swap a
 * form's Cursor; Dispose pops the stack and restores both, so nested helpers must be disposed in
 * reverse order of creation.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Fensanix.Foundation.WinGui
{
    public class CursorHelper : IDisposable
    {
        private static Stack<Cursor> cursorStack = new Stack<Cursor>(5);

        private Form m_form;
        private Cursor m_formCursor;

        public CursorHelper(Cursor cursorToShow, Form form)
        {
            lock (cursorStack)
            {
                Cursor current = Cursor.Current;
                Cursor.Current = cursorToShow;
                cursorStack.Push(current);
            }
            if (form != null)
            {
                m_form = form;
                m_formCursor = m_form.Cursor;
                m_form.Cursor = cursorToShow;
            }
        }

        public CursorHelper(Cursor cursorToShow) : this(cursorToShow, null) { }

        public void Dispose()
        {
            lock (cursorStack)
            {
                // With an empty stack, Dispose leaves Cursor.Current as it is.
                if (cursorStack.Count > 0)
                {
                    Cursor.Current = cursorStack.Pop();
                }
            }
            if (m_form != null)
            {
                m_form.Cursor = m_formCursor;
            }
        }

        public static CursorHelper Wait()
        {
            return new CursorHelper(Cursors.WaitCursor);
        }
    }
}
