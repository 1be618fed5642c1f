/*
 * Tests, through a base-unit manager built for the default rotary settings, how each named unit
 * turns device hex text into display values and back, how limits and grid equality work on device
 * values, and how mapping bytes compare. They also check how system-of-units settings report their
 * kind, compare by value, derive factors and convert display values between systems. xUnit builds
 * a new class instance for every test, so each test gets its own manager and fresh settings from
 * the two helpers at the end.
 */
using System;
using System.Collections.Generic;
using SafetyTool.BaseUnits;
using SafetyTool.BaseUnits.DataTypes;
using SafetyTool.BaseUnits.SystemOfUnits;
using Xunit;

namespace SafetyTool.Tests
{
    /// <summary>
    /// Base units: units, conversions, limits and the system of units.
    /// </summary>
    public class BaseUnitsTests
    {
        private readonly IBaseUnitManager baseUnits = new BaseUnitManagerFactory().CreateBaseUnitManager(new SystemOfUnitsSettings());

        /// <summary>
        /// Casts the named unit to the value type the caller asks for; asking with the wrong T
        /// fails with an InvalidCastException, not with a false result.
        /// </summary>
        private IBaseUnitValueConverter<T> Unit<T>(string name) where T : struct
        {
            return (IBaseUnitValueConverter<T>)this.baseUnits.GetBaseUnit(name);
        }

        [Fact]
        public void ManagerGivesUnitsByNameAndRefusesAnUnknownName()
        {
            IBaseUnit unit = this.baseUnits.GetBaseUnit("ST_U_SPEED");

            // The test expects speed to sit at index 25 and travel as a 32-bit signed integer on
            // the device.
            Assert.Equal(25, unit.Index);
            Assert.Equal("INT32", unit.DataType);
            Assert.Throws<ArgumentException>(() => this.baseUnits.GetBaseUnit("ST_U_NONE"));
        }

        [Fact]
        public void EachKindOfUnitConvertsBetweenHexTextAndDisplayValue()
        {
            // Scaled numbers: speed in 1/4096 rpm, time in 100 ns shown in ms.
            Assert.Equal(256m, this.Unit<decimal>("ST_U_SPEED").ConvertMessageToDisplayValue("00100000"));
            // Worked example: -1 rpm times 4096 is -4096, which as a 32-bit two's-complement value
            // is FFFFF000.
            Assert.Equal("FFFFF000", this.Unit<decimal>("ST_U_SPEED").ConvertDisplayToMessageValue(-1m));
            // 000186A0 is 100000 ticks of 100 ns, which is 10,000,000 ns, or 10 ms.
            Assert.Equal(10m, this.Unit<decimal>("ST_U_TIME").ConvertMessageToDisplayValue("000186A0"));
            // The assert expects a position of 1 to take the raw value 2^32, which is the upper
            // half of the 64-bit text.
            Assert.Equal(1m, this.Unit<decimal>("ST_U_POS").ConvertMessageToDisplayValue("0000000100000000"));

            // Plain integers, signed and unsigned.
            Assert.Equal(-1, this.Unit<int>("ST_U_NUMEARY").ConvertMessageToDisplayValue("FFFFFFFF"));
            // Unsigned values are written as eight hex digits, so 42 becomes 0000002A.
            Assert.Equal("0000002A", this.Unit<uint>("ST_U_INKS").ConvertDisplayToMessageValue(42u));

            // Enums, bool and revision.
            Assert.Equal(ErrorReactionEnum.STO, this.Unit<ErrorReactionEnum>("ST_U_ERROR_REACTION").ConvertMessageToDisplayValue("00000006"));
            // The value 2 reads back as true, but true is always written as 1, so this unit does
            // not round-trip every raw value.
            Assert.True(this.Unit<bool>("ST_U_BIT").ConvertMessageToDisplayValue("00000002"));
            Assert.Equal("00000001", this.Unit<bool>("ST_U_BIT").ConvertDisplayToMessageValue(true));
            // The upper 16 bits give the first part of the revision and the lower 16 bits the
            // second, so 12 becomes 000C.
            Assert.Equal(new Revision(2, 5), this.Unit<Revision>("ST_U_REVISION").ConvertMessageToDisplayValue("00020005"));
            Assert.Equal("0001000C", this.Unit<Revision>("ST_U_REVISION").ConvertDisplayToMessageValue(new Revision(1, 12)));

            // Input mapping: slot 0 is input 1, slot 1 is input 5 inverted, virtual input 2.
            InputMapping input = this.Unit<InputMapping>("ST_U_IN_MAP").ConvertMessageToDisplayValue("0185FFFFFFFFFF02");
            // The expected values make the byte 85 carry input 5 together with the top bit 80,
            // which reads back as inverted. An FF slot reads as unused, and the last byte 02 gives
            // the virtual input.
            Assert.True(input.IsUsed);
            Assert.Equal(2, input.NumberOfVirtualInput);
            Assert.Equal(new LogicalInput(true, 5, true), input.LogicalInputs[1]);
            Assert.False(input.LogicalInputs[2].IsUsed);
            // Writing the parsed mapping back must give the same sixteen hex digits, so no slot is
            // lost or reordered.
            Assert.Equal("0185FFFFFFFFFF02", this.Unit<InputMapping>("ST_U_IN_MAP").ConvertDisplayToMessageValue(input));

            // Output mapping: virtual output 1, logic output inverted.
            OutputMapping output = this.Unit<OutputMapping>("ST_U_OUT_MAP").ConvertMessageToDisplayValue("017F7F7F7F7F7F80");
            // 7F fills the unused virtual-output slots, and the last byte 80 is expected to set
            // IsInverted.
            Assert.True(output.IsUsed);
            Assert.True(output.IsInverted);
            Assert.Equal(1, output.VirtualOutputs[0].Number);
            Assert.Equal("017F7F7F7F7F7F80", this.Unit<OutputMapping>("ST_U_OUT_MAP").ConvertDisplayToMessageValue(output));
        }

