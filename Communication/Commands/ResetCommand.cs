namespace SafetyTool.Communication.Commands
{
    using SafetyTool.BaseUnits.DataTypes;

    /// <summary>
    /// This command resets the safety module.
    /// </summary>
    public sealed class ResetCommand : SafetyToolModuleCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResetCommand"/> class.
        /// </summary>
        internal ResetCommand()
        {
        }

        /// <inheritdoc />
        public override CmdEnum Value => CmdEnum.Reset;

        /// <inheritdoc />
        public override bool IsSessionRequired => false;

        /// <inheritdoc />
        public override bool IsSessionClosedAfterExecution => true;
    }
}
