/*
 * Exception that wraps an inner cause with a message; only its own assembly can create it.
 */
using System;


namespace SafetyTool.BaseUnits
{
	public sealed class ConvertException : Exception
	{
		internal ConvertException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

	}
}