        [Fact]
        public void BadHexTextOfAMappingIsAConvertException()
        {
            // Only four hex digits are given where the mapping needs sixteen, and the converter
            // must report this as its own ConvertException.
            Assert.Throws<ConvertException>(() => this.Unit<InputMapping>("ST_U_IN_MAP").ConvertMessageToDisplayValue("0185"));
        }

        [Fact]
        public void BrakeModeStaticHighIsThree()
        {
            var brakeMode = this.Unit<BrkModeEnum>("ST_U_BRK_MODE");

            // The test checks both directions so that a change to the enum's numeric value fails
            // here.
            Assert.Equal("00000003", brakeMode.ConvertDisplayToMessageValue(BrkModeEnum.StaticHigh));
            Assert.Equal(BrkModeEnum.StaticHigh, brakeMode.ConvertMessageToDisplayValue("00000003"));
        }

        [Fact]
        public void LimitsAreCheckedOnTheDeviceValue()
        {
            // Limits are passed as device integers, so the display value is scaled by 4096 before
            // it is compared.
            var speed = (IBaseUnitDefinitionValueConverter<decimal, int>)this.baseUnits.GetBaseUnit("ST_U_SPEED");

            // Worked example: 100 rpm is 409600, exactly the upper limit, so the limit itself
            // counts as inside.
            Assert.True(speed.IsWithinLimits(100m, 0, 100 * 4096));
            // 100.001 rpm scales to 409604.096, above 409600, so it is outside even though it is
            // not a whole device step.
            Assert.False(speed.IsWithinLimits(100.001m, 0, 100 * 4096));
            Assert.False(speed.IsWithinLimits(-0.001m, 0, 100 * 4096));
            // A display value beyond the device type is outside, not an overflow.
            Assert.False(speed.IsWithinLimits(1000000m, int.MinValue, int.MaxValue));
        }

        [Fact]
        public void DeviceValuesCompareEqualOnTheInternalGrid()
        {
            var time = this.Unit<decimal>("ST_U_TIME");
            var grid = new InternalQuantification(1, 4);

            // 10 drops onto the grid of 4 as 8, so only 8 is equal.
            Assert.True(time.AreEqual("0000000A", "00000008", grid));
            Assert.False(time.AreEqual("0000000A", "0000000A", grid));
            // A default InternalQuantification leaves the values as they are, so equal raw values
            // stay equal.
            Assert.True(time.AreEqual("0000000A", "0000000A", new InternalQuantification()));

            // Signed values round away from zero on the grid.
            Assert.True(this.Unit<decimal>("ST_U_SPEED").AreEqual("FFFFFFF6", "FFFFFFF8", grid));
            // Grid comparison is refused for mapping units, with an ArgumentException.
            Assert.Throws<ArgumentException>(() => this.Unit<InputMapping>("ST_U_IN_MAP").AreEqual("FFFFFFFFFFFFFFFF", "FFFFFFFFFFFFFFFF", grid));
        }

        [Fact]
        public void InputMappingsThatDifferOnlyInUseAreNotEqual()
        {
            var unused = new InputMapping(PtMaskS.Parse("FFFFFFFFFFFFFFFF"));
            // The two masks differ only in the last byte, which the test expects to switch the
            // mapping from unused to used.
            var used = new InputMapping(PtMaskS.Parse("FFFFFFFFFFFFFF00"));

            Assert.False(unused == used);
            Assert.False(this.Unit<InputMapping>("ST_U_IN_MAP").AreEqual(unused, used));
        }

        [Fact]
        public void OutputMappingBytesThatAreEqualAreFoundInASet()
        {
            // The same virtual outputs in another order, one of them twice.
            var stored = PtAmapExtS.Parse("0102037F7F7F7F80");
            var read = PtAmapExtS.Parse("03020101027F7F80");

            // Equality ignores both slot order and repeated virtual outputs.
            Assert.True(stored == read);
            // HashSet finds the item through GetHashCode and Equals, so this also checks that the
            // hash ignores order and repeats.
            Assert.Contains(read, new HashSet<PtAmapExtS> { stored });
        }

