// Ad enums: the image kinds ImageLoader caches.
namespace ALLATRO.Sdk.Services.Ads
{
    public class AdEnums
    {
        public enum ImageType
        {
            MORE_GAME_BACKGROUND,
            MORE_GAME_ICON,
            POPUP,
            BUBBLE
        }
    }
}
