using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Describes what type of ads are contained within a native ad request.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Indicates that the ads will be Google custom native template ads.
        /// </summary>
        CustomTemplate
    }
}
