namespace SafetyTool.Communication.Commands
{
    using SafetyTool.BaseUnits.DataTypes;

    /// <summary>
    /// This command acknowledges the current errors in the safety module.
    /// </summary>
    public sealed class AcknowledgeErrorCommand : SafetyToolModuleCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AcknowledgeErrorCommand"/> class.
        /// </summary>
        internal AcknowledgeErrorCommand()
        {
        }

        /// <inheritdoc />
        public override CmdEnum Value => CmdEnum.AcknowledgeError;

        /// <inheritdoc />
        public override bool IsSessionRequired => false;

        /// <inheritdoc />
        public override bool IsSessionClosedAfterExecution => false;
    }
}
