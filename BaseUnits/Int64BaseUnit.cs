/*
 * Shares the message-side handling for units whose device value is a signed 64-bit integer: the
 * type label INT64, hexadecimal parsing and formatting, and a string comparison that goes through
 * internal quantification.
 */
using System;
using System.Globalization;

namespace SafetyTool.BaseUnits
{
    public abstract class Int64BaseUnit<T> : BaseUnit<T, long>  where T : struct
    {
        protected Int64BaseUnit(int index,
            string name, decimal resolution,
            decimal deviceToDisplayValueFactor)
            : base(index, "INT64", name, resolution, deviceToDisplayValueFactor)
        { }

        public override long ConvertMessageToDeviceValue(string messageValue)
        {
            if (messageValue == null)
            {
                throw new ArgumentNullException("messageValue");
            }

            // Uses the same hex rules as the 32-bit case over 64 bits, so FFFFFFFFFFFFFFFF reads
            // as -1, and values beyond 64 bits throw OverflowException.
            return long.Parse(messageValue, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        public override string ConvertDeviceToMessageValue(long deviceValue)
        {
            // Zero-padded to sixteen uppercase digits, so message text for this type has a fixed
            // width.
            return string.Format(CultureInfo.InvariantCulture, "{0:X16}", deviceValue);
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

            // No widening is needed here because the device type is already long.
            long expected = ConvertMessageToDeviceValue(expectedDeviceValue);
            long actual = ConvertMessageToDeviceValue(actualDeviceValue);

            return this.AreEqual(internalQuantification, expected, actual);
        }
    }
}
