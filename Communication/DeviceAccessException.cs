/*
 * Exception raised for device access failures; its constructors are internal, so only this
 * assembly creates it.
 */
using System;

namespace SafetyTool.Communication
{
    public sealed class DeviceAccessException : Exception
    {
        internal DeviceAccessException(string message) : base(message)
        {
        }

        internal DeviceAccessException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
