/*
 * Maps 32-bit device integers to integer display values through the unit's decimal factor.
 */
using System;

namespace SafetyTool.BaseUnits.Int32
{
    public sealed class Int32IntBaseUnit : Int32BaseUnit<int>
    {
        internal Int32IntBaseUnit(int index,
            string name,
            decimal resolution,
            decimal deviceToDisplayValueFactor)
            : base(index, name, resolution, deviceToDisplayValueFactor)
        { }

        public override int ConvertDeviceToDisplayValue(int deviceValue)
        {
            // The decimal result is truncated toward zero: with factor 3, device value 10 gives
            // 3.33 and so 3, and converting 3 back gives 9, so a round trip can lose the original
            // value.
            return (int)((decimal)deviceValue / DeviceToDisplayValueFactor);
        }

        public override int ConvertDisplayToDeviceValue(int displayValue)
        {
            return (int)((decimal)displayValue * DeviceToDisplayValueFactor);
        }

        public override bool AreEqual(int expectedDisplayValue, int actualDisplayValue)
        {
            return expectedDisplayValue == actualDisplayValue;
        }
    }
}
