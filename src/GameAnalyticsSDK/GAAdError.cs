namespace GameAnalyticsSDK
{
    /// <summary>
	/// Types of error you can send to GameAnalytics.
	/// </summary>
    public enum GAAdError
    {
        /// <summary>
        /// Undefined (0) and Unknown (1) are separate values.
        /// </summary>
        Undefined,
        Unknown,
        Offline,
        NoFill,
        InternalError,
        InvalidRequest,
        UnableToPrecache
    }
}
