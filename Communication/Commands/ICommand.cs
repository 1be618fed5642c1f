using SafetyTool.BaseUnits.DataTypes;

namespace SafetyTool.Communication.Commands
{
	/// <summary>
	/// Command object.
	/// </summary>
	public interface ICommand
	{
		/// <summary>
		/// Internal identifier of the command.
		/// </summary>
		CmdEnum Value { get; }

		/// <summary>
		/// Flag, if session is needed for a commmand.
		/// </summary>
		bool IsSessionRequired { get;}

		/// <summary>
		/// Returns the maximum processing time of the command.
		/// </summary>
		int MaximumProcessingTime { get; }

		/// <summary>
		/// Returns true if a session is closed after the message is executed.
		/// </summary>
		bool IsSessionClosedAfterExecution { get; }
	}
}
