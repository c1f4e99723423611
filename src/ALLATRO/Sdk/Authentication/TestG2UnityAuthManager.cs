/*
 * Provider values start at 1, so a default Provider matches no named member; DeviceOs defaults to
 * NONE.
 */
using UnityEngine;

namespace ALLATRO.Sdk.Authentication
{
    public enum Provider
    {
        GOOGLE = 1,
        GAME_CENTER = 2,
        FACEBOOK = 3,
        SYSTEM = 4
    }

    public enum DeviceOs
    {
        NONE,
        ANDROID,
        IOS
    }
}
