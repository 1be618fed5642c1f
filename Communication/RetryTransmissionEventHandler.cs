namespace SafetyTool.Communication
{
    /// <summary>
    /// Callback handler for <see cref="DeviceAccess.RetryTransmission"/>.
    /// </summary>
    /// <param name="args">Callback arguments.</param>
    public delegate void RetryTransmissionEventHandler(RetryTransmissionEventArgs args);
}
