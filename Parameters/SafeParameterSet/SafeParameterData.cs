using System;
using System.Xml;
using SafetyTool.CommunicationObjects;

namespace SafetyTool.Parameters.SafeParameterSet
{
    /// <summary>
    /// This class is a datacontainer to read and save parameters from safe or preconfig file.
    /// </summary>
    public sealed class SafeParameterData
    {
        /// <summary>
        /// Copies only the identity of the communication object; Value stays null until it is set.
        /// </summary>
        public SafeParameterData(ICommunicationObject communicationObject)
        {
            this.ModuleNumber = communicationObject.ModuleNumber;
            this.ObjectNumber = communicationObject.ObjectNumber;
            this.ObjectName = communicationObject.ObjectName;
        }

        /// <summary>
        /// Reads one SafeParameter element. The numbers are hex bytes, so a value above 0xFF makes
        /// Convert.ToByte throw.
        /// </summary>
        public SafeParameterData(XmlElement safeParameterNode)
        {
            this.ModuleNumber = Convert.ToByte(safeParameterNode.GetAttribute("ModuleNumber"), 16);
            this.ObjectNumber = Convert.ToByte(safeParameterNode.GetAttribute("ObjectNumber"), 16);
            this.ObjectName = safeParameterNode.GetAttribute("ObjectName");
            // Drops the first two characters as the "0x" prefix, e.g. "0x00FF" is stored as
            // "00FF". A value shorter than two characters makes Substring throw.
            this.Value = safeParameterNode.GetAttribute("Value").Substring(2);
        }

        /// <summary>
        /// Gets the module number.
        /// </summary>
        /// <value>
        /// The module number.
        /// </value>
        public byte ModuleNumber { get; private set; }

        /// <summary>
        /// Gets the object number.
        /// </summary>
        /// <value>
        /// The object number.
        /// </value>
        public byte ObjectNumber { get; private set; }

        /// <summary>
        /// Gets the object name.
        /// </summary>
        /// <value>
        /// The object name.
        /// </value>
        public string ObjectName { get; private set; }

        /// <summary>
        /// Gets the safe parameter value.
        /// </summary>
        /// <value>
        /// The safe parameter value.
        /// </value>
        public string Value { get; set; }
    }
}
