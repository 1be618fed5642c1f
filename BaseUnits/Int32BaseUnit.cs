/*
 * Common base for units whose device value is a signed 32-bit integer. It labels the data type
 * INT32 and moves values to and from message text as hexadecimal, leaving the display side to
 * subclasses.
 */
using System;
using System.Globalization;

namespace SafetyTool.BaseUnits
{
    public abstract class Int32BaseUnit<T> : BaseUnit<T, int> where T : struct
    {
        protected Int32BaseUnit(int index,
            string name, decimal resolution,
            decimal deviceToDisplayValueFactor)
            : base(index, "INT32", name, resolution, deviceToDisplayValueFactor)
        { }

        public override int ConvertMessageToDeviceValue(string messageValue)
        {
            if (messageValue == null)
            {
                throw new ArgumentNullException("messageValue");
            }

            // HexNumber accepts bare hex digits with no sign and no 0x prefix, and reads them as a
            // two's complement bit pattern, so FFFFFFFF parses to -1; bad text throws
            // FormatException.
            return int.Parse(messageValue, NumberStyles.HexNumber, CultureInfo.InvariantCulture); 
        }

        public override string ConvertDeviceToMessageValue(int deviceValue)
        {
            // Always eight uppercase digits, with negative values written as their two's
            // complement bits, which matches what the parse above accepts.
            return string.Format(CultureInfo.InvariantCulture, "{0:X08}", deviceValue);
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

            // Both values are widened to long so they go to the same three-argument comparison
            // that the 64-bit base uses.
            long expected = Convert.ToInt64(ConvertMessageToDeviceValue(expectedDeviceValue));
            long actual = Convert.ToInt64(ConvertMessageToDeviceValue(actualDeviceValue));

            return this.AreEqual(internalQuantification, expected, actual);
        }
    }
}
