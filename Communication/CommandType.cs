namespace SafetyTool.Communication
{
    /// <summary>
    /// Message type.
    /// </summary>
    internal enum CommandType
    {
        /// <summary>
        /// Initiate a session with save communication.
        /// </summary>
        OpenSession,

        /// <summary>
        /// Close a session with safe access.
        /// </summary>
        CloseSession,

        /// <summary>
        /// Read an object.
        /// </summary>
        ReadParameter,

        /// <summary>
        /// Write an object in RAM.
        /// </summary>
        WriteParameter,

        /// <summary>
        /// Write and validate a new object value or only validating an already changed object.
        /// </summary>
        ValidateParameter,
 
        /// <summary>
        /// Change a password.
        /// </summary>
        ChangePassword,

        /// <summary>
        /// Reset the unit to factory settings.
        /// </summary>
        ResetToFactorySettings,

        /// <summary>
        /// Execute a command.
        /// </summary>
        ExecuteCommand,

        /// <summary>
        /// Read validation code.
        /// </summary>
        ReadValidationCode,

        /// <summary>
        /// Execute total validation.
        /// </summary>
        ExecuteTotalValidation,
    }
}
