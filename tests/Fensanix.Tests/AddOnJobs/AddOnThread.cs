using System;
using System.Reflection;
using System.Threading;
using WinForms = System.Windows.Forms;

namespace Fensanix.Tests.AddOnJobs
{
    /// <summary>
    /// The add-on started as the add-on loader starts it (Program.ExecuteAddOn with the client's
    /// application), on an STA thread of its own that runs its message loop.
    /// The add-on ends its loop with Application.Exit (on the client's shut-down event). Mono's WinForms
    /// posts that quit to the queue of the process's first WinForms thread, not to the loop of the
    /// thread calling it: in the loader's or the add-on's own process that is the add-on's thread, in
    /// the test host it is whichever test touched WinForms first, so the add-on's loop ran on until the
    /// test domain's unload aborted it (ThreadAbortException in Application.Run, shown by
    /// ExecuteAddOn2's catch in a box that then held the unload). <see cref="Quit"/> ends this thread's loop,
    /// as Exit does on the host's framework, by posting the quit to a window made on the thread.
    /// </summary>
    internal sealed class AddOnThread
    {
        private static readonly Assembly s_winForms = typeof(WinForms.Control).Assembly;
        private readonly ManualResetEvent m_anchored = new ManualResetEvent(false);
        private IntPtr m_anchor;

        public Thread Thread { get; }

        /// <summary>What the add-on's start threw (it rethrows when started by a loader).</summary>
        public Exception Error { get; private set; }

        /// <summary>Starts the add-on; onThread runs first on its thread (e.g. to hook its loop's events).</summary>
        public AddOnThread(SAPbouiCOM.Application application, string connectionString, Action onThread = null)
        {
            var execute = typeof(Fensanix.Sbo.Logex.AddOn.TordeniaAddOn).Assembly.GetType("Fensanix.Sbo.Logex.AddOn.Program").GetMethod("ExecuteAddOn");
            Thread = new Thread(() =>
            {
                WinForms.Control anchor = null;
                try
                {
                    anchor = new WinForms.Control();
                    m_anchor = anchor.Handle;
                    m_anchored.Set();
                    onThread?.Invoke();
                    execute.Invoke(null, new object[] { new[] { connectionString }, application });
                }
                catch (Exception e)
                {
                    Error = e is TargetInvocationException ? e.InnerException : e;
                }
                finally
                {
                    m_anchored.Set();
                    anchor?.Dispose();
                }
            }) { IsBackground = true };
            Thread.SetApartmentState(ApartmentState.STA);
            Thread.Start();
            if (!m_anchored.WaitOne(60000))
                throw new TimeoutException("The add-on's thread did not start.");
        }

        /// <summary>Ends the add-on's message loop, unless it has ended; true once the add-on has returned.</summary>
        public bool Quit(TimeSpan timeout)
        {
            if (Thread.Join(500))
                return true;
            // Mono's driver layer; on the host's framework Exit has ended the loop already.
            var msg = s_winForms.GetType("System.Windows.Forms.Msg");
            s_winForms.GetType("System.Windows.Forms.XplatUI")?.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic, null,
                new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null)
                ?.Invoke(null, new[] { m_anchor, Enum.ToObject(msg, 0x12 /* WM_QUIT */), IntPtr.Zero, IntPtr.Zero });
            return Thread.Join(timeout);
        }
    }
}
