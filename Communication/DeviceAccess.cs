/*
 * Exchanges parameter and control data with a device: each operation builds a message, sends it
 * through a MessageTransmitter, and turns the raw string values in the reply into typed display
 * values. Communication objects are found by module and object number or by name in the
 * communication object manager. Their base units from the base unit manager convert values, and
 * the parameter manager supplies limits and library defaults. The only session state is the
 * nullable uniqueId, which goes into every message built by the factory. Connect opens the link
 * and then checks that the device's parameter version is compatible with the library's.
 */
namespace SafetyTool.Communication {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Reflection;
    using log4net;
    using SafetyTool.BaseUnits;
    using SafetyTool.BaseUnits.DataTypes;
    using SafetyTool.CommunicationObjects;
    using SafetyTool.Communication.Commands;
    using SafetyTool.Communication.Messages;
    using SafetyTool.Parameters;
    using SafetyTool.Parameters.SafeParameterSet;


    /// <summary>
    /// This class implements the interface through which parameter
    /// data and control data can be exchanged with the device.
    /// </summary>
    public sealed class DeviceAccess : IDeviceAccess, IDisposable {
        /// <summary>
        /// One logger for the class, named after the declaring type through reflection; it records
        /// the session id reset in SendMessage and the version read retry in Connect.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IParameterManager parameterManager;
        private readonly IBaseUnitManager baseUnitManager;
        private readonly ICommunicationObjectManager communicationObjectManager;
        private readonly IMessageFactory messageFactory;
        /// <summary>
        /// One generator per instance, used only by CreateUniqueId to make session ids.
        /// </summary>
        private readonly Random randomEngine;
        /// <summary>
        /// Not readonly because Dispose sets it to null, which IsConnected checks for.
        /// </summary>
        private MessageTransmitter messageTransmitter;
        /// <summary>
        /// Null means no parameterization session. OpenSession sets it only after its send
        /// succeeds. CloseSession, commands flagged to end the session, and SendMessage on a
        /// rejected id clear it.
        /// </summary>
        private ushort? uniqueId;

        /// <summary>
        /// Raised again from the transmitter's own RetryTransmission event through
        /// OnRetryTransmission, so callers can watch retries without reaching the transmitter.
        /// </summary>
        public event RetryTransmissionEventHandler RetryTransmission;


        /// <summary>
        /// The transmitter is created and subscribed before the managers are stored; Dispose
        /// removes this subscription again. Only the three managers are null-checked here.
        /// </summary>
        internal DeviceAccess(IDeviceConnection deviceConnection, ICommunicationObjectManager communicationObjectManager,
            IBaseUnitManager baseUnitManager, IParameterManager parameterManager) {
            if (communicationObjectManager == null) {
                throw new ArgumentNullException("communicationObjectManager");
            }

            if (baseUnitManager == null) {
                throw new ArgumentNullException("baseUnitManager");
            }

            if (parameterManager == null) {
                throw new ArgumentNullException("parameterManager");
            }

            this.messageTransmitter = new MessageTransmitter(deviceConnection);
            this.messageTransmitter.RetryTransmission += OnRetryTransmission;
            this.communicationObjectManager = communicationObjectManager;
            this.baseUnitManager = baseUnitManager;
            this.parameterManager = parameterManager;
            this.randomEngine = new Random();
            this.messageFactory = this.CreateMessageFactory();
        }

        /// <summary>
        /// Reports false once Dispose has cleared the transmitter; otherwise the transmitter's own
        /// state decides.
        /// </summary>
        public bool IsConnected {
            get {
                if (this.messageTransmitter == null) {
                    return false;
                }

                return this.messageTransmitter.IsConnected;
            }
        }

