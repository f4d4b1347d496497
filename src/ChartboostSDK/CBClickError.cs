namespace ChartboostSDK
{
    /// <summary>
    /// Error in handling a click event.
    /// </summary>
    public enum CBClickError
    {
        /// <summary> Invalid URI </summary>
        UriInvalid,

        /// <summary> Unrecognized URI </summary>
        UriUnrecognized,

        /// <summary> Age gate failure </summary>
        AgeGateFailure,

        /// <summary> Unknown error </summary>
        Internal
    }
}
