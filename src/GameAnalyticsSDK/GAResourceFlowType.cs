namespace GameAnalyticsSDK
{
	/// <summary>
	/// Resource flow types.
	/// </summary>
	public enum GAResourceFlowType
	{
		/// <summary>
		/// Source is 1 and Sink is 2, while Undefined (0) is the default.
		/// </summary>
		Undefined,
		Source,
		Sink
	}
}
