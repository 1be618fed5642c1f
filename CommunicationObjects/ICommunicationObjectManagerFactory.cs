/*
 * Creates a communication object manager from a given base unit manager.
 */
using SafetyTool.BaseUnits;

namespace SafetyTool.CommunicationObjects
{
	public interface ICommunicationObjectManagerFactory
	{
		ICommunicationObjectManager CreateCommunicationObjectManager(IBaseUnitManager baseUnitManager);
	}
}
