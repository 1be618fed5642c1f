/*
 * Converts 64-bit signed device integers to decimal display values and back using the unit's
 * factor. For the ST_U_POS unit it also rescales display values between two system of units
 * settings using position factors.
 */
using System;
using SafetyTool.BaseUnits.SystemOfUnits;

namespace SafetyTool.BaseUnits.Int64
{
    public sealed class Int64DecimalBaseUnit : Int64BaseUnit<Decimal>
    {
        internal Int64DecimalBaseUnit(int index,
            string name,
            decimal resolution,
            decimal deviceToDisplayValueFactor)
            : base(index, name, resolution, deviceToDisplayValueFactor)
        { }

        public override decimal ConvertDeviceToDisplayValue(long deviceValue)
        {
            // Casting to decimal before dividing keeps the fractional part; with factor 100,
            // device value 250 shows as 2.5.
            return (decimal)deviceValue / DeviceToDisplayValueFactor;
        }

        public override long ConvertDisplayToDeviceValue(decimal displayValue)
        {
            // Convert.ToInt64 rounds half to even and throws OverflowException outside the long
            // range; for example, 0.125 times 100 is 12.5, which becomes 12.
            return Convert.ToInt64(displayValue * DeviceToDisplayValueFactor);
        }

        public override bool AreEqual(decimal expectedDisplayValue, decimal actualDisplayValue)
        {
            return expectedDisplayValue == actualDisplayValue;
        }

        public override decimal ConvertDisplayValue(decimal displayValue, 
            SystemOfUnitsSettings oldSystemOfUnitsSettings,
            SystemOfUnitsSettings newSystemOfUnitsSettings)
        {
            // Only ST_U_POS is handled here, with its factor objects built inside the branch;
            // every other name goes straight to the base conversion.
            if (this.Name == "ST_U_POS")
            {
                SystemOfUnitsFactors oldSystemOfUnitsFactors =
                    new SystemOfUnitsFactors(oldSystemOfUnitsSettings);

                SystemOfUnitsFactors newSystemOfUnitsFactors =
                    new SystemOfUnitsFactors(newSystemOfUnitsSettings);

                return ConvertValue(1 / oldSystemOfUnitsFactors.UnitPositionFactor,
                    1 / newSystemOfUnitsFactors.UnitPositionFactor,
                    displayValue);
            }
            else
            {
                return base.ConvertDisplayValue(displayValue,
                    oldSystemOfUnitsSettings,
                    newSystemOfUnitsSettings);
            }
        }
    }
}
