// Stand-in for the ERP client's part in starting an add-on (a host program, not rebuilt): it runs the
// add-on or the add-on loader in this process, as the client hosts it, on the UI API stand-in's client, and
// lets a user press its menus through the stand-in's driver (SAPbouiCOM.Driver.User). It prints what the
// client would show: status bar texts, message boxes with the button pressed, forms opened with their titles.
// Usage: ClientStandIn.exe "<UI API connection string>" <add-on or loader exe> [<item> …]
// The connection string comes first, as the client starts an add-on with it (the add-on reads it as the
// process's first argument).
// Items, from the command line and then one a line on standard input until its end: a menu id to press,
// <form>/<item>=<value> (types a value into a form's edit text), <form>/<item> (presses a form's button),
// answer:<n> (the button the next message box gets; without one, its default button; given first, for the
// boxes of the program's start), menus (lists the menus added since the client started). At the end the client's shut-down event ends the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using SAPbouiCOM.Driver;

namespace ClientStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: ClientStandIn.exe \"<UI API connection string>\" <add-on or loader exe> [<menu id>|<form>/<item>[=<value>]|answer:<n>|menus …]");
                return 1;
            }
            // The program runs with its own folder and .exe.config, and as the entry assembly of its domain.
            string program = Path.GetFullPath(args[1]);
            var setup = new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(program), ConfigurationFile = program + ".config" };
            var domain = AppDomain.CreateDomain(Path.GetFileNameWithoutExtension(program), null, setup);
            var session = (Session)domain.CreateInstanceFromAndUnwrap(typeof(Session).Assembly.Location, typeof(Session).FullName);
            session.Start(args[0], args.Skip(2).ToArray());
            try
            {
                domain.ExecuteAssembly(program, new[] { args[0] });
            }
            catch (Exception ex)
            {
                Console.WriteLine("The program ended with " + ex);
            }
            session.End();
            return 0;
        }
    }

    /// <summary>The client and its user, in the program's domain.</summary>
    public sealed class Session : MarshalByRefObject
    {
        private readonly object m_print = new object();
        private readonly ManualResetEvent m_ready = new ManualResetEvent(false);
        private readonly Dictionary<string, string> m_forms = new Dictionary<string, string>();
        private HashSet<string> m_clientMenus;
        private User m_user;
        private Timer m_timer;
        private int m_texts;

        /// <summary>
        /// Starts the client and, on a thread of its own, the user, who begins once the program's message loop
        /// runs (its first idle on this thread) or the program has ended.
        /// </summary>
        public void Start(string connectionString, string[] items)
        {
            m_user = User.StartClient(connectionString);
            m_clientMenus = new HashSet<string>(Menus(m_user.Application.Menus).Select(m => m.UID));
            foreach (SAPbouiCOM.Form form in m_user.Application.Forms)
                m_forms[form.UniqueID] = form.Title;
            var answer = m_user.Application.MessageBoxHandler;
            m_user.Application.MessageBoxHandler = (text, defaultButton, captions) =>
            {
                int button = answer(text, defaultButton, captions);
                Print("message box: " + text + " [" + string.Join(" | ", captions.Where(c => c != "")).Replace("&", "") + "] pressed " + (button >= 1 && button <= captions.Length && captions[button - 1] != "" ? captions[button - 1].Replace("&", "") : button.ToString()));
                return button;
            };
            var loop = Thread.CurrentThread;
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                if (Thread.CurrentThread != loop)
                    return;
                System.Windows.Forms.Application.Idle -= idle;
                m_ready.Set();
            };
            System.Windows.Forms.Application.Idle += idle;
            new Thread(() => Play(items)) { IsBackground = true }.Start();
            // What the program shows from threads of its own (the licence client's, a .NET form's) is printed as it comes.
            m_timer = new Timer(state => Report(), null, 500, 500);
        }

        public void End()
        {
            m_ready.Set();
            Report();
            Print("the program has ended");
        }

        private void Play(IEnumerable<string> items)
        {
            // Answers given before any other item are there for the message boxes of the program's start.
            foreach (string item in items.TakeWhile(i => i.StartsWith("answer:")))
                Do(item);
            items = items.SkipWhile(i => i.StartsWith("answer:"));
            m_ready.WaitOne();
            Report();
            foreach (string item in items)
                Do(item);
            string line;
            while ((line = Console.ReadLine()) != null)
                Do(line.Trim());
            Print("> shut-down");
            m_user.ShutDown();
            Report();
        }

        private void Do(string item)
        {
            if (item == "")
                return;
            Print("> " + item);
            if (item.StartsWith("answer:"))
                m_user.MessageBoxAnswers.Enqueue(int.Parse(item.Substring(7)));
            else if (item == "menus")
                foreach (var menu in Menus(m_user.Application.Menus).Where(m => !m_clientMenus.Contains(m.UID)))
                    Print(menu.UID + "  " + menu.String + (menu.Parent != null ? "  (in " + menu.Parent.UID + ")" : ""));
            else
            {
                try
                {
                    string[] target = item.Split(new[] { '/' }, 2);
                    int value = item.IndexOf('=');
                    if (target.Length == 1)
                        m_user.ClickMenu(item);
                    else if (value < 0)
                        m_user.PressButton(target[0], target[1]);
                    else
                        m_user.TypeValue(target[0], target[1].Substring(0, value - target[0].Length - 1), item.Substring(value + 1));
                }
                catch (Exception ex)
                {
                    Print("error: " + ex.Message);
                }
                Report();
            }
        }

        private static IEnumerable<SAPbouiCOM.MenuItem> Menus(SAPbouiCOM.Menus menus)
        {
            foreach (SAPbouiCOM.MenuItem menu in menus)
            {
                yield return menu;
                foreach (var sub in Menus(menu.SubMenus))
                    yield return sub;
            }
        }

        /// <summary>Prints the status bar texts shown since the last report, the forms opened and closed and new titles.</summary>
        private void Report()
        {
            lock (m_print)
            {
                var texts = m_user.Application.StatusBar.Texts;
                for (; m_texts < texts.Count; m_texts++)
                    Print("status bar: " + texts[m_texts]);
                var open = m_user.Application.Forms.Cast<SAPbouiCOM.Form>().ToList();
                foreach (var form in open)
                {
                    string title;
                    if (!m_forms.TryGetValue(form.UniqueID, out title))
                        Print("form opened: " + form.UniqueID + " (type " + form.TypeEx + ") \"" + form.Title + "\"");
                    else if (title != form.Title)
                        Print("form title: " + form.UniqueID + " \"" + form.Title + "\"");
                    m_forms[form.UniqueID] = form.Title;
                }
                foreach (string uid in m_forms.Keys.Except(open.Select(f => f.UniqueID)).ToList())
                {
                    m_forms.Remove(uid);
                    Print("form closed: " + uid);
                }
            }
        }

        private void Print(string text)
        {
            lock (m_print)
                Console.WriteLine(text);
        }
    }
}
