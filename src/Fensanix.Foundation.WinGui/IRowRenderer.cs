/*
 * A renderer bound to a grid row that raises mouse clicks.
 */
using System;
using System.Windows.Forms;

namespace Fensanix.Foundation.WinGui
{
    public interface IRowRenderer
    {
        event EventHandler<RowRendererEventArgs> RowRendererMouseClick;

        DataGridViewRow DataGridViewRow { set; }
    }
}