        /// <summary>
        /// Connects the device.
        /// </summary>
        public void Connect() {
            // The link is opened first because the version reads below travel over the same
            // transmitter.
            this.messageTransmitter.Connect();

            // The library's definition gives both the object name to read and, through Default,
            // the version this library documents.
            IParameter<Revision> libraryParameterVersion = this.parameterManager.GetParameter<Revision>("commh_parameter_version");
            ISafetyParameterResult<Revision> actualDeviceParameterVersion;

            // On WrongUniqueIdException, SendMessage has already set uniqueId to null. The single
            // retry therefore goes out without a session id, and a second failure reaches the
            // caller.
            try {
                actualDeviceParameterVersion = this.ReadParameter<Revision>(libraryParameterVersion.Name);
            } catch (WrongUniqueIdException) {
                Log.Warn("Retry read parameter version after reset of UniqueId.");
                actualDeviceParameterVersion = this.ReadParameter<Revision>(libraryParameterVersion.Name);
            }

            ISafetyParameterResult<Revision> minimumSupportedParameterVersion = this.ReadParameter<Revision>("commh_supp_parameter_version_min");

            // Only Main and Sub of the default revision are used; a default with Main 3 and Sub 1
            // gives version 3.1.
            Version minimumDocumentedParameterVersion = new Version(libraryParameterVersion.Default.Main, libraryParameterVersion.Default.Sub);

            // The checker holds the device's minimum supported and actual versions. If it does not
            // accept the library's documented version, Connect throws NotCompatibleException while
            // the link stays open.
            ParameterVersionChecker parameterVersionChecker = new ParameterVersionChecker(minimumSupportedParameterVersion.Value, actualDeviceParameterVersion.Value);
            if (!(parameterVersionChecker.IsActual(minimumDocumentedParameterVersion))) {
                throw new NotCompatibleException(minimumDocumentedParameterVersion, parameterVersionChecker.ActualParameterVersion);
            }
        }

        /// <summary>
        /// Changes the user password.
        /// </summary>
        /// <param name="user">The name of the user.</param>
        /// <param name="password">The password.</param>
        public void ChangePassword(string user, string password) {
            if (user == null) {
                throw new ArgumentNullException("user");
            }

            if (password == null) {
                throw new ArgumentNullException("password");
            }

            // No open session is required here; uniqueId is sent as it is, null included.
            ChangePasswordMessage message = this.messageFactory.CreateMessage<ChangePasswordMessage>(CommandType.ChangePassword, this.uniqueId);
            message.User = user;
            message.Password = password;
            this.SendMessage(message);
        }

        /// <summary>
        /// Closes the session.
        /// </summary>
        public void CloseSession() {
            // uniqueId is cleared only after the send returns. A send that throws anything other
            // than WrongUniqueIdException leaves the id in place.
            CloseSessionMessage message = this.messageFactory.CreateMessage<CloseSessionMessage>(CommandType.CloseSession, this.uniqueId);
            this.SendMessage(message);
            this.uniqueId = null;
        }

        /// <summary>
        /// Opens the session.
        /// </summary>
        /// <param name="user">The name of user.</param>
        /// <param name="password">The password.</param>
        public void OpenSession(string user, string password) {
            if (user == null) {
                throw new ArgumentNullException("user");
            }

            if (password == null) {
                throw new ArgumentNullException("password");
            }

            // A new random id is made for each attempt but stored only after the device accepts
            // the message. A failed open keeps the previous uniqueId unless SendMessage cleared it
            // on WrongUniqueIdException.
            ushort newUniqueId = this.CreateUniqueId();
            OpenSessionMessage message = this.messageFactory.CreateMessage<OpenSessionMessage>(CommandType.OpenSession, newUniqueId);
            message.User = user;
            message.Password = password;
            this.SendMessage(message);
            this.uniqueId = newUniqueId;
        }

        /// <summary>
        /// Reads a parameter from device.
        /// </summary>
        /// <typeparam name="T">Generic connected device value type.</typeparam>
        /// <param name="moduleNumber">The module number.</param>
        /// <param name="objectNumber">The object number.</param>
        /// <returns>The parameter value.</returns>
        public ISafetyParameterResult<T> ReadParameter<T>(byte moduleNumber, byte objectNumber) where T : struct {
            // The base unit is resolved before any traffic, so a T that does not fit the object's
            // base unit fails with InvalidDataTypeException without contacting the device.
            ICommunicationObject communicationObject = this.GetCommunicationObject(moduleNumber, objectNumber);
            IBaseUnitValueConverter<T> baseUnit = this.GetBaseUnit<IBaseUnitValueConverter<T>>(communicationObject);

            ReadParameterMessage message = this.ReadParameter(communicationObject);

            T displayValue = baseUnit.ConvertMessageToDisplayValue(message.Value);
            // IsDirty comes straight from the device reply and is returned with the converted
            // value.
            return new SafetyParameterResult<T>(message.IsDirty, displayValue);
        }

