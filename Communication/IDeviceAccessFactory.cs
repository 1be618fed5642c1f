using SafetyTool.BaseUnits;
using SafetyTool.CommunicationObjects;
using SafetyTool.Parameters;

namespace SafetyTool.Communication
{
    /// <summary>
    /// Responsible for creating new device access objects.
    /// </summary>
    public interface IDeviceAccessFactory
    {
        /// <summary>
        /// Creates a new device access object using the given parameters.
        /// </summary>
        /// <param name="connection">Underlying connection.</param>
        /// <param name="communicationObjectManager">Communication objects of device.</param>
        /// <param name="baseUnitManager">Base units of device.</param>
        IDeviceAccess CreateDeviceAccess(IDeviceConnection connection, ICommunicationObjectManager communicationObjectManager, IBaseUnitManager baseUnitManager, IParameterManager ParameterManager);
    }
}
