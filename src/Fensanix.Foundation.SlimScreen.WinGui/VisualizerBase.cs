using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Fensanix.Foundation.SlimScreen.WinGui
{
    /// <summary>
    /// Base control of the row visualizers that a DataGridControlRowRenderer creates for each row of
    /// a screen's list. The visualizer builds its controls in Init, which the constructor calls, and
    /// refreshes its labels in LoadLabelText whenever one of its values is set.
    /// The grid selects a row from the MouseDown of its visualizer, so a MouseDown or Click on any
    /// control inside the visualizer is raised as the visualizer's own, except for the controls a
    /// derived visualizer puts in the two exclusion lists.
    /// </summary>
    public class VisualizerBase : UserControl
    {
        protected List<Control> m_listOfControlsNotThrowingMouseDown = new List<Control>();
        protected List<Control> m_listOfControlsNotThrowingClick = new List<Control>();

        public VisualizerBase()
        {
            Init();
        }

        /// <summary>
        /// Called in the constructor; builds the controls of the visualizer.
        /// </summary>
        protected virtual void Init()
        {
        }

        /// <summary>
        /// Loads the label texts from the values set on the visualizer.
        /// </summary>
        protected virtual void LoadLabelText()
        {
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            HookChild(e.Control);
        }

        private void HookChild(Control control)
        {
            control.MouseDown += Child_MouseDown;
            control.Click += Child_Click;
            control.ControlAdded += (sender, e) => HookChild(e.Control);
            foreach (Control child in control.Controls)
            {
                HookChild(child);
            }
        }

        private void Child_MouseDown(object sender, MouseEventArgs e)
        {
            Control control = (Control)sender;
            if (m_listOfControlsNotThrowingMouseDown.Contains(control))
            {
                return;
            }
            // The location is given relative to the visualizer.
            Point location = PointToClient(control.PointToScreen(e.Location));
            OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, location.X, location.Y, e.Delta));
        }

        private void Child_Click(object sender, System.EventArgs e)
        {
            if (m_listOfControlsNotThrowingClick.Contains((Control)sender))
            {
                return;
            }
            OnClick(e);
        }
    }
}
