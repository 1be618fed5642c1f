using System;
using System.Xml;

namespace SafetyTool.CommunicationObjects.PreConfig
{
    /// <summary>
    /// Numerator and denominator of the InternalQuantification element of a preconfig entry.
    /// </summary>
    internal sealed class InternalQuantificationData
    {
        internal InternalQuantificationData(XmlElement internalQuantificationNode)
        {
            // Both are decimal, as the schema's unsignedShort gives them.
            this.Numerator = Convert.ToUInt16(internalQuantificationNode.GetAttribute("Numerator"));
            this.Denominator = Convert.ToUInt16(internalQuantificationNode.GetAttribute("Denominator"));
        }

        internal ushort Numerator { get; private set; }

        internal ushort Denominator { get; private set; }
    }
}
