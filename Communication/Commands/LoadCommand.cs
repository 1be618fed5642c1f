namespace SafetyTool.Communication.Commands
{
    using SafetyTool.BaseUnits.DataTypes;

    /// <summary>
    /// This command loads the safety module parameters from the non-volatile memory into the WorkSet.
    /// </summary>
    public sealed class LoadCommand : SafetyToolModuleCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoadCommand"/> class.
        /// </summary>
        internal LoadCommand()
        {
        }

        /// <inheritdoc />
        public override CmdEnum Value => CmdEnum.LoadParameters;

        /// <inheritdoc />
        public override bool IsSessionRequired => true;

        /// <inheritdoc />
        public override bool IsSessionClosedAfterExecution => false;
    }
}
