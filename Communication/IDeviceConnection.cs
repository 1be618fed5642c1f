namespace SafetyTool.Communication
{
	/// <summary>
	/// Access to a serial device.
	/// </summary>
	public interface IDeviceConnection
	{
		/// <summary>
		/// Check the connection status.
		/// </summary>
		/// <completionlist cref="IDeviceConnection"/>
		bool IsOnline();

		/// <summary>
		/// Connect and check connection.
		/// </summary>
		/// <completionlist cref="IDeviceConnection"/>
		/// <returns>Class that contain a serial response, response status and flag if occurs timeout.</returns>
		IDeviceResponse Connect();

		/// <summary>
		/// Send a request and return the readed response.
		/// </summary>
		/// <param name="request">Request to send.</param>
		/// <param name="callback">Callback method called on device response.</param>
		/// <param name="maximumProcessingTime">Maximum processing time of the request.</param>
		/// <completionlist cref="IDeviceConnection"/>
		void SendRequest(string request, DeviceResponseCallback callback, int maximumProcessingTime);

		/// <summary>
		/// Removes data from the serial input buffer.
		/// </summary>
		/// <completionlist cref="IDeviceConnection"/>
		void FlushInputBuffer();
	}
}
