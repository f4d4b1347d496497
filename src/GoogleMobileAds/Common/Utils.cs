/*
 * Converts raw image bytes into a Unity texture, and throws InvalidOperationException when the
 * bytes cannot be decoded as an image.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    class Utils
    {
        public Utils()
        {

        }

        public static Texture2D GetTexture2DFromByteArray(byte[] img)
        {
            // The 1x1 size is temporary, because a successful LoadImage resizes the texture to the
            // decoded image's dimensions.
            Texture2D texture = new Texture2D(1, 1);
            if (!texture.LoadImage(img))
            {
                throw new System.InvalidOperationException("Could not load custom native template\n                        image asset as texture");
            }
            return texture;
        }
    }
}
