/*
 * Compares Uris for equality by scheme, host, port, path and query only, after safe unescaping and
 * with an ordinal string comparison, so fragments and user info do not affect Equals.
 */
namespace BestHTTP.Caching
{
    /// <summary>
    /// Comparer metod to order and search <see cref="System.Uri"/>s.
    /// </summary>
    public sealed class UriComparer : System.Collections.Generic.IEqualityComparer<System.Uri>
    {
        public bool Equals(System.Uri x, System.Uri y)
        {
            return System.Uri.Compare(x, y,
                                      System.UriComponents.HttpRequestUrl,
                                      System.UriFormat.SafeUnescaped,
                                      System.StringComparison.Ordinal) == 0;
        }

        public int GetHashCode(System.Uri uri)
        {
            return uri.ToString().GetHashCode();
        }
    }
}
