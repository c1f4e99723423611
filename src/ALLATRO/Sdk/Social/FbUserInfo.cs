// A Facebook user as the SDK hands it to the game.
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
