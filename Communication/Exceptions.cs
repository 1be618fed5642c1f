using System;


namespace SafetyTool.Communication
{
	/// <summary>Gets thrown, if while FLASH operations no answer has come from the programming unit.</summary>
	public sealed class TimeoutException : Exception
	{

		/// <summary>
		/// Inside SafetyTool.Communication this name hides System.TimeoutException, so a catch
		/// written for the system type does not catch this one.
		/// </summary>
		internal TimeoutException(string message) : base(message)
		{
		}

		internal TimeoutException(string message, Exception innerException) : base(message, innerException)
		{
		}

	}

	/// <summary>The exception thrown if the answer from the unit did not carry the same unique id.</summary>
	public sealed class WrongUniqueIdException : Exception
	{

		/// <summary>
		/// As with every exception here, the constructors are internal, so only this assembly
		/// raises it and other code can only catch it.
		/// </summary>
		internal WrongUniqueIdException(string message) : base(message)
		{
		}

		internal WrongUniqueIdException(string message, Exception innerException) : base(message, innerException)
		{
		}

	}

	/// <summary>Exception thrown when value is out of limits, and clamping is not allowed.</summary>
	public sealed class OutOfLimitsException : Exception
	{

		internal OutOfLimitsException(string message) : base(message)
		{
		}

		internal OutOfLimitsException(string message, Exception innerException) : base(message, innerException)
		{
		}

	}

	/// <summary>Exception thrown when value is out of tolerance.</summary>
	public sealed class OutOfToleranceException : Exception
	{

		internal OutOfToleranceException(string message) : base(message)
		{
		}

		internal OutOfToleranceException(string message, Exception innerException) : base(message, innerException)
		{
		}

	}

}
