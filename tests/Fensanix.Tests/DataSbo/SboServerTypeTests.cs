/*
 * Round-trips HANA connection strings through SboConnectionString: each test parses a string,
 * prints it with ToString(true, false), parses that output again, and checks the fields again. The
 * fields checked are the server type, the extra database, the user names and passwords that
 * contain the semicolon used to separate the string's fields.
 */
using Fensanix.Foundation.Data.Sbo;
using Xunit;

namespace Fensanix.Tests.DataSbo
{
    [Collection("DataSbo")]
    public class SboServerTypeTests
    {
        [Fact]
        public void HanaConnectionStringWithExtraDbRoundTrips()
        {
            var cs = SboConnectionString.ParseStringToObject("Server=NDB@hana:30015;ServerType=hana;CompanyDB=SBODEMO;ExtraDb=TORDENIA_SBODEMO");
            Assert.Equal(SboServerType.HANA, cs.ServerType);
            Assert.Equal("TORDENIA_SBODEMO", cs.ExtraDB);
            var again = SboConnectionString.ParseStringToObject(cs.ToString(true, false), false);
            Assert.Equal(SboServerType.HANA, again.ServerType);
            Assert.Equal("TORDENIA_SBODEMO", again.ExtraDB);
        }

        [Fact]
        public void PlainPasswordsWithASemicolonRoundTrip()
        {
            var cs = SboConnectionString.ParseStringToObject("Server=NDB@hana:30015;ServerType=hana;CompanyDB=SBODEMO;DbUserName=SYSTEM;UserName=manager", false);
            // Both passwords contain the field separator, so the reparse can only return the whole
            // value if ToString keeps it from splitting the string there.
            cs.DbPassword = "db;secret";
            cs.Password = "sign;in";
            var again = SboConnectionString.ParseStringToObject(cs.ToString(true, false), false);
            Assert.Equal("db;secret", again.DbPassword);
            Assert.Equal("sign;in", again.Password);
            Assert.Equal("SBODEMO", again.CompanyDB);
            Assert.Equal("manager", again.UserName);
        }
    }
}
