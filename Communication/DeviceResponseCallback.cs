namespace SafetyTool.Communication
{
	/// <summary>
	/// The delegate for callback function of <see cref="DeviceConnection.SendRequest"/> operation. This allow to avoid direct dependency to the sender.
	/// </summary>
	/// <param name="response">Device answer.</param>
	public delegate void DeviceResponseCallback(IDeviceResponse response);
}
