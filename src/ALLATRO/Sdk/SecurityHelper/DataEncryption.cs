// The SDK's decryptor for its hidden strings. The project decodes none: Decrypt gives an empty string, so the auth server's address stays unknown and AuthManager's requests fail as they do without a server.
namespace ALLATRO.Sdk.SecurityHelper
{
	public class DataEncryption
	{
		public DataEncryption(string password, string salt)
		{
		}

		public string Decrypt(string cipherText)
		{
			return string.Empty;
		}
	}
}
