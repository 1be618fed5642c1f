using SafetyTool.BaseUnits;
using SafetyTool.CommunicationObjects;

namespace SafetyTool.Parameters
{
    /// <summary>
    /// Builds a parameter manager on top of the given base unit and communication object managers.
    /// </summary>
    public interface IParameterManagerFactory
    {
        /// <summary>
        /// Create a IParameterManager.
        /// </summary>
        /// <param name="baseUnitManager"></param>
        /// <param name="communicationObjectManager"></param>
        /// <returns></returns>
        IParameterManager CreateParameterManager( IBaseUnitManager baseUnitManager, ICommunicationObjectManager communicationObjectManager );
    }
}
