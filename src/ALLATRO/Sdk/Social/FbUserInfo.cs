// A Facebook user as the SDK hands it to the game (missing from the first commit, written for this build).
namespace ALLATRO.Sdk.Social
{
    public class FbUserInfo
    {
        public string Id;
        public string Name;
        public int Score;
        public string ProfileImageURL;
    }
}
