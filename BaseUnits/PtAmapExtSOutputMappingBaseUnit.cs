/*
 * Bridges three forms of an output mapping: the message text, the PtAmapExtS device structure
 * parsed from it, and the OutputMapping used for display. Message text goes through
 * PtAmapExtS.Parse and ToString, and display values go through the OutputMapping constructor and
 * ToPtAmapExtS. Equality can be checked on either message strings or display values.
 */
using System;
using System.Reflection;
using log4net;
using SafetyTool.BaseUnits.DataTypes;

namespace SafetyTool.BaseUnits
{
    public sealed class PtAmapExtSOutputMappingBaseUnit :
        BaseUnit<OutputMapping, PtAmapExtS>
    {
        internal PtAmapExtSOutputMappingBaseUnit(int index,
            string name,
            decimal resolution,
            decimal deviceToDisplayValueFactor)
            : base(index, "struct pt_amap_ext_s", name, resolution, deviceToDisplayValueFactor)
        { }

        public override PtAmapExtS ConvertMessageToDeviceValue(string messageValue)
        {
            if (messageValue == null)
            {
                throw new ArgumentNullException("messageValue");
            }

            try
            {
                // Only a FormatException from Parse is logged and rewrapped as a ConvertException
                // that names the offending text; any other exception passes up unchanged.
                return PtAmapExtS.Parse(messageValue); 
            }
            catch (FormatException ex)
            {
                string msg =
                    string.Format("Invalid format for data type PtAmapExtS in device value {0}",
                    messageValue);
                Log.Error(msg, ex);
                throw new ConvertException(msg, ex);
            }
        }

        public override string ConvertDeviceToMessageValue(PtAmapExtS deviceValue)
        {
            return deviceValue.ToString();
        }

        public override OutputMapping ConvertDeviceToDisplayValue(PtAmapExtS deviceValue)
        {
            return new OutputMapping(deviceValue);
        }

        public override PtAmapExtS ConvertDisplayToDeviceValue(OutputMapping displayValue)
        {
            return displayValue.ToPtAmapExtS();
        }

        public override bool AreEqual(string expectedDeviceValue, string actualDeviceValue,
            InternalQuantification internalQuantification)
        {
            if (expectedDeviceValue == null)
            {
                throw new ArgumentNullException("expectedDeviceValue");
            }

            if (actualDeviceValue == null)
            {
                throw new ArgumentNullException("actualDeviceValue");
            }

            if (internalQuantification == null)
            {
                throw new ArgumentNullException("internalQuantification");
            }

            // Any ratio other than exactly 1/1 is refused, even an equal one such as 2/2, since
            // both fields are checked separately.
            if (internalQuantification.Numerator != 1 ||
                internalQuantification.Denominator != 1)
            {
                throw new ArgumentException(
                    "Internal quantification is not supported for this datatype",
                    "internalQuantification");
            }

            PtAmapExtS expected = ConvertMessageToDeviceValue(expectedDeviceValue);
            PtAmapExtS actual = ConvertMessageToDeviceValue(actualDeviceValue);

            // Both strings are parsed first, so the comparison uses the PtAmapExtS equality
            // operator on the values rather than comparing the raw text.
            return expected == actual;
        }

        public override bool AreEqual(OutputMapping expectedDisplayValue, OutputMapping actualDisplayValue)
        {
            return expectedDisplayValue == actualDisplayValue;
        }

        /// <summary>
        /// A single static logger, named after the declaring type found by reflection, serves all
        /// instances for the parse error logging above.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
} 
