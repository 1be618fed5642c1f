/*
 * Exception for errors reported by a device; its internal constructors mean only this assembly
 * creates it.
 */
using System;

namespace SafetyTool.Communication
{
    public sealed class DeviceErrorException : Exception
    {
        internal DeviceErrorException(string message) : base(message)
        {
        }

        internal DeviceErrorException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
