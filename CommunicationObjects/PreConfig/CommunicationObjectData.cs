/*
 * Reads one communication object's pre-configuration from an XML element into read-only
 * properties, parsing module and object numbers as hexadecimal bytes and keeping default, minimum
 * and maximum as strings with their first two characters removed. An optional
 * InternalQuantification child element is wrapped in InternalQuantificationData.
 */
using System;
using System.Xml;

namespace SafetyTool.CommunicationObjects.PreConfig
{
    internal sealed class CommunicationObjectData
    {
        internal CommunicationObjectData(XmlElement communicationObjectNode)
        {
            this.BaseUnit = communicationObjectNode.GetAttribute("BaseUnit");
            // Parsed as hexadecimal, so "1A" gives 26; values above FF throw an OverflowException.
            this.ModuleNumber = Convert.ToByte(communicationObjectNode.GetAttribute("ModuleNumber"), 16);
            this.ObjectNumber = Convert.ToByte(communicationObjectNode.GetAttribute("ObjectNumber"), 16);
            this.ObjectName = communicationObjectNode.GetAttribute("ObjectName");
            this.Classification = communicationObjectNode.GetAttribute("Classification");
            // Substring(2) drops the first two characters, e.g. "0x10" becomes "10"; a missing
            // attribute yields an empty string, and Substring(2) on it throws
            // ArgumentOutOfRangeException.
            this.DefaultValue = communicationObjectNode.GetAttribute("Default").Substring(2);
            this.Access = communicationObjectNode.GetAttribute("Access");
            // For access "R", Minimum and Maximum stay null.
            if (this.Access != "R")
            {
                //Only for RO objects this value is left out
                this.Minimum = communicationObjectNode.GetAttribute("Minimum").Substring(2);
                this.Maximum = communicationObjectNode.GetAttribute("Maximum").Substring(2);
            }

            XmlNode innerQuantification = communicationObjectNode.SelectSingleNode("InternalQuantification");

            // Without that child element, InternalQuantification stays null.
            if (innerQuantification != null)
            {
                this.InternalQuantification = new InternalQuantificationData((XmlElement)innerQuantification);
            }
        }

        internal string BaseUnit { get; private set; }

        internal byte ModuleNumber { get; private set; }

        internal byte ObjectNumber { get; private set; }

        internal string ObjectName { get; private set; }

        internal string Classification { get; private set; }

        internal string Access { get; private set; }

        internal string DefaultValue { get; private set; }

        internal string Minimum { get; private set; }

        internal string Maximum { get; private set; }

        internal InternalQuantificationData InternalQuantification { get; private set; }
    }
}
