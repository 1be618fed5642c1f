/*
 * Drives IDeviceAccess from DeviceAccessFactory against SimulatedSafetyModule through connection,
 * sessions, reads, writes, validation, tolerance checks, commands and parameter set files. Most
 * tests call Connect first, and those that change the device call Harness.Open, which also opens a
 * session. A written value stays unvalidated until ValidateParameter, a loaded set or total
 * validation confirms it. Refusals by the device surface as CommunicationErrorException with a
 * named error, while the access layer raises its own typed exceptions for versions, limits and
 * types. The last test garbles answers and follows them through the RetryTransmission events
 * collected in Harness.Retries.
 */
using System;
using System.Globalization;
using System.Linq;
using SafetyTool.BaseUnits;
using SafetyTool.BaseUnits.DataTypes;
using SafetyTool.Communication;
using SafetyTool.Communication.Commands;
using SafetyTool.CommunicationObjects;
using SafetyTool.Parameters.SafeParameterSet;
using SafetyTool.Stubs;
using Xunit;

namespace SafetyTool.Tests
{
    /// <summary>
    /// Communication, through DeviceAccessFactory and the device stand-in.
    /// </summary>
    public class CommunicationTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test has a fresh device and an empty
        /// Retries list.
        /// </summary>
        private readonly Harness harness = new Harness();

        private IDeviceAccess Access => this.harness.Access;

        [Fact]
        public void ConnectRefusesADeviceWhoseParameterVersionDoesNotFit()
        {
            this.Access.Connect();
            Assert.True(this.Access.IsConnected);

            // After object 0001 is overwritten the device reports parameter version 1.1, which the
            // next Connect compares with the application's 1.2 and refuses.
            this.harness.Device.SetObjectValue("0001", "00010001");
            NotCompatibleException exception = Assert.Throws<NotCompatibleException>(() => this.Access.Connect());

            Assert.Equal(new Version(1, 2), exception.ApplicationParameterVersion);
            Assert.Equal(new Version(1, 1), exception.DeviceParameterVersion);
        }

        [Fact]
        public void SessionOpensClosesAndChangesItsPassword()
        {
            this.harness.Open();
            // A second OpenSession on an already open session is refused by the device with a
            // named error.
            Assert.Equal("B_ST_ERROR_SESSION_ALREADY_OPEN", Assert.Throws<CommunicationErrorException>(() => this.Access.OpenSession(Harness.User, Harness.Password)).Error.Name);

            // The password is changed inside the open session, and closing afterwards lets the
            // test prove that the old password no longer opens one.
            this.Access.ChangePassword(Harness.User, "changed");
            this.Access.CloseSession();

            CommunicationErrorException wrongPassword = Assert.Throws<CommunicationErrorException>(() => this.Access.OpenSession(Harness.User, Harness.Password));
            Assert.Equal("B_ST_ERROR_WRONG_PASSWORD", wrongPassword.Error.Name);
            // The error carries both a symbolic name and a numeric id.
            Assert.Equal(22u, wrongPassword.Error.Id);
            this.Access.OpenSession(Harness.User, "changed");
            this.Access.CloseSession();

            // Without a session, a message that needs one is not even sent.
            Assert.Throws<ArgumentNullException>(() => this.Access.CloseSession());
        }

        [Fact]
        public void SafetyAndBaseParametersAreRead()
        {
            this.Access.Connect();

            // Component 2, object 1 is sls_speed_limit, which ParametersTests finds under both
            // keys. Right after Connect it reads as its default 256 and counts as validated.
            ISafetyParameterResult<decimal> speed = this.Access.ReadParameter<decimal>(2, 1);
            Assert.Equal(256m, speed.Value);
            Assert.True(speed.IsValidated);
            Assert.Equal(new Revision(1, 2), this.Access.ReadParameter<Revision>(0, 1).Value);

            IBaseCommunicationObject serial = this.harness.CommunicationObjects.GetBaseCommunicationObjectByName(KnownBaseCommunicationObjectNames.DeviceSerialNumber);
            // 4711 is the serial that Harness passes to SimulatedSafetyModule.
            Assert.Equal(4711u, this.Access.ReadBaseParameter<uint>(serial.ComponentNumber, serial.ObjectNumber).Value);

            // Asking for int where the object holds a decimal or a uint throws
            // InvalidDataTypeException, for safety objects and base objects alike.
            Assert.Throws<InvalidDataTypeException>(() => this.Access.ReadParameter<int>(2, 1));
            Assert.Throws<InvalidDataTypeException>(() => this.Access.ReadBaseParameter<int>(serial.ComponentNumber, serial.ObjectNumber));
        }

