namespace SafetyTool.Communication.Commands
{
    /// <summary>
    /// Provides access to all supported commands of the safety module.
    /// </summary>
    public static class SafetyModuleCommands
    {
        /// <summary>
        /// Initializes static members of the <see cref="SafetyModuleCommands"/> class.
        /// </summary>
        static SafetyModuleCommands()
        {
            // The five commands are created once here and then shared, so every caller gets the
            // same instance and the internal constructors stay hidden from other assemblies.
            Reset = new ResetCommand();
            Load = new LoadCommand();
            Save = new SaveCommand();
            LoadDefaults = new LoadDefaultsCommand();
            // The setters are private and only this constructor assigns them, so after type
            // initialization none of the properties is ever null.
            AcknowledgeError = new AcknowledgeErrorCommand();
        }

        /// <summary>
        /// Gets the reset command.
        /// </summary>
        public static ResetCommand Reset { get; private set; }

        /// <summary>
        /// Gets the Load command.
        /// </summary>
        public static LoadCommand Load { get; private set; }

        /// <summary>
        /// Gets the Save command.
        /// </summary>
        public static SaveCommand Save { get; private set; }

        /// <summary>
        /// Gets the LoadDefaults command.
        /// </summary>
        public static LoadDefaultsCommand LoadDefaults { get; private set; }

        /// <summary>
        /// Gets the AcknowledgeError command.
        /// </summary>
        public static AcknowledgeErrorCommand AcknowledgeError { get; private set; }
    }
}
