/*
 * Contract for logging in and out and for managing tokens. Login, LogoutUser and LogoutToken take
 * ConnectionParams, while UpdateTokens and CheckToken do not.
 */
using Fensanix.Sbo.Logex.Shared.DataObjects;


namespace Fensanix.Sbo.Logex.Shared.Interfaces
{
    public interface ITordeniaAuthenticationProvider
    {
        LoginResult Login(ConnectionParams connectionParams, LoginParams loginData);

        void LogoutUser(ConnectionParams connectionParams, LogoutUserParams logoutUserParams);

        void LogoutToken(ConnectionParams connectionParams, LogoutTokenParams logoutTokenParams);

        void UpdateTokens();

        CheckTokenResult CheckToken(CheckTokenParams checkTokenParams);
    }
}
