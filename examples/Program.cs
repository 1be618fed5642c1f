/*
 * Shows the order a caller must follow. The base unit manager comes first, because the
 * communication object manager checks units against it, then the parameter manager, then the
 * device access over a device connection. The caller connects and opens a session before it
 * writes. Object 2:1 is written with 1500, read back, validated and saved to a file, then
 * overwritten with 500, and the saved file is loaded and read once more.
 */
using System;
using System.IO;
using SafetyTool.BaseUnits;
using SafetyTool.BaseUnits.DataTypes;
using SafetyTool.BaseUnits.SystemOfUnits;
using SafetyTool.Communication;
using SafetyTool.CommunicationObjects;
using SafetyTool.Parameters;
using SafetyTool.Stubs;

namespace SafetyTool.Example
{
    /// <summary>
    /// What a caller of the library does: creates the managers, connects to the safety module (here
    /// the stand-in from stubs/), changes a parameter and saves and loads the parameter set.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            IBaseUnitManager baseUnits = new BaseUnitManagerFactory().CreateBaseUnitManager(new SystemOfUnitsSettings());
            ICommunicationObjectManager communicationObjects = new CommunicationObjectManagerFactory().CreateCommunicationObjectManager(baseUnits);
            IParameterManager parameters = new ParameterManagerFactory().CreateParameterManager(baseUnits, communicationObjects);
            var device = new SimulatedSafetyModule(communicationObjects, baseUnits, parameters, "admin", "secret", 4711, "SM12AB34");
            IDeviceAccess access = new DeviceAccessFactory().CreateDeviceAccess(device, communicationObjects, baseUnits, parameters);

            access.Connect();
            // The type argument must match the display type of module 0, object 1, or the read
            // fails.
            Console.WriteLine("Connected: {0}, parameter version {1}", access.IsConnected, access.ReadParameter<Revision>(0, 1).Value);

            access.OpenSession("admin", "secret");
            Console.WriteLine("Session opened");

            // This reads the parameter manager's own object with its default and limits; nothing
            // is sent to the device.
            IParameter<decimal> speedLimit = parameters.GetParameter<decimal>(2, 1);
            Console.WriteLine("{0}: default {1} rpm, limits {2} to {3} rpm", speedLimit.Name, speedLimit.Default, speedLimit.Minimum, speedLimit.Maximum);

            ISafetyParameterResult<decimal> written = access.WriteParameter<decimal>(2, 1, 1500m);
            Console.WriteLine("Written: {0} rpm, validated {1}", written.Value, written.IsValidated);

            ISafetyParameterResult<decimal> read = access.ReadParameter<decimal>(2, 1);
            Console.WriteLine("Read back: {0} rpm, validated {1}", read.Value, read.IsValidated);

            ISafetyParameterResult<decimal> validated = access.ValidateParameter<decimal>(2, 1, 1500m);
            Console.WriteLine("Validated: {0} rpm, validated {1}", validated.Value, validated.IsValidated);

            string file = Path.Combine(Path.GetTempPath(), "SafetyTool.Example.SafeParameterSet.xml");
            access.SaveParameters(file, null);
            Console.WriteLine("Saved the parameter set to {0}, validation code {1:X8}", file, access.ReadValidationCode());

            // The value is overwritten here so that the load below has something to restore.
            access.WriteParameter<decimal>(2, 1, 500m);
            Console.WriteLine("Changed to: {0} rpm", access.ReadParameter<decimal>(2, 1).Value);

            access.LoadParameters(file, null);
            read = access.ReadParameter<decimal>(2, 1);
            Console.WriteLine("Loaded the parameter set: {0} rpm, validated {1}", read.Value, read.IsValidated);

            // Only the session is closed; the example never closes the connection itself.
            access.CloseSession();
            Console.WriteLine("Session closed");
        }
    }
}
