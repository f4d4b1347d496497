/*
 * Contract for a platform client that exposes a loaded custom native template ad: its template ID,
 * its text and image assets looked up by key, and reporting clicks and impressions back to Google.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// The names from GetAvailableAssetNames are the keys to pass to GetText, GetImageByteArray and
    /// PerformClick.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Returns the ID of the template being used.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Returns the image bytes for an image asset which corresponds to the given key.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Returns the available asset names of all enclosed custom formatted assets.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Returns the string content of a CustomNativeTemplateAd's assets. The object may be cast
        /// to either a string or an ImageAsset.
        /// </summary>
        string GetText(string key);

        /// <summary>
        /// Notifies Google that an asset with the given name has been triggered by a
        /// user.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Signals that an impression has occurred.
        /// </summary>
        void RecordImpression();
    }
}
