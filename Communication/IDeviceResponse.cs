namespace SafetyTool.Communication
{
	/// <summary>
	/// Provides a response made by the device.
	/// </summary>
	public interface IDeviceResponse
	{
		/// <summary>
		/// Classification of the response.
		/// </summary>
		ResponseClassification Classification { get; }

		/// <summary>
		/// Message sent by the device.
		/// </summary>
		string Message { get; }
	}
}
