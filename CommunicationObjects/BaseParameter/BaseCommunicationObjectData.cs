using System;
using System.Xml;

namespace SafetyTool.CommunicationObjects.BaseParameter
{
    /// <summary>
    /// Class stub for storing the CO description data
    /// </summary>
    public sealed class BaseCommunicationObjectData
    {
        /// <summary>
        /// Creates a new instance of the <see cref="BaseCommunicationObjectData"/> class
        /// </summary>
        /// <param name="communicationObjectNode">The Xml node with the CO description</param>
        public BaseCommunicationObjectData(XmlElement communicationObjectNode)
        {
            // Component is read as decimal; a missing attribute yields an empty string, which
            // throws FormatException, and values above 255 throw OverflowException.
            this.Component = Convert.ToByte(communicationObjectNode.GetAttribute("Component"));
            // Index is read as hexadecimal, e.g. "1A00" gives 6656.
            this.Index = Convert.ToUInt16(communicationObjectNode.GetAttribute("Index"), 16);
            this.Name = communicationObjectNode.GetAttribute("Name");
            this.DataType = communicationObjectNode.GetAttribute("DataType");
        }

        /// <summary>
        /// Gets the objects data type
        /// </summary>
        public string DataType { get; private set; }

        /// <summary>
        /// Gets the objects index
        /// </summary>
        public UInt16 Index { get; private set; }

        /// <summary>
        /// Gets the objects subindex
        /// </summary>
        public byte Component { get; private set; }

        /// <summary>
        /// Gets the objects name
        /// </summary>
        public string Name { get; private set; }
    }
}
