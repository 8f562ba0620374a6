/*
 * Tests two parts of the Fensanix.Foundation.Wwf.Sbo assembly, which is loaded by file through
 * Notification.Load: ReflectionHelper's overload lookup and the provider service's session
 * handling. Types and members are reached by name and called through reflection and dynamic calls.
 * The last test logs on against the company named by the shared ToolJob connection string, with
 * credentials read from environment variables that fall back to "manager".
 */
using System;
using System.Reflection;
using Fensanix.Foundation;
using Xunit;

namespace Fensanix.Tests.SboNotification
{
    /// <summary>
    /// Fensanix.Foundation.Wwf.Sbo without the workflow runtime (Mono has none): the provider service's
    /// session rules and the method lookup of the invoke activity.
    /// </summary>
    public class WwfSboTests
    {
        /// <summary>
        /// Loaded once for the class; Load also registers a resolve handler for this name.
        /// </summary>
        private static readonly Assembly s_wwfSbo = Notification.Load("Fensanix.Foundation.Wwf.Sbo");

        /// <summary>
        /// Three overloads named Post take 2, 1 and 1 parameters; the lookup is expected to pick
        /// the one-parameter overload declared first.
        /// </summary>
        public class Provider
        {
            public void Post(int a, int b) { }
            public void Post(string a) { }
            public void Post(int a) { }
        }

        [Fact]
        public void FindMethodInfo_TakesTheFirstOverloadWithFewestParameters_OrNull()
        {
            MethodInfo find = s_wwfSbo.GetType("Fensanix.Foundation.Wwf.Sbo.Utilities.ReflectionHelper", true).GetMethod("FindMethodInfo");

            var found = (MethodInfo)find.Invoke(null, new object[] { typeof(Provider), "Post" });

            // Post(string) is declared before Post(int), so its single parameter type is the one
            // that comes back.
            Assert.Equal(typeof(string), found.GetParameters()[0].ParameterType);
            // A name with no matching method gives null rather than an exception.
            Assert.Null(find.Invoke(null, new object[] { typeof(Provider), "Get" }));
        }

        [Fact]
        public void ProviderService_WithoutLogOn_HasNoCurrentUser()
        {
            Type serviceType = s_wwfSbo.GetType("Fensanix.Foundation.Wwf.Sbo.LocalServices.SboProviderService", true);
            // The service is built from a connection string and never logged on.
            dynamic service = Activator.CreateInstance(serviceType, "Server=127.0.0.1;CompanyDB=SBOTEST;UserName=manager;Password=FIXED_manager;ServerType=HANA");

            // Without a logon, GetCurrentUser fails with error 21001, and the error text contains
            // Guid.Empty's string form.
            var ex = Assert.Throws<FensanixException>(() => (object)service.GetCurrentUser());
            Assert.Equal(21001, ex.Error.ErrorCode);
            Assert.Contains(Guid.Empty.ToString(), ex.Error.ToString());
            // The session-based lookup fails with the same code.
            Assert.Equal(21001, Assert.Throws<FensanixException>(() => (object)service.GetCurrentUserWithSessionId("terminal 1")).Error.ErrorCode);
        }

        [Fact]
        public void ProviderService_LogOnAgainWithoutLogOff_KeepsTheUserLoggedOn()
        {
            Type serviceType = s_wwfSbo.GetType("Fensanix.Foundation.Wwf.Sbo.LocalServices.SboProviderService", true);
            dynamic service = Activator.CreateInstance(serviceType, Fensanix.Tests.ToolsJobs.ToolJob.ConnectionString);
            // FENSANIX_SBO_USER and FENSANIX_SBO_PASSWORD override the fallback "manager" when
            // they are set.
            string user = SqlServer.SqlServerCompany.Setting("FENSANIX_SBO_USER", "manager"), password = SqlServer.SqlServerCompany.Setting("FENSANIX_SBO_PASSWORD", "manager");

            // In both calls a null result is the expected outcome of a successful logon.
            Assert.Null((object)service.LogOn(user, password));
            // the device's flow logs on again, without logging off first
            Assert.Null((object)service.LogOn(user, password));
            // After the second logon the first user is still reported as current.
            Assert.Equal(user, (string)service.GetCurrentUser().Username);
        }
    }
}
