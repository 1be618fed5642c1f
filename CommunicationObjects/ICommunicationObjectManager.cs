/*
 * Finds communication objects by module and object number or by name, or lists them all. It also
 * finds base objects by component number and the wider 16-bit object number, or by name.
 */
using SafetyTool.BaseUnits;

namespace SafetyTool.CommunicationObjects
{
	public interface ICommunicationObjectManager
	{
		string PreConfigGuid { get; }

		ICommunicationObject GetCommunicationObjectById(byte moduleNumber, byte objectNumber);

		ICommunicationObject GetCommunicationObjectByName(string objectName);

		ICommunicationObject[] GetCommunicationObjects();

		IBaseCommunicationObject GetBaseCommunicationObjectById(byte componentNumber, ushort objectNumber);

		IBaseCommunicationObject GetBaseCommunicationObjectByName(string objectName);
	}
}
