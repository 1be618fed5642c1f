/*
 * Scales 32-bit signed device integers into decimal display values by a fixed per-unit factor and
 * back. When the system of units settings change, it also rescales position, speed and
 * acceleration display values, choosing the branch by the unit name.
 */
using System;
using SafetyTool.BaseUnits.SystemOfUnits;

namespace SafetyTool.BaseUnits.Int32
{
    public sealed class Int32DecimalBaseUnit : Int32BaseUnit<Decimal> 
    {
        internal Int32DecimalBaseUnit(int index,
            string name,
            decimal resolution,
            decimal deviceToDisplayValueFactor)
            : base(index, name, resolution, deviceToDisplayValueFactor)
        { }

        public override decimal ConvertDeviceToDisplayValue(int deviceValue)
        {
            // The division is done in decimal, so fractions are kept: with a factor of 1000,
            // device value 1500 shows as 1.5.
            return deviceValue / DeviceToDisplayValueFactor;
        }

        public override int ConvertDisplayToDeviceValue(decimal displayValue)
        {
            // Convert.ToInt32 rounds to the nearest integer with ties to even, and throws
            // OverflowException outside the int range; with factor 1000, 1.2345 becomes 1234.5 and
            // then 1234.
            return Convert.ToInt32(displayValue * DeviceToDisplayValueFactor);
        }

        public override bool AreEqual(decimal expectedDisplayValue, decimal actualDisplayValue)
        { 
            return expectedDisplayValue == actualDisplayValue;
        }

        public override decimal ConvertDisplayValue(decimal displayValue, 
            SystemOfUnitsSettings oldSystemOfUnitsSettings,
            SystemOfUnitsSettings newSystemOfUnitsSettings)
        {
            // Both factor sets are built before the name check, so they are constructed even when
            // the base conversion ends up handling the value.
            SystemOfUnitsFactors oldSystemOfUnitsFactors =
                new SystemOfUnitsFactors(oldSystemOfUnitsSettings);

            SystemOfUnitsFactors newSystemOfUnitsFactors =
                new SystemOfUnitsFactors(newSystemOfUnitsSettings);

            if (Name == "ST_U_POS32")
            {
                return ConvertValue(1 / oldSystemOfUnitsFactors.UnitPositionFactor,
                    1 / newSystemOfUnitsFactors.UnitPositionFactor,
                    displayValue);
            }
            else if (Name == "ST_U_SPEED")
            {
                return ConvertValue(1 / oldSystemOfUnitsFactors.UnitVelocityFactor,
                    1 / newSystemOfUnitsFactors.UnitVelocityFactor,
                    displayValue);
            }
            else if (Name == "ST_U_ACCEL")
            {
                return ConvertValue(1 / oldSystemOfUnitsFactors.UnitAccelerationFactor,
                    1 / newSystemOfUnitsFactors.UnitAccelerationFactor,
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
