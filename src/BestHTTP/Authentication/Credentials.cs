namespace BestHTTP.Authentication
{
    /// <summary>
    /// Holds authentication informations.
    /// </summary>
    public sealed class Credentials
    {
        /// <summary>
        /// Type of the credentials.
        /// </summary>
        public AuthenticationTypes Type { get; private set; }

        /// <summary>
        /// UserName.
        /// </summary>
        public string UserName { get; private set; }

        /// <summary>
        /// Password.
        /// </summary>
        public string Password { get; private set; }

        /// <summary>
        /// Leaves the authentication type as Unknown.
        /// </summary>
        public Credentials(string userName, string password)
            : this(AuthenticationTypes.Unknown, userName, password)
        {
        }

        public Credentials(AuthenticationTypes type, string userName, string password)
        {
            Type = type;
            UserName = userName;
            Password = password;
        }
    }
}