        [Fact]
        public void SystemOfUnitsSettingsTellTheirKindAndCompareByValue()
        {
            var rotary = new SystemOfUnitsSettings();
            var linear = Linear();
            var userDefined = UserDefined();

            Assert.True(rotary.IsRotative);
            Assert.False(rotary.IsLinear);
            Assert.True(linear.IsLinear);
            Assert.True(userDefined.IsUserDefined);
            Assert.False(userDefined.IsLinear || userDefined.IsRotative);

            var clone = (SystemOfUnitsSettings)linear.Clone();
            Assert.True(clone == linear);
            // The position-unit label takes no part in equality, while the gear ratio does.
            clone.UserDefinedPositionUnitLabeling = "label";
            Assert.True(clone == linear);
            clone.GearRatioNumerator = 2;
            Assert.False(clone == linear);
            // Comparing with null must return false and must not throw.
            Assert.False(clone == null);
        }

        [Fact]
        public void FactorsFollowTheUnits()
        {
            var linear = Linear();
            linear.GearRatioNumerator = 2;
            linear.FeedConstantNumerator = 1;
            linear.FeedConstantDenominator = 200;

            var factors = new SystemOfUnitsFactors(linear);

            // 2 / 0.005 = 400 per metre, 0.4 per millimetre, and 60 times that per second.
            Assert.Equal(0.4m, factors.UnitPositionFactor);
            Assert.Equal(24m, factors.UnitVelocityFactor);
            // 1000 is the number of millimetres in a metre, which turns the factor per metre into
            // the factor per millimetre.
            Assert.Equal(1000m, factors.PositionMeasurementUnitFactor);

            var mixed = new SystemOfUnitsSettings { PositionUnit = PosUnitsEnum.Millimeter };
            // A millimetre position with the default rotary velocity and acceleration is a mixed
            // system, so the factors refuse it.
            Assert.Throws<ArgumentException>(() => new SystemOfUnitsFactors(mixed));
            Assert.Throws<ArgumentException>(() => new SystemOfUnitsFactors(new SystemOfUnitsSettings { VelocityUnit = VelUnitsEnum.Undefined }));
        }

        [Fact]
        public void OnlyRotaryAgainstLinearIsNotConvertible()
        {
            var rotary = new SystemOfUnitsSettings();
            var otherRotary = new SystemOfUnitsSettings { PositionDecimalPlaces = 4 };
            var userDefined = UserDefined();
            var otherUserDefined = UserDefined();
            otherUserDefined.PositionDecimalPlaces = 4;

            // A different number of decimal places still leaves the settings convertible.
            Assert.True(rotary.AreParametersConvertible(otherRotary));
            Assert.True(userDefined.AreParametersConvertible(otherUserDefined));
            Assert.False(rotary.AreParametersConvertible(Linear()));
            Assert.False(Linear().AreParametersConvertible(rotary));

            // User-defined systems must agree on their feed constant.
            otherUserDefined.FeedConstantNumerator = 2;
            // Changing only the feed constant numerator makes two user-defined systems no longer
            // convertible.
            Assert.False(userDefined.AreParametersConvertible(otherUserDefined));
        }

        [Fact]
        public void DisplayValuesConvertBetweenSystemsOfUnits()
        {
            var perSecond = new SystemOfUnitsSettings
            {
                VelocityUnit = VelUnitsEnum.RevolutionPerSecond,
                AccelerationUnit = AccUnitsEnum.RevolutionPerSecondSquared
            };
            var speed = (IBaseUnitDefinitionValueConverter<decimal, int>)this.baseUnits.GetBaseUnit("ST_U_SPEED");
            var time = (IBaseUnitDefinitionValueConverter<decimal, uint>)this.baseUnits.GetBaseUnit("ST_U_TIME");

            // Dividing 60 rpm by 60 gives 1 revolution per second, and rounding to 20 places drops
            // any tail digits the decimal division leaves.
            Assert.Equal(1m, Math.Round(speed.ConvertDisplayValue(60m, new SystemOfUnitsSettings(), perSecond), 20));
            // Time does not depend on the velocity unit, so its value passes through unchanged.
            Assert.Equal(60m, time.ConvertDisplayValue(60m, new SystemOfUnitsSettings(), perSecond));
        }

        /// <summary>
        /// Each call returns a new instance, so a test that changes one does not affect others.
        /// </summary>
        private static SystemOfUnitsSettings Linear()
        {
            return new SystemOfUnitsSettings
            {
                PositionUnit = PosUnitsEnum.Millimeter,
                VelocityUnit = VelUnitsEnum.MillimeterPerSecond,
                AccelerationUnit = AccUnitsEnum.MillimeterPerSecondSquared
            };
        }

        private static SystemOfUnitsSettings UserDefined()
        {
            return new SystemOfUnitsSettings
            {
                PositionUnit = PosUnitsEnum.UserDefined,
                VelocityUnit = VelUnitsEnum.UserDefined,
                AccelerationUnit = AccUnitsEnum.UserDefined
            };
        }
    }
}