        /// <summary>
        /// Reads a base parameter from device.
        /// </summary>
        /// <typeparam name="T">The requested display type.</typeparam>
        /// <param name="componentNumber">The component number.</param>
        /// <param name="objectNumber">The object number.</param>
        /// <returns>The read base parameter.</returns>
        public IParameterResult<T> ReadBaseParameter<T>(byte componentNumber, ushort objectNumber) where T : struct {
            // The cast to BaseCommunicationObject<T> happens before the send, so a wrong T fails
            // before any traffic.
            BaseCommunicationObject<T> communicationObject = this.GetBaseCommunicationObject<T>(componentNumber, objectNumber);

            // Base messages are built directly rather than by the factory, so they carry no
            // session id.
            ReadBaseParameterMessage message = new ReadBaseParameterMessage();
            message.ComponentNumber = componentNumber;
            message.ObjectNumber = objectNumber;

            this.SendMessage(message);

            // The communication object converts the value itself; no base unit from the base unit
            // manager is involved.
            return new ParameterResult<T>(communicationObject.ConvertValue(message.Value));
        }

        /// <summary>
        /// Resets to factory settings.
        /// </summary>
        /// <param name="user">The User name.</param>
        public void ResetToFactorySettings(string user) {
            if (user == null) {
                throw new ArgumentNullException("user");
            }

            // Like ChangePassword, this does not check for an open session and sends uniqueId as
            // it stands.
            ResetToFactorySettingsMessage message = this.messageFactory.CreateMessage<ResetToFactorySettingsMessage>(CommandType.ResetToFactorySettings, this.uniqueId);
            message.User = user;
            this.SendMessage(message);
        }

        /// <summary>
        /// Validates the parameter value with device value.
        /// </summary>
        /// <typeparam name="T">Data type of the value.</typeparam>
        /// <param name="moduleNumber">The module number.</param>
        /// <param name="objectNumber">The object number.</param>
        /// <param name="value">The value.</param>
        /// <returns>The written parameter.</returns>
        public ISafetyParameterResult<T> ValidateParameter<T>(byte moduleNumber, byte objectNumber, T value) where T : struct {
            ICommunicationObject communicationObject = this.GetCommunicationObject(moduleNumber, objectNumber);
            // The base unit lookup comes before the writable check, so a type mismatch is reported
            // ahead of a read-only object.
            IBaseUnitValueConverter<T> baseUnit = this.GetBaseUnit<IBaseUnitValueConverter<T>>(communicationObject);

            if (!communicationObject.IsWriteable) {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "CommunicationObject {0} is readonly and can not be validated.", communicationObject.ObjectName));
            }

            // Equal validation
            // Not using this.WriteParameter because it doesn't support an equal state
            ReadParameterMessage currentValue = this.ReadParameter(communicationObject);
            // Display values are compared with the base unit's exact AreEqual; no tolerance is
            // allowed here, unlike in WriteParameter.
            T currentDisplayValue = baseUnit.ConvertMessageToDisplayValue(currentValue.Value);
            if (!baseUnit.AreEqual(value, currentDisplayValue)) {
                throw new DeviceAccessException(string.Format("Value {0} is not equal to actual value {1} of device.", value, currentDisplayValue));
            }

            // Validation Message
            ValidateParameterMessage message = this.messageFactory.CreateMessage<ValidateParameterMessage>(CommandType.ValidateParameter, this.uniqueId);
            message.CommunicationObject = communicationObject;
            // The raw string just read from the device is sent back rather than a conversion of
            // the caller's value, so the validation refers to exactly what the device holds.
            message.Value = currentValue.Value;
            this.SendMessage(message);

