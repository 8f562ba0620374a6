/*
 * Runs the RunScript action through the queue listener's private dispatch, with a generated shell
 * script acting as the robot. Each test writes the script and its .config into a fresh temporary
 * folder and dispatches a sales order message with DocEntry 15. It then polls for args.txt, which
 * exists only once the script has run. The tests check the arguments passed to the script and
 * which named connection from the config is chosen.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using Fensanix.Foundation.SboNotification;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.SboNotification.Messages;
using Xunit;

namespace Fensanix.Tests.LogexServices
{
    /// <summary>
    /// Notification actions of Fensanix.Sbo.Logex.SboNotification, run as the service host runs them: the
    /// listener matches the queued message against its configured actions and creates each by its logic name.
    /// </summary>
    public class NotificationActionTests
    {
        const string ActionsAssembly = "Fensanix.Sbo.Logex.SboNotification";
        /// <summary>
        /// The logic is the action's assembly-qualified type name, which resolves once the static
        /// constructor has loaded the assembly from bin.
        /// </summary>
        const string RunScriptLogic = "Fensanix.Sbo.Logex.SboNotification.Actions.RunScript, " + ActionsAssembly;
        const string ConnStr = "Server=127.0.0.1:5432;CompanyDB=SBOTEST;DbUserName=SBOTEST;DbPassword=FIXED_fensanix;UserName=manager;Password=FIXED_manager;ServerType=HANA";

        static NotificationActionTests()
        {
            // Loading the assembly here registers its resolver before any test dispatches, so the
            // listener can create RunScript from its type name.
            LogexAssemblies.Load(ActionsAssembly);
        }

        /// <summary>
        /// The listener's dispatch, on a listener holding only its settings and connection string (its
        /// constructor signs in to the company first).
        /// </summary>
        static void Dispatch(NotificationAction action, QueueMessage msg)
        {
            // The constructor is skipped, so the listener holds only the settings and the
            // connection string set below.
            var listener = (QueueListener)FormatterServices.GetUninitializedObject(typeof(QueueListener));
            typeof(QueueListener).GetField("m_settings", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(listener, new Settings { Actions = new[] { action } });
            typeof(QueueListener).GetField("m_connStrSbo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(listener, ConnStr);
            typeof(QueueListener).GetMethod("Execute", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(QueueMessage) }, null).Invoke(listener, new object[] { msg });
        }

        static NotificationAction RunScriptAction(string robotPath, string switchValue)
        {
            // Object type 17 matches the test messages. The three parameters are passed on exactly
            // as given.
            return new NotificationAction
            {
                SenderType = "*", ObjectType = "17", TransactionType = "*", Logic = RunScriptLogic,
                Parameters = new[]
                {
                    new NotificationActionParameter { Name = "robotPath", Value = robotPath },
                    new NotificationActionParameter { Name = "switchName", Value = "ObjectType:Action:Key:Column" },
                    new NotificationActionParameter { Name = "switchValue", Value = switchValue },
                }
            };
        }

        /// <summary>
        /// A robot script that writes its arguments, one a line, to args.txt beside it; its .config names the
        /// company database companyDb under the connection string "Robot".
        /// </summary>
        static string WriteRobot(string companyDb)
        {
            // A fresh folder per call stops one test's args.txt from satisfying another test's
            // wait.
            string folder = Path.Combine(Path.GetTempPath(), "runscript-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string robot = Path.Combine(folder, "robot.sh");
            // The script writes args.tmp and then renames it, so args.txt appears only when
            // complete and WaitForArgs never reads a half-written file.
            File.WriteAllText(robot, "#!/bin/sh\nfor a in \"$@\"; do echo \"$a\"; done > \"$(dirname \"$0\")/args.tmp\" && mv \"$(dirname \"$0\")/args.tmp\" \"$(dirname \"$0\")/args.txt\"\n");
            // Marks the script executable and waits for chmod to finish before the script is
            // dispatched.
            Process.Start("chmod", "+x \"" + robot + "\"").WaitForExit();
            // The .config beside the script holds a single connection, named Robot, for companyDb.
            File.WriteAllText(robot + ".config", "<configuration><connectionStrings>" +
                "<add name=\"Robot\" connectionString=\"Server=x;CompanyDB=" + companyDb + ";UserName=u\" /></connectionStrings></configuration>");
            return robot;
        }

        static string[] WaitForArgs(string robot, int milliseconds)
        {
            string args = Path.Combine(Path.GetDirectoryName(robot), "args.txt");
            // Polls every 100 ms until the file appears or the time is used up. For example, 15000
            // ms allows up to 150 sleeps.
            for (int waited = 0; waited < milliseconds && !File.Exists(args); waited += 100)
            {
                Thread.Sleep(100);
            }
            // Null means the robot did not write its arguments within the given time.
            return File.Exists(args) ? File.ReadAllLines(args) : null;
        }

        [Fact]
        public void RunScript_StartsTheRobotWithTheMessageAsSwitchesAndTheMatchingConnectionName()
        {
            string robot = WriteRobot("SBOTEST");
            var msg = new QueueMessage("SboToTordenia", "1", "SBOTEST", "17", "A", new[] { new QueueMessageKey("DocEntry", "15") });

            Dispatch(RunScriptAction(robot, "ObjectType Action Key Column "), msg);

            // Fifteen seconds leaves room for the process to start.
            string[] args = WaitForArgs(robot, 15000);
            Assert.NotNull(args);
            // the script gets the switches one by one, the connection name as a switch of its own
            Assert.Equal(new[] { "/t:csscript", "/a1:ObjectType:Action:Key:Column", "/a2:17|A", "15|DocEntry|", "/cs:Robot" }, args);
        }

        [Fact]
        public void RunScript_TakesTheConnectionOfItsCompanyNotOfACompanyWhoseNameStartsWithIt()
        {
            string robot = WriteRobot("SBOTEST");
            // Rewrites the config so that an entry for SBOTEST2, whose name starts with SBOTEST,
            // comes before the exact match.
            File.WriteAllText(robot + ".config", "<configuration><connectionStrings>" +
                "<add name=\"Other\" connectionString=\"Server=x;CompanyDB=SBOTEST2;UserName=u\" />" +
                "<add name=\"Robot\" connectionString=\"Server=x;CompanyDB=SBOTEST;UserName=u\" /></connectionStrings></configuration>");
            var msg = new QueueMessage("SboToTordenia", "1", "SBOTEST", "17", "A", new[] { new QueueMessageKey("DocEntry", "15") });

            Dispatch(RunScriptAction(robot, "ObjectType Action Key Column "), msg);

            string[] args = WaitForArgs(robot, 15000);
            Assert.NotNull(args);
            // The last argument names the exactly matching connection, not the first entry in the
            // config.
            Assert.Equal("/cs:Robot", args[args.Length - 1]);
        }

        [Fact]
        public void RunScript_DoesNotStartTheRobotWhenItsConfigHasNoConnectionForTheCompany()
        {
            string robot = WriteRobot("OTHERDB");
            var msg = new QueueMessage("SboToTordenia", "1", "SBOTEST", "17", "A", new[] { new QueueMessageKey("DocEntry", "15") });

            Dispatch(RunScriptAction(robot, "ObjectType Action Key Column "), msg);

            // A short wait is enough here, because the test expects the file never to appear.
            Assert.Null(WaitForArgs(robot, 1500));
        }
    }
}
