namespace SafetyTool.Communication.Commands
{
    using SafetyTool.BaseUnits.DataTypes;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents a general command of the safety module.
    /// </summary>
    /// <seealso cref="ICommand" />
    [DebuggerDisplay("{" + nameof(Value) + "}")]
    public abstract class SafetyToolModuleCommand : ICommand
    {
        public abstract CmdEnum Value { get; }

        /// <summary>
        /// The default is Message.SpecialMaximumProcessingTime, 2700 ms; a command that must finish
        /// faster has to override this value.
        /// </summary>
        public virtual int MaximumProcessingTime => Message.SpecialMaximumProcessingTime;

        public abstract bool IsSessionRequired { get; }

        public abstract bool IsSessionClosedAfterExecution { get; }
    }
}
