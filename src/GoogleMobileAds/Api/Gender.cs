using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents user gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Indicates that the user's gender is not specified.
        /// </summary>
        Unknown,

        /// <summary>
        /// Indicates that the user is male.
        /// </summary>
        Male,

        /// <summary>
        /// Indicates that the user is female.
        /// </summary>
        Female
    }
}
