namespace SafetyTool.Communication {
    using System;
    using SafetyTool.BaseUnits;
    using SafetyTool.CommunicationObjects;
    using SafetyTool.Parameters;

    /// <summary>
    /// Class DeviceAccessFactory.
    /// </summary>
    public sealed class DeviceAccessFactory : IDeviceAccessFactory {
        /// <summary>
        /// Creates a new instance of a DeviceAccess.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="communicationObjectManager">The communication object manager.</param>
        /// <param name="baseUnitManager">The base unit manager.</param>
        /// <returns>The requested instance.</returns>
        public IDeviceAccess CreateDeviceAccess(IDeviceConnection connection, ICommunicationObjectManager communicationObjectManager, IBaseUnitManager baseUnitManager, IParameterManager ParameterManager) {
            // The parameter manager and connection are passed on unchecked here; the DeviceAccess
            // constructor still rejects a null parameter manager.
            if (communicationObjectManager == null) {
                throw new ArgumentNullException("communicationObjectManager");
            }

            if (baseUnitManager == null) {
                throw new ArgumentNullException("baseUnitManager");
            }

            return new DeviceAccess(connection, communicationObjectManager, baseUnitManager, ParameterManager);
        }
    }
}
