/*
 * Table name and column name constants for user records. Columns derives from no base class, and
 * each nested class holds its stored name in NAME. UserCode is the only column that also carries a
 * LENGTH.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public static class SboUserTable
    {
        public const string NAME = "OUSR";

        public class Columns
        {
            public static class DefaultsGroup
            {
                public const string NAME = "DfltsGroup";
            }

            public static class DomainUser
            {
                public const string NAME = "DomainUser";
            }

            public static class Groups
            {
                /// <summary>
                /// GROUPS, INTERNAL_K, SUPERUSER, USER_CODE and USERID are stored in upper case,
                /// while the other names are mixed case.
                /// </summary>
                public const string NAME = "GROUPS";
            }

            public static class HasCockpitEnabled
            {
                /// <summary>
                /// The stored name PrsWkCntEb does not follow the class name, so reference it only
                /// through NAME.
                /// </summary>
                public const string NAME = "PrsWkCntEb";
            }

            public static class InternalKey
            {
                public const string NAME = "INTERNAL_K";
            }

            public static class Language
            {
                public const string NAME = "Language";
            }

            public static class Locked
            {
                public const string NAME = "Locked";
            }

            public static class SuperUser
            {
                public const string NAME = "SUPERUSER";
            }

            public static class UserCode
            {
                public const string NAME = "USER_CODE";
                /// <summary>
                /// This is the only length given here, 25, so a 26-character user code is longer
                /// than it.
                /// </summary>
                public const int LENGTH = 25;
            }

            public static class UserId
            {
                public const string NAME = "USERID";
            }

            public static class UserName
            {
                public const string NAME = "U_NAME";
            }
        }
    }
}
