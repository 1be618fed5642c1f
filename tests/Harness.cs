/*
 * Builds the library in dependency order. Base units come from the system of units, communication
 * objects from the base units, and parameters from both. SimulatedSafetyModule and an
 * IDeviceAccess sit on top. Each test creates its own Harness, so device state and the Retries
 * list never carry over between tests.
 */
using System.Collections.Generic;
using System.IO;
using SafetyTool.BaseUnits;
using SafetyTool.BaseUnits.SystemOfUnits;
using SafetyTool.Communication;
using SafetyTool.CommunicationObjects;
using SafetyTool.Parameters;
using SafetyTool.Stubs;

namespace SafetyTool.Tests
{
    /// <summary>
    /// The library joined as a caller joins it: the real managers through their factories, the
    /// device stand-in and a device access on it.
    /// </summary>
    internal sealed class Harness
    {
        public const string User = "admin";
        public const string Password = "secret";

        public Harness()
            : this(new SystemOfUnitsSettings())
        {
        }

        public Harness(SystemOfUnitsSettings systemOfUnitsSettings)
        {
            this.BaseUnits = new BaseUnitManagerFactory().CreateBaseUnitManager(systemOfUnitsSettings);
            this.CommunicationObjects = new CommunicationObjectManagerFactory().CreateCommunicationObjectManager(this.BaseUnits);
            this.Parameters = new ParameterManagerFactory().CreateParameterManager(this.BaseUnits, this.CommunicationObjects);
            // The module gets the account and the serials 4711 and SM12AB34, which tests later
            // read back from the device and from saved files.
            this.Device = new SimulatedSafetyModule(this.CommunicationObjects, this.BaseUnits, this.Parameters, User, Password, 4711, "SM12AB34");
            this.Access = new DeviceAccessFactory().CreateDeviceAccess(this.Device, this.CommunicationObjects, this.BaseUnits, this.Parameters);
            // Every retry the access reports is kept in order, so tests can check attempt numbers
            // and exceptions.
            this.Access.RetryTransmission += args => this.Retries.Add(args);
        }

        public IBaseUnitManager BaseUnits { get; private set; }

        public ICommunicationObjectManager CommunicationObjects { get; private set; }

        public IParameterManager Parameters { get; private set; }

        public SimulatedSafetyModule Device { get; private set; }

        public IDeviceAccess Access { get; private set; }

        public List<RetryTransmissionEventArgs> Retries { get; } = new List<RetryTransmissionEventArgs>();

        /// <summary>
        /// Connects and opens a session with the module's account.
        /// </summary>
        public Harness Open()
        {
            this.Access.Connect();
            this.Access.OpenSession(User, Password);
            return this;
        }

        public static string TempFile()
        {
            // A fresh random .xml path in the temp folder on each call, so tests never share a
            // file.
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
        }
    }
}
