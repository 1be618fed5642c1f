/*
 * Describes a communication object addressed by module number and 8-bit object number, with a
 * name, an identifier, and flags for whether it is writeable and whether it is a parameter.
 */
using SafetyTool.BaseUnits;

namespace SafetyTool.CommunicationObjects
{
	public interface ICommunicationObject
	{
		string BaseUnit { get; }

		byte ModuleNumber { get; }

		byte ObjectNumber { get; }

		string ObjectName { get; }

		string Identifier { get; }

		bool IsWriteable { get; }

		bool IsParameter { get; }

		InternalQuantification InternalQuantification { get; }
	}
}
