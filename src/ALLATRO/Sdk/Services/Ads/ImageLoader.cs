/*
 * Fetches ad images by bundle id and image type and caches each one as a PNG under
 * persistentDataPath. PlayerPrefs stores, under the same name, the URL the file came from.
 * GetImage uses the cached file only when the stored URL equals the requested URL and the file
 * exists; otherwise it downloads the image with BestHTTP, builds a Sprite and writes the cache.
 * The callback overload reports through onImageLoaded or onImageFailedToLoad. The Image overload
 * assigns the sprite directly and skips a URL that is already downloading.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ALLATRO.Sdk.Services.Ads;
using BestHTTP;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace ALLATRO.Sdk.Services.Ads
{
    public class ImageLoader : MonoBehaviour
    {
        public OnImageLoaded onImageLoaded;
        public OnImageFailedToLoad onImageFailedToLoad;

        private const string extendNameMoreGameBackground = "_background";
        private const string extendNameMoreGameIcon = "_icon";
        private const string extendNamePopup = "_popup";
        private const string extendNameBubble = "_bubble";

        /// <summary>
        /// URLs in flight for the Image overload only. The response callback removes each one; the
        /// callback overload does not use this list.
        /// </summary>
        private List<string> listUrlDownloading = new List<string>();

        public void GetImage(string bundleId, string url, AdEnums.ImageType imageType)
        {
            // For example, bundleId "a" with MORE_GAME_ICON gives "a_icon". It is stored as
            // a_icon.png and under the PlayerPrefs key "a_icon".
            var fileName = GetFileName(bundleId, imageType);

            if (IsDownLoaded(fileName, url, imageType))
            {
                var image = GetImageFromDevice(fileName);
                // Null means the file could not be turned into a sprite. It is reported as a
                // failure without a new download.
                if (image != null)
                {
                    if (onImageLoaded != null)
                    {
                        onImageLoaded(bundleId, image);
                    }
                }
                else
                {
                    if (onImageFailedToLoad != null)
                    {
                        onImageFailedToLoad(bundleId);
                    }
                }
            }
            else
            {
                LoadImageFromUrl(bundleId, fileName, url);
            }
        }
        
        public void GetImage(string bundleId, string url, AdEnums.ImageType imageType, Image image )
        {
            var fileName = GetFileName(bundleId, imageType);

            if (IsDownLoaded(fileName, url, imageType))
            {
                // The sprite is set straight from the cache, so a null result is assigned without
                // a new download.
                image.sprite = GetImageFromDevice(fileName);
            }
            else
            {
                // Overload resolution picks the (string, string, Image) version, where the file
                // name comes first.
                LoadImageFromUrl(fileName, url, image);
            }
        }

        private bool IsDownLoaded(string fullName, string url, AdEnums.ImageType imageType)
        {
            string value = string.Empty;
            value = PlayerPrefs.GetString(fullName, string.Empty);
            // A different URL under the same name counts as not downloaded. The image is fetched
            // again, and the cache overwrites the old file and URL.
            if (!string.IsNullOrEmpty(value) && value.CompareTo(url) == 0)
            {
                string path = Path.Combine(Application.persistentDataPath, fullName + ".png");
                if (File.Exists(path))
                {
                    return true;
                }
            }
            return false;
        }

        private string GetFileName(string bundleId, AdEnums.ImageType imageType)
        {
            switch (imageType)
            {
                case AdEnums.ImageType.MORE_GAME_BACKGROUND:
                    return bundleId + extendNameMoreGameBackground;
                case AdEnums.ImageType.MORE_GAME_ICON:
                    return bundleId + extendNameMoreGameIcon;
                case AdEnums.ImageType.POPUP:
                    return bundleId + extendNamePopup;
                case AdEnums.ImageType.BUBBLE:
                    return bundleId + extendNameBubble;
                // Unlisted types use the bare bundle id as the file name.
                default:
                    return bundleId;
            }
        }

        private void LoadImageFromUrl(string fullName, string url, Image image)
        {
            // A second request for a URL already in flight returns at once. Its Image keeps
            // whatever sprite it had.
            if (listUrlDownloading.Contains(url))
            {
                return;
            }
            listUrlDownloading.Add(url);
            try
            {
                new HTTPRequest(new Uri(url), (request, response) =>
                {
                    try
                    {
                        // Any exception while building the sprite or caching the image is
                        // swallowed here, and neither image nor cache changes past that point.
                        var originalImage = response.DataAsTexture2D;
                        
                        image.sprite = Sprite.Create(originalImage, new Rect(0, 0, originalImage.width, originalImage.height), Vector2.zero);
                        CacheImageToDevice(fullName, url, originalImage);
                    }
                    catch (Exception e)
                    {
                        
                    }
                    // Removal happens after the try, whatever the outcome, so a failed download
                    // does not block later requests for the URL.
                    listUrlDownloading.Remove(url);
                }).Send();
            }
            catch (Exception e)
            {
                
            }
        }

        /// <summary>
        /// gameNameAndType receives the cache file name that GetFileName built.
        /// </summary>
        private void LoadImageFromUrl(string bundleId, string gameNameAndType, string url)
        {
            try
            {
                new HTTPRequest(new Uri(url), (request, response) =>
                {
                    try
                    {
                        var originalImage = response.DataAsTexture2D;
                        var image = Sprite.Create(originalImage, new Rect(0, 0, originalImage.width, originalImage.height), Vector2.zero);
                        
                        // The success callback fires before caching. An exception while caching
                        // reaches the catch, which then also reports failure for the same bundle
                        // id.
                        if (onImageLoaded != null)
                        {
                            onImageLoaded(bundleId, image);
                        }
                        CacheImageToDevice(gameNameAndType, url, originalImage);
                    }
                    catch (Exception e)
                    {
                        if (onImageFailedToLoad != null)
                        {
                            onImageFailedToLoad(bundleId);
                        }
                    }
                    
                }).Send();
            }
            catch (Exception ex)
            {
                
            }

        }

        private Sprite GetImageFromDevice(string fileName)
        {
            string path = Path.Combine(Application.persistentDataPath, fileName + ".png");
            if (File.Exists(path))
            {
                byte[] imageFile = File.ReadAllBytes(path);
                // The 2x2 size is a placeholder; LoadImage resizes the texture to the decoded PNG.
                Texture2D texture = new Texture2D(2, 2);
                texture.LoadImage(imageFile);
                try
                {
                    var image = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
                    return image;
                }
                catch (Exception ex)
                {

                }
            }
            return null;
        }

        private void CacheImageToDevice(string filename, string url, Texture2D image)
        {
            string path = Path.Combine(Application.persistentDataPath, filename + ".png");
            var bytes = image.EncodeToPNG();
            File.WriteAllBytes(path, bytes);
            // The URL is recorded only after the file write returns, so a failed write leaves the
            // old entry in place.
            PlayerPrefs.SetString(filename, url);
        }
    }
}
