using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.Sbo;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI.Forms
{
    public partial class TaskExecutionDialog : Fensanix.Foundation.WinGui.Sbo.Form
    {
        /// <summary>
        /// Progress state of a task.
        /// </summary>
        public enum Progress
        {
            /// <summary>
            /// TaskCallback maps each state to state image 0, 1 or 2 of imglTasks by name, so
            /// reordering these members does not change which image is shown.
            /// </summary>
            Busy,
            Succeeded,
            Failed
        };
        /// <summary>
        /// A type of callback delegate for progress.
        /// </summary>
        /// <param name="task">
        /// The task.
        /// </param>
        /// <param name="progressText">
        /// The progress text.
        /// </param>
        /// <param name="progress">
        /// The progress.
        /// </param>
        /// <param name="info">
        /// The info.
        /// </param>
        public delegate void CallbackProgress(Task task, string progressText, Progress progress, string info);
        /// <summary>
        /// Task description.
        /// </summary>
        public class Task
        {
            /// <summary>
            /// The handler runs on the UI thread from the timer tick. It may call the callback
            /// several times before it returns.
            /// </summary>
            public delegate void ExecuteDelegate(Task task, CallbackProgress callback);
            public event ExecuteDelegate OnExecute;

            /// <summary>
            /// Gets or sets the custom data connected to task.
            /// </summary>
            public object Data { get; set; }
            /// <summary>
            /// Gets or sets the description of task.
            /// </summary>
            public string Descr { get; set; }
            /// <summary>
            /// Gets or sets the group key for visual group construction.
            /// </summary>
            public string GroupKey { get; set; }
            /// <summary>
            /// Gets or sets the group descr for visual group construction.
            /// </summary>
            public string GroupDescr { get; set; }
            /// <summary>
            /// Gets or sets the custom data for executer of task.
            /// </summary>
            public object ExecuterData { get; set; }

            /// <summary>
            /// Makes processing.
            /// </summary>
            /// <param name="callback">
            /// The callback.
            /// </param>
            public void Execute(CallbackProgress callback)
            {
                // A task with no handler is reported as Succeeded, with no progress or info text.
                if (this.OnExecute != null)
                {
                    this.OnExecute(this, callback);
                }
                else
                {
                    callback(this, null, Progress.Succeeded, null);
                }
            }
        }

        /// <summary>
        /// Gets or sets m next task idx.
        /// </summary>
        private int m_nextTaskIdx = 0;
        /// <summary>
        /// Gets or sets list of tasks.
        /// </summary>
        private IList<Task> m_tasks = null;
        /// <summary>
        /// Gets or sets lock.
        /// </summary>
        private LockCounter m_lock = new LockCounter();

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskExecutionDialog"/> class.
        /// </summary>
        public TaskExecutionDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Execute tasks in dialog.
        /// </summary>
        /// <param name="owner">
        /// The owner's handle window.
        /// </param>
        /// <param name="title">
        /// The dialog title.
        /// </param>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        /// <returns>
        /// A value indicating if tasks are successfuly executed.
        /// </returns>
        public bool Execute(IWin32Window owner, string title, IList<Task> tasks)
        {
            this.lblTitle.Text = title;
            // The list is kept by reference and read by index on every tick, so it must not change
            // while the dialog is open.
            this.m_tasks = tasks;
            this.m_nextTaskIdx = 0;

            foreach (Task task in this.m_tasks) /* fill tasks into the list */
            {
                // Tasks without a description get no row, but they still run on the timer. Their
                // callbacks are ignored because ExecuterData holds no row.
                if (task.Descr != null)
                {
                    ListViewItem item = this.lvTasks.Items.Add(task.Descr, -1);

                    // The two empty sub-items create indexes 1 (progress) and 2 (info).
                    // TaskCallback and the tooltip write to these by index.
                    item.SubItems.Add((string)null);
                    item.SubItems.Add((string)null);

                    if (task.GroupKey != null)
                    {
                        // A group is created the first time its key is seen. Later tasks with the
                        // same key join it, so groups appear in first-seen order.
                        ListViewGroup group = this.lvTasks.Groups[task.GroupKey];

                        if (group == null) /* add group for tasks */
                            group = this.lvTasks.Groups.Add(task.GroupKey, task.GroupDescr);

                        group.Items.Add(item);
                    }

                    // TaskCallback casts this back to find the row it should update.
                    task.ExecuterData = item;
                }
            }

            // If no task has a description, nothing is shown and no task runs, even when the list
            // is not empty.
            if (this.lvTasks.Items.Count < 1)
            {
                return false; /* no tasks to display */
            }

            this.FitWindow(); /* fit window according to the contents */

            // This is a Windows Forms timer, so ticks only arrive once ShowDialog's message loop
            // is running. The first task therefore starts after the dialog appears.
            this.timExecute.Start(); /* execute tasks on timer */

            this.ShowDialog(owner);

            // True means the dialog was shown, including when a task failed.
            return true;
        }

        /// <summary>
        /// Ok button click.
        /// </summary>
        /// <param name="sender">
        /// the sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Fit window accotding to the content.
        /// </summary>
        private void FitWindow()
        {
            // Example: 2 groups and 5 items give 50 + 48 + 90 = 188. The title and button panel
            // heights are added on top, and the width is left unchanged.
            int height = 50 + (lvTasks.Groups.Count * 24) + (lvTasks.Items.Count * 18); ;
            SetClientSize( new Size(ClientSize.Width, lblTitle.Height + height + layButtons.Height));
        }

        private void lvTasks_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            // The tooltip shows the Info column of the hovered row. It appears at the form's right
            // edge, level with the top, for 10000 ms.
            toolTip1.ToolTipTitle = e.Item.Text;
            toolTip1.Show(e.Item.SubItems[2].Text, this, this.Width, 0, 10000);
        }

        /// <summary>
        /// The task progress callback.
        /// </summary>
        /// <param name="task">
        /// The task.
        /// </param>
        /// <param name="progressText">
        /// The progress text.
        /// </param>
        /// <param name="progress">
        /// The progress.
        /// </param>
        /// <param name="info">
        /// The info.
        /// </param>
        void TaskCallback(Task task, string progressText, Progress progress, string info)
        {
            // Rows exist only for tasks with a description. Any other task has no row here.
            ListViewItem item = (ListViewItem)task.ExecuterData;
            if (item == null)
                return; /* just in case */

            // A null text or info keeps the previous value. Pass an empty string to clear it.
            if (progressText != null) /* update progress */
                item.SubItems[1].Text = progressText;

            switch (progress) /* update state image */
            {
                case Progress.Busy:
                    item.StateImageIndex = 0;
                    break;
                case Progress.Succeeded:
                    item.StateImageIndex = 1;
                    break;
                case Progress.Failed:
                    item.StateImageIndex = 2;
                    break;
            }

            if (info != null) /* update info */
                item.SubItems[2].Text = info;

            // A failure stops the timer, so the remaining tasks never run, and it enables OK so
            // the user can close the dialog.
            if (progress == Progress.Failed)
            {
                this.timExecute.Stop();
                //INFO: using ColumnHeaderAutoResizeStyle.HeaderSize is problematic on Windows 10
                //      using explicit ColumnHeaderAutoResizeStyle.ColumnContent gives better results !!!
                this.lvTasks_Info.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                this.btnOk.Enabled = true; /* show Ok button */
            }
        }

        /// <summary>
        /// Execute next task.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void timExecute_Tick(object sender, EventArgs e)
        {
            // If a task pumps messages while running, the timer can tick again. Such a tick is
            // skipped, so two tasks never run at once.
            if (!this.m_lock.IsZero) /* executing processing - skip */
                return;

            using (this.m_lock.Inc()) /* mark processing execution period */
            {
                // The index is always within the list: Execute only starts the timer when at least
                // one task exists.
                this.m_tasks[m_nextTaskIdx].Execute(this.TaskCallback);

                // The index still advances after a failure stopped the timer. Without this stop,
                // the next tick would read past the end of the list.
                if (++this.m_nextTaskIdx >= this.m_tasks.Count) /* finished all */
                {
                    this.timExecute.Stop();
                    this.btnOk.Enabled = true; /* show Ok button */
                }
            }
        }
    }
}
