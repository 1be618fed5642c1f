using System.Globalization;
using SafetyTool.BaseUnits;
using SafetyTool.CommunicationObjects.PreConfig;

namespace SafetyTool.CommunicationObjects
{
    /// <summary>
    /// A communication object of the safety module as its preconfig entry describes it.
    /// </summary>
    internal sealed class CommunicationObject : ICommunicationObject
    {
        internal CommunicationObject(CommunicationObjectData data)
        {
            this.BaseUnit = data.BaseUnit;
            this.ModuleNumber = data.ModuleNumber;
            this.ObjectNumber = data.ObjectNumber;
            this.ObjectName = data.ObjectName;
            // The messages compare this text with the device's answer, which carries upper-case hex.
            this.Identifier = string.Format(CultureInfo.InvariantCulture, "{0:X2}{1:X2}", data.ModuleNumber, data.ObjectNumber);
            this.IsWriteable = data.Access != "R";
            this.IsParameter = data.Classification == "Parameter";
            this.InternalQuantification = (data.InternalQuantification == null)
                ? new InternalQuantification()
                : new InternalQuantification(data.InternalQuantification.Numerator, data.InternalQuantification.Denominator);
            this.DefaultValue = data.DefaultValue;
            this.Minimum = data.Minimum;
            this.Maximum = data.Maximum;
        }

        public string BaseUnit { get; private set; }

        public byte ModuleNumber { get; private set; }

        public byte ObjectNumber { get; private set; }

        public string ObjectName { get; private set; }

        public string Identifier { get; private set; }

        public bool IsWriteable { get; private set; }

        public bool IsParameter { get; private set; }

        public InternalQuantification InternalQuantification { get; private set; }

        /// <summary>
        /// Gets the default device value as the protocol's hex text.
        /// </summary>
        internal string DefaultValue { get; private set; }

        /// <summary>
        /// Gets the minimum device value as hex text; null for a read-only object.
        /// </summary>
        internal string Minimum { get; private set; }

        /// <summary>
        /// Gets the maximum device value as hex text; null for a read-only object.
        /// </summary>
        internal string Maximum { get; private set; }
    }
}