            // Re-Read value after validation
            currentValue = this.ReadParameter(communicationObject);
            T revalidatedDisplayValue = baseUnit.ConvertMessageToDisplayValue(currentValue.Value);
            // Value and IsDirty come from the read after validation, so the caller sees the state
            // the device reports after the validate command.
            return new SafetyParameterResult<T>(currentValue.IsDirty, revalidatedDisplayValue);
        }

        /// <summary>
        /// Writes the parameter value to device.
        /// </summary>
        /// <typeparam name="T">Data type of the value.</typeparam>
        /// <param name="moduleNumber">The module number.</param>
        /// <param name="objectNumber">The object number.</param>
        /// <param name="value">The value.</param>
        /// <returns>The written parameter.</returns>
        public ISafetyParameterResult<T> WriteParameter<T>(byte moduleNumber, byte objectNumber, T value) where T : struct {
            ICommunicationObject communicationObject = this.GetCommunicationObject(moduleNumber, objectNumber);
            IBaseUnitValueConverter<T> baseUnit = this.GetBaseUnit<IBaseUnitValueConverter<T>>(communicationObject);
            // Limits come from the library's parameter definition with the same module and object
            // numbers.
            IParameter<T> parameter = this.GetParameter<T>(moduleNumber, objectNumber);

            if (!communicationObject.IsWriteable) {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "CommunicationObject {0} is readonly and can not be written.", communicationObject.ObjectName));
            }

            // Limits are checked on the display value before conversion, so an out-of-range value
            // never reaches the device.
            if(!parameter.IsWithinLimits(value)){
                throw new OutOfLimitsException(string.Format(CultureInfo.CurrentCulture,
                    "Value {0} is not within limits of the parameter specification (Min {1}, Max {2}).", value, parameter.Minimum, parameter.Maximum));
            }

            // The value is converted once. That string is both sent and used as the expected value
            // in the readback check.
            string messageValue = baseUnit.ConvertDisplayToMessageValue(value);

            WriteParameterMessage writeMessage = this.messageFactory.CreateMessage<WriteParameterMessage>(CommandType.WriteParameter, this.uniqueId);
            writeMessage.CommunicationObject = communicationObject;
            writeMessage.Value = messageValue;

            this.SendMessage(writeMessage);
            // Reading back after the write makes the device's stored value, which may differ from
            // the sent string, the one that gets checked and returned.
            ReadParameterMessage readMessage = this.ReadParameter(communicationObject);
            string result = readMessage.Value;

            // Tolerance is checked only for objects flagged as parameters; other writable objects
            // return whatever was read back. The exception is thrown after the write has already
            // been sent.
            if (communicationObject.IsParameter) {
                if (!this.IsWithinTolerance(messageValue, result, communicationObject, baseUnit)) {
                    throw new OutOfToleranceException(string.Format(CultureInfo.CurrentCulture,
                        "Value {0} is not within tolerance of the expect device value {1}.", result, messageValue));
                }
            }

            T displayValue = baseUnit.ConvertMessageToDisplayValue(readMessage.Value);
            return new SafetyParameterResult<T>(readMessage.IsDirty, displayValue);
        }

        /// <summary>
        /// Determines whether parameter is within tolerance of the given value.
        /// </summary>
        /// <typeparam name="T">Data type of the value.</typeparam>
        /// <param name="moduleNumber">The module number.</param>
        /// <param name="objectNumber">The object number.</param>
        /// <param name="value">The value.</param>
        /// <returns>The result of the tolerance check.</returns>
        public WithinToleranceCheckResult IsParameterWithinTolerance<T>(byte moduleNumber, byte objectNumber, T value) where T : struct {
            ICommunicationObject communicationObject = this.GetCommunicationObject(moduleNumber, objectNumber);
            IBaseUnitValueConverter<T> baseUnit = this.GetBaseUnit<IBaseUnitValueConverter<T>>(communicationObject);
            IParameter<T> parameter = this.GetParameter<T>(moduleNumber, objectNumber);

            // Unlike WriteParameter, a limits failure returns Invalid instead of throwing, and the
            // device is not contacted. There is no writable check in this method.
            if (!parameter.IsWithinLimits(value)) {
                return WithinToleranceCheckResult.Invalid;
            }

            string expectedDeviceValue = baseUnit.ConvertDisplayToMessageValue(value);

            ReadParameterMessage readMessage = this.ReadParameter(communicationObject);
            string actualDeviceValue = readMessage.Value;
            // Three outcomes are possible, all compared on raw device strings. A value within the
            // object's InternalQuantification that is also exactly equal gives Equal. A value
            // within that tolerance but not equal gives Tolerated. Anything else gives Different.
            if (this.IsWithinTolerance(expectedDeviceValue, actualDeviceValue, communicationObject, baseUnit)) {
                if (baseUnit.AreEqual(expectedDeviceValue, actualDeviceValue)) {
                    return WithinToleranceCheckResult.Equal;
                }

                return WithinToleranceCheckResult.Tolerated;
            }

            return WithinToleranceCheckResult.Different;
        }

        /// <summary>
        /// Saves the parameters to xml file possibly including progress information.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="callback">The callback.</param>
        public void SaveParameters(string filename, ProgressCallback callback) {
            if (filename == null) {
                throw new ArgumentNullException("filename");
            }

            // Raw device strings are collected, not display values, so the file stores exactly
            // what the device returned.
            var writableParameters = new System.Collections.Generic.List<SafeParameterData>();

            ICommunicationObject[] communicationObjects = this.communicationObjectManager.GetCommunicationObjects();
            // Progress is i divided by the count and is reported for every object, skipped ones
            // included. With 4 objects it reports 0, 0.25, 0.5 and 0.75, never 1.0. An empty array
            // makes no callback and no division.
            for (int i = 0; i < communicationObjects.Length; i++) {
                ICommunicationObject communicationObject = communicationObjects[i];

                // Only objects that are both parameters and writable are saved, the same filter
                // LoadParameters applies when writing back.
                if (communicationObject.IsParameter && communicationObject.IsWriteable) {
                    SafeParameterData parameterData = new SafeParameterData(communicationObject);
                    ReadParameterMessage message = this.ReadParameter(communicationObject);
                    parameterData.Value = message.Value;
                    writableParameters.Add(parameterData);
                }

                if (callback != null) {
                    callback((double)i/communicationObjects.Length);
                }
            }

            // Create XmlDocument
            uint validationCode = this.ReadValidationCode();

            // The validation code is read after all parameter reads and stored with the set.
            // LoadParameters later passes it to ExecuteTotalValidation.
            SafeParameterSetDocumentV4 document = new SafeParameterSetDocumentV4();
            document.ValidationCode = validationCode;
            // Records which pre-configuration the current communication objects belong to.
            document.ReferencedPreConfig = this.communicationObjectManager.PreConfigGuid;
            
            // get version for backward compatibility in parameter set file
            ISafetyParameterResult<Revision> revision = this.ReadParameter<Revision>("commh_parameter_version");
            // Only Main and Sub are kept, so Main 3 and Sub 1 are stored as "3.1". LoadParameters
            // parses that string back with Version.
            Version parameterSetVersion = new Version(revision.Value.Main,revision.Value.Sub);
            document.ParameterVersion = parameterSetVersion.ToString();

            // get serialnumber of the connected device
            document.SerialNumberMotorController = this.ReadBaseParameter<uint>("srvc_device_serial_num").Value.ToString(CultureInfo.InvariantCulture);
            uint safetyModuleSerialNumberHi = this.ReadBaseParameter<uint>("srvc_fsm_act_ser_hi").Value;
            uint safetyModuleSerialNumberMid = this.ReadBaseParameter<uint>("srvc_fsm_act_ser_mid").Value;
            uint safetyModuleSerialNumberLo = this.ReadBaseParameter<uint>("srvc_fsm_act_ser_lo").Value;
            // Each 32-bit value gives up to four characters, high word first, so the safety module
            // serial number has at most twelve characters.
            string safetyModuleSerialNumber = ConvertAsciiHexToString(safetyModuleSerialNumberHi) + ConvertAsciiHexToString(safetyModuleSerialNumberMid)
                                              + ConvertAsciiHexToString(safetyModuleSerialNumberLo);
            document.SerialNumberSafetyModule = safetyModuleSerialNumber;

            document.SafeParameters = writableParameters.ToArray();

            // Any failing device read throws before Save is reached, so this call writes the file
            // only after every read has succeeded.
            document.Save(filename);
        }

        /// <summary>
        /// Loads the parameters from xml file possibly including progress information.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="callback">The callback.</param>
        /// <exception cref="ParameterVersionNotSupportedException">Do not support given version of parameterset.</exception>
        /// <exception cref="ParameterVersionOutdatedException">Parameterset is outdated.</exception>
        public void LoadParameters(string filename, ProgressCallback callback) {
            if (filename == null) {
                throw new ArgumentNullException("filename");
            }

            var documentManager = new SafeParameterSetDocumentManager();
            SafeParameterSetDocument document = documentManager.OpenDocument(filename);

            // Check export parameter version
            ISafetyParameterResult<Revision> minimumSupportedParameterVersion = this.ReadParameter<Revision>("commh_supp_parameter_version_min");
            ISafetyParameterResult<Revision> actualDeviceParameterVersion = this.ReadParameter<Revision>("commh_parameter_version");
            ParameterVersionChecker parameterVersionChecker = new ParameterVersionChecker(minimumSupportedParameterVersion.Value, actualDeviceParameterVersion.Value);

            // Version(string) needs at least a major and a minor part, such as "3.1"; a malformed
            // string throws before any check.
            Version parameterSetVersion = new Version(document.ParameterVersion);

            // Outdated is tested before unsupported, so a set that fails both reports
            // ParameterVersionOutdatedException.
            if (parameterVersionChecker.IsOutdated(parameterSetVersion)) {
                throw new ParameterVersionOutdatedException(parameterSetVersion, parameterVersionChecker.MinimumSupportedParameterVersion);
            }

            if (parameterVersionChecker.IsNotSupported(parameterSetVersion)) {
                throw new ParameterVersionNotSupportedException(parameterSetVersion, parameterVersionChecker.ActualParameterVersion);
            }

            // Each entry is looked up by its module and object numbers, and entries that are no
            // longer writable parameters are skipped. Values are sent as raw strings with no limit
            // check, tolerance check or readback, unlike in WriteParameter. Progress is reported
            // as in SaveParameters.
            for (int i = 0; i < document.SafeParameters.Length; i++) {
                var data = document.SafeParameters[i];

                ICommunicationObject communicationObject = this.communicationObjectManager.GetCommunicationObjectById(data.ModuleNumber, data.ObjectNumber);
                if (communicationObject.IsParameter && communicationObject.IsWriteable) {
                    WriteParameterMessage message = this.messageFactory.CreateMessage<WriteParameterMessage>(CommandType.WriteParameter, this.uniqueId);
                    message.CommunicationObject = communicationObject;
                    message.Value = data.Value;
                    this.SendMessage(message);
                }

                if (callback != null) {
                    callback((double)i / document.SafeParameters.Length);
                }
            }

            // Total validation uses the set's own major and minor version and its stored
            // validation code. The public overload uses the library default instead.
            this.ExecuteTotalValidation(new Revision((ushort)parameterSetVersion.Major, (ushort)parameterSetVersion.Minor), document.ValidationCode);
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="command">The command.</param>
        public void ExecuteCommand(ICommand command) {
            // Commands are written to the object at module 0, object 2, whose base unit must
            // convert CmdEnum values; otherwise GetBaseUnit throws InvalidDataTypeException.
            ICommunicationObject communicationObject = this.GetCommunicationObject(0, 2);
            IBaseUnitValueConverter<CmdEnum> baseUnit = this.GetBaseUnit<IBaseUnitValueConverter<CmdEnum>>(communicationObject);

            string messageValue = baseUnit.ConvertDisplayToMessageValue(command.Value);

            // The session check follows the conversion, so a value that cannot be converted fails
            // first. Commands that need no session may go out with a null id.
            if (command.IsSessionRequired && this.uniqueId == null) {
                throw new DeviceAccessException(string.Format(CultureInfo.CurrentCulture, "Parametriersitzung required to execute command {0}.", command.Value));
            }

            WriteParameterMessage message = this.messageFactory.CreateMessage<WriteParameterMessage>(CommandType.ExecuteCommand, this.uniqueId);
            message.CommunicationObject = communicationObject;
            message.Value = messageValue;
            // The command's own maximum processing time replaces the message's standard one.
            message.OverwriteStandardMaximumProcessingTime(command.MaximumProcessingTime);
            this.SendMessage(message);

            // For commands flagged as ending the session, the id is dropped locally after a
            // successful send, with no CloseSession message.
            if (command.IsSessionClosedAfterExecution) {
                this.uniqueId = null;
            }
        }

        public void ExecuteBaseCommand(BaseCommand command) {
                // Base commands go to the base object found under this name and bypass the
                // factory, so no session id is sent.
                IBaseCommunicationObject communicationObject = this.communicationObjectManager.GetBaseCommunicationObjectByName("rs232_kommando");
                // The command's numeric value is written as eight upper-case hex digits; 26
                // becomes "0000001A".
                WriteBaseParameterMessage message = new WriteBaseParameterMessage{
                    ComponentNumber = communicationObject.ComponentNumber
                    , ObjectNumber = communicationObject.ObjectNumber
                    , Value = string.Format(CultureInfo.InvariantCulture, "{0:X08}", (uint)command)
                };

                this.SendMessage(message);
        }

        public uint ReadValidationCode() {
            // ValidationCode is read from the same message object after the send, which is where
            // the reply's value is placed.
            ReadValidationCodeMessage message = this.messageFactory.CreateMessage<ReadValidationCodeMessage>(CommandType.ReadValidationCode, this.uniqueId);
            this.SendMessage(message);

            return message.ValidationCode;
        }

        /// <summary>
        /// Execute total validation with the given validation code.
        /// </summary>
        /// <param name="validationCode">The validation code.</param>
        public void ExecuteTotalValidation(string validationCode) {
            // Parsing is in base 16, so "1A2B" gives 6699.
            uint validationCodeBase;

            try {
                // Convert.ToUInt32 with base 16 also accepts a "0x" prefix, and gives 0 for a null
                // code.
                validationCodeBase = Convert.ToUInt32(validationCode, 16);
            }
            catch (Exception ex) {
                // Only parse errors are wrapped in a FormatException; other exceptions are
                // rethrown unchanged.
                if (ex is FormatException || ex is OverflowException) {
                    throw new FormatException("The given validationcode doesn't meet the specifications. Check hex format and uint data type.", ex);
                }

                throw;
            }

            // The revision sent is the library's default for the parameter version, not a value
            // read from the device.
            IParameter<Revision> supportedParameterVersionParameter = this.parameterManager.GetParameter<Revision>("commh_parameter_version");

            this.ExecuteTotalValidation(supportedParameterVersionParameter.Default, validationCodeBase);
        }

        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "Event source logic is separated in MessageTransmitter.")]
        private void OnRetryTransmission(RetryTransmissionEventArgs args) {
            // The event is read once, as in MessageTransmitter, so a handler removed on another
            // thread after the check cannot leave it null.
            RetryTransmissionEventHandler handler = this.RetryTransmission;
            if (handler != null) {
                handler(args);
            }
        }

        /// <summary>
        /// The single factory used for every session-bound message of this instance.
        /// </summary>
        private MessageFactory CreateMessageFactory() {
            return new MessageFactory();
        }

        private ushort CreateUniqueId() {
            // Random.Next excludes its upper bound, so ids run from 1 to 65534. 0 and 65535 never
            // occur, and the conversion to ushort cannot overflow.
            int randomValue = this.randomEngine.Next(1, ushort.MaxValue);
            return Convert.ToUInt16(randomValue);
        }

        /// <summary>
        /// Resolves the name to module and object numbers and reads through the public overload, so
        /// the same base unit check and IsDirty handling apply.
        /// </summary>
        private ISafetyParameterResult<T> ReadParameter<T>(string communicationObjectName) where T : struct {
            ICommunicationObject communicationObject = this.communicationObjectManager.GetCommunicationObjectByName(communicationObjectName);
            return this.ReadParameter<T>(communicationObject.ModuleNumber, communicationObject.ObjectNumber);
        }

        /// <summary>
        /// Resolves the name to component and object numbers and reads through the public base
        /// overload, including its type check.
        /// </summary>
        private IParameterResult<T> ReadBaseParameter<T>(string objectName) where T : struct {
            IBaseCommunicationObject communicationObject = this.communicationObjectManager.GetBaseCommunicationObjectByName(objectName);
            return this.ReadBaseParameter<T>(communicationObject.ComponentNumber, communicationObject.ObjectNumber);
        }

        /// <summary>
        /// This is the shared read for every path that needs the raw device string. The returned
        /// message holds Value and IsDirty once the send has completed.
        /// </summary>
        private ReadParameterMessage ReadParameter(ICommunicationObject communicationObject) {
            ReadParameterMessage message = this.messageFactory.CreateMessage<ReadParameterMessage>(CommandType.ReadParameter, this.uniqueId);
            message.CommunicationObject = communicationObject;
            this.SendMessage(message);

            return message;
        }

        private void ExecuteTotalValidation(Revision parameterVersion, uint validationCode) {
            ICommunicationObject communicationObject = this.communicationObjectManager.GetCommunicationObjectByName("commh_parameter_version");
            // The direct cast requires the parameter version object's base unit to be a
            // BaseUnit<Revision, uint>. Any other type throws InvalidCastException, which is not
            // wrapped here.
            BaseUnit<Revision, uint> baseUnit = (BaseUnit<Revision, uint>)this.baseUnitManager.GetBaseUnit(communicationObject.BaseUnit);

            ExecuteTotalValidationMessage message = this.messageFactory.CreateMessage<ExecuteTotalValidationMessage>(CommandType.ExecuteTotalValidation, this.uniqueId);
            // The revision is converted to the device's uint form before sending.
            message.ParameterVersion = baseUnit.ConvertDisplayToDeviceValue(parameterVersion);
            message.ValidationCode = validationCode;
            this.SendMessage(message);
        }

        /// <summary>
        /// Sends the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <exception cref="WrongUniqueIdException">Message could not be sent, because unique id for communication with device is wrong.</exception>
        private void SendMessage(IMessage message) {
            // Every send of this class passes through here, so a rejected id clears the session
            // state in one place.
            try {
                this.messageTransmitter.SendMessage(message);
            } catch (WrongUniqueIdException) {
                // The id is logged and cleared only if one was set, but the exception is rethrown
                // either way. Callers such as Connect decide whether to retry.
                if (this.uniqueId != null) {
                    Log.ErrorFormat("UniqueId {0} is no longer valid and will be reset.", this.uniqueId.Value.ToString());
                    this.uniqueId = null;
                }

                // Rethrow
                throw;
            }
        }

        /// <summary>
        /// Determines whether parameter is within tolerance of the given value.
        /// </summary>
        /// <typeparam name="T">Data type of the value.</typeparam>
        /// <param name="expectedDeviceValue">The expected device value.</param>
        /// <param name="actualDeviceValue">The actual device value.</param>
        /// <param name="communicationObject">The communication object.</param>
        /// <param name="baseUnit">The base unit.</param>
        /// <returns>True, if the value are within tolerance.</returns>
        private bool IsWithinTolerance<T>(string expectedDeviceValue, string actualDeviceValue, ICommunicationObject communicationObject, IBaseUnitValueConverter<T> baseUnit) where T : struct {
            // The object's InternalQuantification sets the allowed difference and is passed to the
            // three-argument AreEqual on the raw device strings.
            return baseUnit.AreEqual(expectedDeviceValue, actualDeviceValue, communicationObject.InternalQuantification);
        }

        /// <summary>
        /// Gets the base unit.
        /// </summary>
        /// <typeparam name="T">Requested base unit type.</typeparam>
        /// <param name="communicationObject">A communication object.</param>
        /// <returns>The requested base unit instance.</returns>
        private T GetBaseUnit<T>(ICommunicationObject communicationObject) where T : IBaseUnit {
            // Both the lookup and the cast are inside the try. An InvalidCastException from either
            // becomes InvalidDataTypeException naming T and the object.
            try {
                IBaseUnit baseUnit = this.baseUnitManager.GetBaseUnit(communicationObject.BaseUnit);
                return (T)baseUnit;
            } catch (InvalidCastException invalidCastException) {
                throw new InvalidDataTypeException(string.Format(CultureInfo.InvariantCulture, "The specified typeparameter {0} is invalid for the communication object {1}.", typeof(T), communicationObject.ObjectName),
                    invalidCastException);
            }
        }

        private IParameter<T> GetParameter<T>(byte moduleNumber, byte objectNumber) where T : struct {
            return this.parameterManager.GetParameter<T>(moduleNumber, objectNumber);
        }

        private ICommunicationObject GetCommunicationObject(byte moduleNumber, byte objectNumber) {
            return this.communicationObjectManager.GetCommunicationObjectById(moduleNumber, objectNumber);
        }

        private BaseCommunicationObject<T> GetBaseCommunicationObject<T>(byte componentNumber, ushort objectNumber) where T : struct {
            try {
                // Both the lookup and the cast are inside the try, so an InvalidCastException from
                // either is reported with T and the two numbers.
                IBaseCommunicationObject communicationObject = this.communicationObjectManager.GetBaseCommunicationObjectById(componentNumber, objectNumber);

                return (BaseCommunicationObject<T>)communicationObject;
            } catch (InvalidCastException invalidCastException) {
                throw new InvalidDataTypeException(string.Format(CultureInfo.InvariantCulture, "The specified typeparameter {0} is invalid for the communication object {1}:{2}.", typeof(T), componentNumber, objectNumber),
                    invalidCastException);
            }
        }

        /// <summary>
        /// Converts Ascii-Hex-Value with up to 4 Char a 4 Bytes from MSB to LSB
        /// to a string while ignoring all none character values.
        /// </summary>
        /// <param name="asciiHex">The ascii hex.</param>
        /// <returns>The string.</returns>
        private static string ConvertAsciiHexToString(uint asciiHex) {
            // Bytes are taken from most to least significant, and each is kept only if it is a
            // letter or digit. For 0x41420043 this keeps 'A' and 'B', skips the zero byte, then
            // keeps 'C', giving "ABC".
            string returnString = string.Empty;

            for (int i = 3; i > -1; i--) {
                char character = (char)((asciiHex >> (i * 8)) & 0xFF);
                if (char.IsLetterOrDigit(character)) {
                    returnString += string.Format("{0}", character);
                }
            }

            return returnString;
        }

        /// <summary>
        /// The handler added in the constructor is removed before the transmitter is disposed.
        /// Setting the field to null makes a second call do nothing and makes IsConnected return
        /// false.
        /// </summary>
        public void Dispose() {
            if (this.messageTransmitter != null) {
                this.messageTransmitter.RetryTransmission -= this.OnRetryTransmission;
                this.messageTransmitter.Dispose();
                this.messageTransmitter = null;
            }
        }
    }
}