        [Fact]
        public void ParameterIsWrittenCheckedAgainstItsLimitsAndValidated()
        {
            this.harness.Open();

            ISafetyParameterResult<decimal> written = this.Access.WriteParameter<decimal>(2, 1, 100m);
            Assert.Equal(100m, written.Value);
            // A freshly written value is not yet validated.
            Assert.False(written.IsValidated);

            // Validation must repeat the stored value exactly, so 101 against a stored 100 is
            // refused.
            Assert.Throws<DeviceAccessException>(() => this.Access.ValidateParameter<decimal>(2, 1, 101m));
            Assert.True(this.Access.ValidateParameter<decimal>(2, 1, 100m).IsValidated);

            // 3200.5 lies just above the maximum of 3200 that ParametersTests reads for this
            // parameter.
            Assert.Throws<OutOfLimitsException>(() => this.Access.WriteParameter<decimal>(2, 1, 3200.5m));
            // The Revision object at 0,1 cannot be written, and the attempt throws
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => this.Access.WriteParameter<Revision>(0, 1, new Revision(2, 0)));

            // The stop time is kept on a 1 ms grid inside the device; 12.5 ms reads back on it.
            Assert.Equal(12m, this.Access.WriteParameter<decimal>(2, 2, 12.5m).Value);
        }

        [Fact]
        public void ValueIsCheckedAgainstTheDeviceWithinTolerance()
        {
            this.Access.Connect();

            // The device holds the default stop time of 10 ms.
            Assert.Equal(WithinToleranceCheckResult.Equal, this.Access.IsParameterWithinTolerance<decimal>(2, 2, 10m));
            // Half a millisecond off the stored 10 still counts as Tolerated, one whole
            // millisecond off is Different, and 2000 yields Invalid.
            Assert.Equal(WithinToleranceCheckResult.Tolerated, this.Access.IsParameterWithinTolerance<decimal>(2, 2, 10.5m));
            Assert.Equal(WithinToleranceCheckResult.Different, this.Access.IsParameterWithinTolerance<decimal>(2, 2, 11m));
            Assert.Equal(WithinToleranceCheckResult.Invalid, this.Access.IsParameterWithinTolerance<decimal>(2, 2, 2000m));
        }

        [Fact]
        public void ParameterSetIsSavedToAFileAndLoadedBackIntoTheDevice()
        {
            string file = Harness.TempFile();
            this.harness.Open();
            this.Access.WriteParameter<decimal>(2, 1, 100m);
            // A null progress callback is accepted. The file records both serials, the parameter
            // version and the preconfig GUID next to each device-format value.
            this.Access.SaveParameters(file, null);

            SafeParameterSetDocument document = new SafeParameterSetDocumentManager().OpenDocument(file);
            Assert.Equal("1.2", document.ParameterVersion);
            Assert.Equal("4711", document.SerialNumberMotorController);
            Assert.Equal("SM12AB34", document.SerialNumberSafetyModule);
            Assert.Equal(this.harness.CommunicationObjects.PreConfigGuid, document.ReferencedPreConfig);
            Assert.Equal("00064000", document.GetParameterByName("sls_speed_limit").Value);

            // The device value is first changed to 50, so the later read of 100 can only come from
            // the file.
            this.Access.WriteParameter<decimal>(2, 1, 50m);
            // Starting at -1 lets the assertion prove the callback ran. The last fraction it
            // reports lies strictly between 0.9 and 1.
            double progress = -1;
            this.Access.LoadParameters(file, percent => progress = percent);

            ISafetyParameterResult<decimal> speed = this.Access.ReadParameter<decimal>(2, 1);
            Assert.Equal(100m, speed.Value);
            // Loading also validates, so the value read back is marked validated.
            Assert.True(speed.IsValidated);
            Assert.True(progress > 0.9 && progress < 1);
        }

        [Fact]
        public void ParameterSetOfAnotherVersionOrOutOfLimitsIsNotLoaded()
        {
            this.harness.Open();
            string file = Harness.TempFile();
            // Version 0.9 is older than 1.0, the MinimumSupportedParameterVersion the exception
            // reports.
            SafeParameterSetDocumentV4 document = NewParameterSet("0.9", "00C80001");
            document.Save(file);
            Assert.Equal(new Version(1, 0), Assert.Throws<ParameterVersionOutdatedException>(() => this.Access.LoadParameters(file, null)).MinimumSupportedParameterVersion);

            // For a set claiming 1.3 the exception reports 1.2 in ActualParameterVersion.
            document.ParameterVersion = "1.3";
            document.Save(file);
            Assert.Equal(new Version(1, 2), Assert.Throws<ParameterVersionNotSupportedException>(() => this.Access.LoadParameters(file, null)).ActualParameterVersion);

            // The device itself refuses the value above its maximum, and names its error.
            document.ParameterVersion = "1.2";
            document.Save(file);
            Assert.Equal("B_ST_ERROR_OW_OUT_UPP", Assert.Throws<CommunicationErrorException>(() => this.Access.LoadParameters(file, null)).Error.Name);
        }

        [Fact]
        public void TotalValidationTakesTheCurrentValidationCode()
        {
            this.harness.Open();
            this.Access.WriteParameter<decimal>(2, 1, 100m);
            uint code = this.Access.ReadValidationCode();

            // XOR with 1 flips the lowest bit, so for example a code of 0x1234 becomes "00001235"
            // as eight uppercase hex digits. That code is one off, and the device refuses it by
            // name.
            Assert.Equal("B_ST_ERROR_VAL_CODE", Assert.Throws<CommunicationErrorException>(() => this.Access.ExecuteTotalValidation((code ^ 1).ToString("X8", CultureInfo.InvariantCulture))).Error.Name);
            // Text that is not hexadecimal ends in FormatException.
            Assert.Throws<FormatException>(() => this.Access.ExecuteTotalValidation("XYZ"));

            // Only the exact current code validates the whole set, after which the written speed
            // reads as validated.
            this.Access.ExecuteTotalValidation(code.ToString("X8", CultureInfo.InvariantCulture));
            Assert.True(this.Access.ReadParameter<decimal>(2, 1).IsValidated);
        }

        [Fact]
        public void ModuleAndBaseCommandsAreExecuted()
        {
            this.Access.Connect();
            // Save fails after Connect alone, while AcknowledgeError succeeds without a session.
            Assert.Throws<DeviceAccessException>(() => this.Access.ExecuteCommand(SafetyModuleCommands.Save));
            this.Access.ExecuteCommand(SafetyModuleCommands.AcknowledgeError);

            this.Access.OpenSession(Harness.User, Harness.Password);
            this.Access.WriteParameter<decimal>(2, 1, 100m);
            this.Access.ExecuteCommand(SafetyModuleCommands.Save);
            this.Access.WriteParameter<decimal>(2, 1, 200m);
            // Load brings back the 100 stored by Save over the unsaved 200, and LoadDefaults
            // returns the default 256.
            this.Access.ExecuteCommand(SafetyModuleCommands.Load);
            Assert.Equal(100m, this.Access.ReadParameter<decimal>(2, 1).Value);
            this.Access.ExecuteCommand(SafetyModuleCommands.LoadDefaults);
            Assert.Equal(256m, this.Access.ReadParameter<decimal>(2, 1).Value);

            // A reset ends the session, so a new one can be opened.
            this.Access.ExecuteCommand(SafetyModuleCommands.Reset);
            this.Access.OpenSession(Harness.User, Harness.Password);

            // After ExecuteBaseCommand, the Rs232Commando base object reads back the command's
            // numeric value.
            this.Access.ExecuteBaseCommand(BaseCommand.StartSingleHello);
            IBaseCommunicationObject command = this.harness.CommunicationObjects.GetBaseCommunicationObjectByName(KnownBaseCommunicationObjectNames.Rs232Commando);
            Assert.Equal((uint)BaseCommand.StartSingleHello, this.Access.ReadBaseParameter<uint>(command.ComponentNumber, command.ObjectNumber).Value);
        }

        [Fact]
        public void FactorySettingsAreRestored()
        {
            this.harness.Open();
            this.Access.WriteParameter<decimal>(2, 1, 100m);

            // The factory reset takes only the user name and brings the speed back to its default,
            // already validated.
            this.Access.ResetToFactorySettings(Harness.User);

            ISafetyParameterResult<decimal> speed = this.Access.ReadParameter<decimal>(2, 1);
            Assert.Equal(256m, speed.Value);
            Assert.True(speed.IsValidated);
        }

        [Fact]
        public void GarbledAnswersAreRetriedAndReported()
        {
            this.Access.Connect();
            // Three answers in a row are spoiled, one fault each. The read still returns 256,
            // after three retry events numbered 1 to 3, each carrying the exception of its fault
            // in order.
            this.harness.Device.GarbleNextAnswer(DeviceFault.Checksum);
            this.harness.Device.GarbleNextAnswer(DeviceFault.Format);
            this.harness.Device.GarbleNextAnswer(DeviceFault.PackageCounter);

            Assert.Equal(256m, this.Access.ReadParameter<decimal>(2, 1).Value);
            Assert.Equal(new[] { 1, 2, 3 }, this.harness.Retries.Select(args => args.RetryAttempt));
            Assert.IsType<ChecksumException>(this.harness.Retries[0].Exception);
            Assert.IsType<MessageFormatException>(this.harness.Retries[1].Exception);
            Assert.IsType<WrongPackageCounterException>(this.harness.Retries[2].Exception);

            this.harness.Retries.Clear();
            // A device error text followed by three timeouts means four failed attempts. That
            // gives three retry events, with the fourth failure thrown. The last event's
            // MaximumRetries equals MessageTransmitter.Retries.
            this.harness.Device.GarbleNextAnswer(DeviceFault.DeviceErrorText);
            this.harness.Device.GarbleNextAnswer(DeviceFault.Timeout);
            this.harness.Device.GarbleNextAnswer(DeviceFault.Timeout);
            this.harness.Device.GarbleNextAnswer(DeviceFault.Timeout);

            // Qualified because System also defines a TimeoutException.
            Assert.Throws<SafetyTool.Communication.TimeoutException>(() => this.Access.ReadParameter<decimal>(2, 1));
            Assert.IsType<DeviceErrorException>(this.harness.Retries[0].Exception);
            Assert.Equal(3, this.harness.Retries.Count);
            Assert.Equal(MessageTransmitter.Retries, this.harness.Retries[2].MaximumRetries);
        }

        /// <summary>
        /// Builds a version-4 set holding only sls_speed_limit with the given device-format value,
        /// tied to the harness preconfig. This way the tests vary only the version and the value.
        /// </summary>
        private SafeParameterSetDocumentV4 NewParameterSet(string parameterVersion, string speed)
        {
            return new SafeParameterSetDocumentV4
            {
                ValidationCode = 1,
                ReferencedPreConfig = this.harness.CommunicationObjects.PreConfigGuid,
                ParameterVersion = parameterVersion,
                SerialNumberMotorController = "4711",
                SerialNumberSafetyModule = "SM12AB34",
                SafeParameters = new[] { new SafeParameterData(this.harness.CommunicationObjects.GetCommunicationObjectByName("sls_speed_limit")) { Value = speed } }
            };
        }
    }
}
