namespace SafetyTool.Communication
{
	/// <summary>
	/// Response classification.
	/// </summary>
	public enum ResponseClassification
	{
		/// <summary>
		/// Everything O.K.
		/// </summary>
		Ok,

		/// <summary>
		/// Error occured.
		/// </summary>
		Error,

		/// <summary>
		/// Device returned timeout event.
		/// </summary>
		Timeout,

		/// <summary>
		/// Device not connected.
		/// </summary>
		Offline
	}
}
