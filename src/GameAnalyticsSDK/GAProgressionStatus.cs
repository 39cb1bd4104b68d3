namespace GameAnalyticsSDK
{
	/// <summary>
	/// Progression status types.
	/// </summary>
	public enum GAProgressionStatus
	{
		/// <summary>
		/// Undefined is 0, and Start, Complete and Fail follow as 1 to 3.
		/// </summary>
		Undefined,
		Start,
		Complete,
		Fail
	}
}
