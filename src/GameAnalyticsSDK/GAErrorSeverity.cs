namespace GameAnalyticsSDK
{
	/// <summary>
	/// Types of error you can send to GameAnalytics.
	/// </summary>
	public enum GAErrorSeverity
	{
		/// <summary>
		/// Undefined is 0, the default before a severity is chosen.
		/// </summary>
		Undefined,
		Debug,
		Info,
		Warning,
		Error,
		Critical
	}
}
