// The bubble ad service: BubbleAdManager implements it; no code calls through it.
namespace ALLATRO.Sdk.Services.Ads
{
    public interface IBubbleAdManager
    {
    }
}
