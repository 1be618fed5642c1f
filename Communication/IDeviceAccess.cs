using SafetyTool.Communication.Commands;

namespace SafetyTool.Communication
{
    /// <summary>
    /// Provides access to safety unit.
    /// </summary>
    public interface IDeviceAccess
    {
        /// <summary>
        /// Provides connection status.
        /// </summary>
        bool IsConnected { get; }

        /// <summary>
        /// Occurs when the request should be retried.
        /// </summary>
        event RetryTransmissionEventHandler RetryTransmission;

        /// <summary>
        /// Checks connection to safety unit.
        /// </summary>
        void Connect();

        /// <summary>
        /// Changes the password of the given safety unit.
        /// </summary>
        /// <param name="user">User name to log into.</param>
        /// <param name="password">New password.</param>
        void ChangePassword(string user, string password);

        /// <summary>
        /// Closes a session.
        /// </summary>
        void CloseSession();

        /// <summary>
        /// Opens a session with the given safety unit.
        /// </summary>
        /// <param name="user">User to open session for.</param>
        /// <param name="password">Password to open session with.</param>
        void OpenSession(string user, string password);

        /// <summary>
        /// Reads the given safety parameter.
        /// </summary>
        /// <typeparam name="T">Result type.</typeparam>
        /// <param name="moduleNumber">Module number.</param>
        /// <param name="objectNumber">Object number.</param>
        /// <returns>Read parameter.</returns>
        ISafetyParameterResult<T> ReadParameter<T>(byte moduleNumber, byte objectNumber) where T : struct;

        /// <summary>
        /// Reads the given base parameter.
        /// </summary>
        /// <typeparam name="T">Result type.</typeparam>
        /// <param name="componentNumber">Component number.</param>
        /// <param name="objectNumber">Object number.</param>
        /// <returns>Read parameter.</returns>
        IParameterResult<T> ReadBaseParameter<T>(byte componentNumber, ushort objectNumber) where T : struct;

        /// <summary>
        /// Resets to factory settings.
        /// </summary>
        /// <param name="user">User to log in.</param>
        void ResetToFactorySettings(string user);

        /// <summary>
        /// Validates the given safety parameter.
        /// </summary>
        /// <typeparam name="T">Parameter type.</typeparam>
        /// <param name="moduleNumber">Module number.</param>
        /// <param name="objectNumber">Object number.</param>
        /// <param name="value">Value to validate.</param>
        /// <returns>Validation status.</returns>
        ISafetyParameterResult<T> ValidateParameter<T>(byte moduleNumber, byte objectNumber, T value) where T : struct;

        /// <summary>
        /// Writes the given safety parameter.
        /// </summary>
        /// <typeparam name="T">Parameter type.</typeparam>
        /// <param name="moduleNumber">Module number.</param>
        /// <param name="objectNumber">Object number.</param>
        /// <param name="value">Value to write.</param>
        /// <returns>Writing and validation status status.</returns>
        ISafetyParameterResult<T> WriteParameter<T>(byte moduleNumber, byte objectNumber, T value) where T : struct;

        /// <summary>
        /// Checks if the given parameter is within its tolerance range.
        /// </summary>
        /// <typeparam name="T">Parameter type.</typeparam>
        /// <param name="moduleNumber">Module number.</param>
        /// <param name="objectNumber">Object number.</param>
        /// <param name="value">Value to check.</param>
        /// <returns>Result of the check.</returns>
        WithinToleranceCheckResult IsParameterWithinTolerance<T>(byte moduleNumber, byte objectNumber, T value) where T : struct;

        /// <summary>
        /// Saves all read and valid parameters to the given file.
        /// </summary>
        /// <param name="filename">Filename to save.</param>
        /// <param name="callback">Callback called on progress.</param>
        void SaveParameters(string filename, ProgressCallback callback);

        /// <summary>
        /// Loads all parameters to the given file.
        /// </summary>
        /// <param name="filename">Filename to load.</param>
        /// <param name="callback">Callback called on progress.</param>
        void LoadParameters(string filename, ProgressCallback callback);

        /// <summary>
        /// Executes a command.
        /// </summary>
        /// <param name="command">Command to execute.</param>
        void ExecuteCommand(ICommand command);

        /// <summary>
        /// Executes a base command.
        /// </summary>
        /// <param name="command">Command to execute.</param>
        void ExecuteBaseCommand(BaseCommand command);

        /// <summary>
        /// Reads the validation code of the device.
        /// </summary>
        /// <returns>Validation code.</returns>
        uint ReadValidationCode();

        /// <summary>
        /// Executes a total validation of the device.
        /// </summary>
        /// <param name="validationCode">Validation code to check with device</param>
        void ExecuteTotalValidation(string validationCode);
    }
}
