// The SDK's Facebook wrapper: login, the player's profile, friends and scores through Facebook's Graph API calls.
using System;
using System.Collections.Generic;
using BestHTTP;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ALLATRO.Sdk.Social
{
    /// <summary>
    /// Every callback is answered: without a logged-in user a login answers false, the profile
    /// null, lists empty, posts false and invites 0.
    /// </summary>
    public class FbController
    {
        private static FbController instance;

        public static FbController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FbController();
                }
                return instance;
            }
        }

        public FbUserInfo LoggedInUserInfo { get; private set; }

        public void LoginWithReadPermission(UnityAction<bool> callback)
        {
            Login(false, callback);
        }

        public void LoginWithPublishAction(UnityAction<bool> callback)
        {
            Login(true, callback);
        }

        /// <summary>
        /// A login counts only once the player's profile has been read.
        /// </summary>
        private void Login(bool isPublish, UnityAction<bool> callback)
        {
            // Facebook's SDK must be initialised before any login, so the same Login call is
            // retried from FB.Init's completion handler, and the callback waits until that retry
            // runs.
            if (!FB.IsInitialized)
            {
                FB.Init(() => Login(isPublish, callback));
                return;
            }
            FacebookDelegate<ILoginResult> onLogin = result =>
            {
                // A login succeeds only when the user is logged in, did not cancel and got no
                // error. The profile query then decides the answer: it is true only if ToUser
                // found an id.
                if (FB.IsLoggedIn && !result.Cancelled && string.IsNullOrEmpty(result.Error))
                {
                    GetUserInfomation(info => callback(info != null));
                }
                else
                {
                    callback(false);
                }
            };
            if (isPublish)
            {
                // Publishing asks for "publish_actions" alone; a read login asks for the profile
                // and the friend list.
                FB.LogInWithPublishPermissions(new List<string> { "publish_actions" }, onLogin);
            }
            else
            {
                FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, onLogin);
            }
        }

        public void Logout()
        {
            FB.LogOut();
            // The cached user is cleared with the session, so LoggedInUserInfo reads null until
            // the next profile query succeeds.
            LoggedInUserInfo = null;
        }

        public void GetUserInfomation(UnityAction<FbUserInfo> callback)
        {
            Query("/me?fields=id,name,picture", result =>
            {
                // A failed or logged-out query gives a null result, which also clears the cached
                // user. Each profile query overwrites it either way.
                LoggedInUserInfo = result == null ? null : ToUser(result.ResultDictionary);
                callback(LoggedInUserInfo);
            });
        }

        /// <summary>
        /// isInstalled picks the friends who play the game, else the ones who can be invited.
        /// </summary>
        public void GetFriends(int limit, bool isInstalled, UnityAction<List<FbUserInfo>> callback)
        {
            // For example, a limit of 10 with isInstalled false queries
            // "/me/invitable_friends?fields=id,name,picture&limit=10". A failed query reaches
            // ToUsers as null and answers an empty list.
            Query((isInstalled ? "/me/friends" : "/me/invitable_friends") + "?fields=id,name,picture&limit=" + limit, result => callback(ToUsers(result)));
        }

        public void GetLeaderboardScoreData(int limit, UnityAction<List<FbUserInfo>> callback)
        {
            // Each score entry holds a "score" number and a nested "user" dictionary, which ToUser
            // unpacks.
            Query("/app/scores?fields=score,user&limit=" + limit, result => callback(ToUsers(result)));
        }

        public void PostScoreToFacebook(int score, UnityAction<bool> callback)
        {
            Post("/me/scores", new Dictionary<string, string> { { "score", score.ToString() } }, callback);
        }

        /// <summary>
        /// The message goes to the player's feed; the Graph call takes text fields only, so the
        /// image is not attached.
        /// </summary>
        public void ShareImage(string message, Texture2D image, UnityAction<bool> callback)
        {
            Post("/me/feed", new Dictionary<string, string> { { "message", message } }, callback);
        }

        /// <summary>
        /// Answers the number of friends the request reached.
        /// </summary>
        public void InviteFriends(string message, List<string> to, string title, UnityAction<int> callback)
        {
            // With no one to invite, the answer is 0 at once. This also keeps the completion check
            // below from waiting on an empty list.
            if (!FB.IsLoggedIn || to == null || to.Count == 0)
            {
                callback(0);
                return;
            }
            // Both counters are shared by every post callback. The game's callback fires once,
            // when the last answer arrives, whatever order the answers come in. For example, with
            // three ids and one failed post, the callback gets 2. Duplicate ids are posted and
            // counted separately.
            int answered = 0;
            int invited = 0;
            foreach (string id in to)
            {
                Post("/" + id + "/apprequests", new Dictionary<string, string> { { "message", message }, { "title", title } }, ok =>
                {
                    answered++;
                    if (ok) invited++;
                    if (answered == to.Count) callback(invited);
                });
            }
        }

        public void SetProfilePicture(string url, Image image)
        {
            LoadPicture(url, sprite => image.sprite = sprite);
        }

        public void SetProfilePicture(string url, SpriteRenderer spriteRenderer)
        {
            LoadPicture(url, sprite => spriteRenderer.sprite = sprite);
        }

        private void LoadPicture(string url, Action<Sprite> setSprite)
        {
            // With no url nothing is requested, and the image keeps its current sprite.
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            new HTTPRequest(new Uri(url), (request, response) =>
            {
                // A failed download leaves the sprite unchanged, and no error is reported.
                if (response != null && response.IsSuccess)
                {
                    Texture2D texture = response.DataAsTexture2D;
                    // The sprite covers the whole texture, with its pivot at the bottom-left
                    // corner.
                    setSprite(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero));
                }
            }).Send();
        }

        /// <summary>
        /// Gives null to the callback without a logged-in user or on an error.
        /// </summary>
        private void Query(string query, Action<IGraphResult> callback)
        {
            if (!FB.IsLoggedIn)
            {
                callback(null);
                return;
            }
            // Any Graph error becomes null, so the callers treat an error and a logged-out player
            // the same way.
            FB.API(query, HttpMethod.GET, result => callback(string.IsNullOrEmpty(result.Error) ? result : null));
        }

        private void Post(string query, Dictionary<string, string> form, UnityAction<bool> callback)
        {
            if (!FB.IsLoggedIn)
            {
                callback(false);
                return;
            }
            // A post counts as done only when the result carries no error text.
            FB.API(query, HttpMethod.POST, result => callback(string.IsNullOrEmpty(result.Error)), form);
        }

        private static List<FbUserInfo> ToUsers(IGraphResult result)
        {
            List<FbUserInfo> users = new List<FbUserInfo>();
            object data;
            // The list stays empty unless the result has a "data" entry that is a sequence.
            // Entries that are not dictionaries, or that have no id, are skipped.
            if (result != null && result.ResultDictionary != null && result.ResultDictionary.TryGetValue("data", out data) && data is IEnumerable<object>)
            {
                foreach (object entry in (IEnumerable<object>)data)
                {
                    FbUserInfo user = ToUser(entry as IDictionary<string, object>);
                    if (user != null) users.Add(user);
                }
            }
            return users;
        }

        /// <summary>
        /// Reads a user entry, or a score entry whose "user" holds the id and name.
        /// </summary>
        private static FbUserInfo ToUser(IDictionary<string, object> entry)
        {
            if (entry == null)
            {
                return null;
            }
            object value;
            // For a score entry such as {"score":120,"user":{"id":"7","name":"A"}}, the id and
            // name come from the nested user and the score from the outer entry, giving Id "7" and
            // Score 120. A plain user entry has no "user" key and is read directly.
            FbUserInfo user = entry.TryGetValue("user", out value) ? ToUser(value as IDictionary<string, object>) : null;
            if (user == null)
            {
                user = new FbUserInfo();
                user.Id = entry.TryGetValue("id", out value) ? Convert.ToString(value) : null;
                user.Name = entry.TryGetValue("name", out value) ? Convert.ToString(value) : null;
            }
            if (entry.TryGetValue("score", out value)) user.Score = Convert.ToInt32(value);
            // The picture url sits two levels down, under "picture" then "data"; if any level is
            // missing, ProfileImageURL stays null.
            IDictionary<string, object> picture = entry.TryGetValue("picture", out value) ? value as IDictionary<string, object> : null;
            IDictionary<string, object> pictureData = picture != null && picture.TryGetValue("data", out value) ? value as IDictionary<string, object> : null;
            if (pictureData != null && pictureData.TryGetValue("url", out value)) user.ProfileImageURL = Convert.ToString(value);
            // A user without an id is dropped here. ToUsers therefore skips it, and a login fails
            // when the profile lacks one.
            return string.IsNullOrEmpty(user.Id) ? null : user;
        }
    }
}
