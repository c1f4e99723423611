/*
 * Callbacks reporting whether the image for a bundle id loaded as a Sprite.
 */
using UnityEngine;

namespace ALLATRO.Sdk.Services.Ads
{
    public delegate void OnImageLoaded(string bundleId, Sprite sprite);

    public delegate void OnImageFailedToLoad(string bundleId);
}
