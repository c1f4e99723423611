/*
 * Fixed numbers 0 to 10 naming each service slot; these are passed to IServiceManager when
 * registering.
 */
namespace ALLATRO.Sdk.Services.Interfaces
{
    public enum ServiceType
    {
        SDK_MANAGER = 0,
        ADVERTISEMENT = 1,
        BUBBLE_ADVERTISEMENT = 2,
        MORE_GAME = 3,
        AUTHENTICATION = 4,
        LEADERBOARD = 5,
        PAYMENT = 6,
        REMOTE_DATA = 7,
        PLAYER_DATA = 8,
        TRACKING = 9,
        LOCATION = 10
    }
}
