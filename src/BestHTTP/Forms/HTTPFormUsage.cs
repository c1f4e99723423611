namespace BestHTTP.Forms
{
    /// <summary>
    /// Form generation
    /// </summary>
    public enum HTTPFormUsage
    {
        /// <summary>
        /// With this HTTPFormUsage, the plugin check's if there is any file added to the form.
        /// If there is at least one file, Multipart form will be used. Otherwise UrlEncoded form will be generated.
        /// </summary>
        Automatic,

        /// <summary>
        /// Generated form will be Url Encoded.
        /// </summary>
        UrlEncoded,

        /// <summary>
        /// Generated form is Multi Part. This allows file upload and Unicode text encoding.
        /// </summary>
        Multipart,

        /// <summary>
        /// It will create and submit a WWWForm to the server.
        /// </summary>
        Unity
    }
}
