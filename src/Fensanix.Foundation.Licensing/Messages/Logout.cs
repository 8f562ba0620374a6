/*
 * Logout request carrying user name, password and token as XML attributes; the full constructor
 * sets all three, and the parameterless one leaves them null.
 */
using System.Xml;
using System.Xml.Serialization;


namespace Fensanix.Foundation.Licensing.Messages
{
    public class Logout
    {
        public Logout(string username, string password, string token)
        {
            UserName = username;
            Password = password;
            Token = token;
        }

        public Logout() { }

        [XmlAttribute]
        public string UserName { get; set; }
        [XmlAttribute]
        public string Password { get; set; }
        [XmlAttribute]
        public string Token { get; set; }
    }
}
