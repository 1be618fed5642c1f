namespace SafetyTool.Parameters
{
    using SafetyTool.BaseUnits;
    using SafetyTool.CommunicationObjects;

    public sealed class ParameterManagerFactory : IParameterManagerFactory
    {
        /// <summary>
        /// Each call builds a new manager with one parameter per communication object, all at their
        /// defaults except the unit parameters, which take the base unit manager's system.
        /// </summary>
        public IParameterManager CreateParameterManager(IBaseUnitManager baseUnitManager, ICommunicationObjectManager communicationObjectManager)
        {
            return new ParameterManager(baseUnitManager, communicationObjectManager);
        }
    }
}
