// The more-games service: the calls the game makes through SdkManager.MoreGamesManager; MoreGameManager implements it.
namespace ALLATRO.Sdk.Services.Ads
{
    public interface IMoreGamesManager
    {
        void LoadMoreGames(int offset = 0, int limit = 0, bool isGetNew = false);

        bool ShowMoreGames();

        bool HideMoreGames();

        bool IsMoreGamesShowing();
    }
}
