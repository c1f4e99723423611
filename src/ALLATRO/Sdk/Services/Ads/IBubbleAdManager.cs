// The bubble ad service (missing from the first commit, written for this build): BubbleAdManager implements it; no code calls through it.
namespace ALLATRO.Sdk.Services.Ads
{
    public interface IBubbleAdManager
    {
    }
}
