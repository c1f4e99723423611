namespace BestHTTP.Authentication
{
    /// <summary>
    /// Supported authentication types.
    /// </summary>
    public enum AuthenticationTypes
    {
        /// <summary>
        /// Unknown is 0, so an unset field defaults to it.
        /// </summary>
        Unknown,
        Basic,
        Digest
    };
}
