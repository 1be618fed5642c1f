/*
 * Describes a base object identified by a component number, a 16-bit object number and a name.
 */
using SafetyTool.BaseUnits;

namespace SafetyTool.CommunicationObjects
{
	public interface IBaseCommunicationObject
	{
		byte ComponentNumber { get; }

		ushort ObjectNumber { get; }

		string ObjectName { get; }
	}
}
