using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    /// <summary>
    /// Request to check whether a token still belongs to a valid user session on the server.
    /// </summary>
    [JsonObject]
    public class CheckTokenParams : ParamsBase
    {
        /// <summary>
        /// Authentication token for which User validity will be checked on the server.
        /// </summary>
        [Required]
        public string Token { get; set; }
    }

    [JsonObject]
    public class CheckTokenResult : ResultBase
    {
        /// <summary>
        /// Flag indicating whether the provided token is still valid.
        /// </summary>
        public bool IsValid { get; set; }
    }

    /// <summary>
    /// Credentials sent to obtain an authentication token; they are also nested inside
    /// LogoutUserParams.
    /// </summary>
    [JsonObject]
    public class LoginParams : ParamsBase
    {
        /// <summary>
        /// User Login
        /// </summary>
        [Required]
        public string UserName { get; set; }

        /// <summary>
        /// User Password
        /// </summary>
        [Required]
        public string Password { get; set; }
    }

    /// <summary>
    /// Returned on successful login; the Token is what later check and logout requests send back.
    /// </summary>
    [JsonObject]
    public class LoginResult : ResultBase
    {
        /// <summary>
        /// Authentication token.
        /// </summary>
        public string Token { get; set; }
    }

    /// <summary>
    /// Ends the session of a single token, as opposed to LogoutUserParams, which identifies the
    /// user by credentials.
    /// </summary>
    [JsonObject]
    public class LogoutTokenParams : ParamsBase
    {
        /// <summary>
        /// Authentication token for which User session will be terminated on the server.
        /// </summary>
        [Required]
        public string Token { get; set; }
    }

    /// <summary>
    /// Logs a device out by user credentials rather than by token.
    /// </summary>
    [JsonObject]
    public class LogoutUserParams : ParamsBase
    {
        [Required]
        /// <summary>
        /// User login data. Used for device logout.
        /// </summary>
        public LoginParams LoginData { get; set; }
    }
}
