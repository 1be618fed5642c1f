namespace SafetyTool.Communication.Commands
{
    using SafetyTool.BaseUnits.DataTypes;

    /// <summary>
    /// This command saves the safety module parameters in the WorkSet to the non-volatile memory.
    /// </summary>
    public sealed class SaveCommand : SafetyToolModuleCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SaveCommand"/> class.
        /// </summary>
        internal SaveCommand()
        {
        }

        /// <inheritdoc />
        public override CmdEnum Value => CmdEnum.SaveParameters;

        /// <inheritdoc />
        public override bool IsSessionRequired => true;

        /// <inheritdoc />
        public override bool IsSessionClosedAfterExecution => false;
    }
}
