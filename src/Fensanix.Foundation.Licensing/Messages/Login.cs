/*
 * Login request carrying a user name and password as XML attributes; the parameterless constructor
 * lets XmlSerializer create it.
 */
using System.Xml;
using System.Xml.Serialization;


namespace Fensanix.Foundation.Licensing.Messages
{
    public class Login
    {
        [XmlAttribute]
        public string UserName { get; set; }
        [XmlAttribute]
        public string Password { get; set; }

        public Login(){}

        public Login(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }
    }
}
