namespace SafetyTool.Communication.Commands
{
    using SafetyTool.BaseUnits.DataTypes;

    /// <summary>
    /// This command loads the default parameters into the safety module.
    /// </summary>
    public sealed class LoadDefaultsCommand : SafetyToolModuleCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoadDefaultsCommand"/> class.
        /// </summary>
        internal LoadDefaultsCommand()
        {
        }

        /// <inheritdoc />
        public override CmdEnum Value => CmdEnum.LoadDefaults;

        /// <inheritdoc />
        public override bool IsSessionRequired => true;

        /// <inheritdoc />
        public override bool IsSessionClosedAfterExecution => false;
    }
}
