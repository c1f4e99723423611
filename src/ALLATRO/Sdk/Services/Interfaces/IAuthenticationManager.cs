/*
 * Contract for account login, account linking and link-code login. Every action method returns
 * void, so outcomes reach the caller through the callbacks given to the matching Register method.
 * Successes pass an access token and user id, or a link code, and failures pass a status code and
 * a message. AuthenticationProvider uses the same numbering as Provider in
 * ALLATRO.Sdk.Authentication.
 */
using System;

namespace ALLATRO.Sdk.Services.Interfaces
{
    public enum AuthenticationProvider
    {
        GOOGLE = 1,
        GAME_CENTER = 2,
        FACEBOOK = 3,
        SYSTEM = 4
    }

    public interface IAuthenticationManager : IG2Service
    {
        void RegisterAuthenticationListener(
            Action<string, long> onSuccess,
            Action<int, string> onFail);

        void AuthenticateAccount(
            AuthenticationProvider provider,
            string providerKey,
            bool isRefresh = false);

        string GetCachedAccessToken();

        long GetCachedUserId();

        void RegisterLinkAccountListener(
            Action onSuccess,
            Action<int, string> onFail);

        void LinkAccount(
            AuthenticationProvider provider,
            string providerKey);

        /// <summary>
        /// One registration covers both steps: requesting a link code, and logging in with that
        /// code.
        /// </summary>
        void RegisterAccountLinkCodeListener(
            Action<string> onGetLinkCodeSuccess,
            Action<int, string> onGetLinkCodeFail,
            Action<string, long> onAuthenticateLinkCodeSuccess,
            Action<int, string> onAuthenticateLinkCodeFail);

        void GetAccountLinkCode();

        void AuthenticateAccountLinkCode(
            AuthenticationProvider provider,
            string providerKey,
            string accountLinkCode);
    }
}
