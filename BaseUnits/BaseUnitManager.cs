namespace SafetyTool.BaseUnits
{
    using System;
    using System.Collections.Generic;
    using SafetyTool.BaseUnits.Int32;
    using SafetyTool.BaseUnits.Int64;
    using System.Globalization;
    using System.Reflection;
    using BaseUnits.SystemOfUnits;
    using log4net;

    /// <summary>
    /// Registry of unit definitions, keyed by name, whose scaled factors are fixed when the manager
    /// is built.
    /// </summary>
    public sealed class BaseUnitManager : IBaseUnitManager
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly Dictionary<string, IBaseUnit> baseUnits;

        private readonly SystemOfUnitsSettings systemOfUnitsSettings;

        internal BaseUnitManager(SystemOfUnitsSettings systemOfUnitsSettings)
        {
            this.baseUnits = new Dictionary<string, IBaseUnit>();

            // The settings are cloned on the way in and on the way out, so later changes by the
            // caller cannot desynchronize the factors already baked into the registered units.
            this.systemOfUnitsSettings = (SystemOfUnitsSettings)systemOfUnitsSettings.Clone();
            // Built from the argument rather than the clone; both hold the same values at this
            // point.
            var factors = new SafetyTool.BaseUnits.SystemOfUnits.SystemOfUnitsFactors(systemOfUnitsSettings);

            this.RegisterBaseUnit(new BaseUnits.UInt16.UInt16Encoder1BaseUnit(1, "ST_U_ENC_SEL1", 1m));
            this.RegisterBaseUnit(new BaseUnits.UInt16.UInt16BoolBaseUnit(2, "ST_U_BIT", 1m));
            // Maps a full turn onto the whole 32-bit range: one degree is 2^32 / 360, about
            // 11930464.7 device counts.
            this.RegisterBaseUnit(new Int32DecimalBaseUnit(3, "ST_U_ANGLE", 1m, (decimal)Math.Pow(2, 32) / 360.0m));
            this.RegisterBaseUnit(new BaseUnits.UInt32.UInt32UIntBaseUnit(4, "ST_U_INKS", 1m, 1m));
            this.RegisterBaseUnit(new BaseUnits.UInt16.UInt16DigitalInModeBaseUnit(7, "ST_U_DIN_MODE", 1m));
            // Fixed-point value with 16 fractional bits: a device value of 65536 shows as 1.0 and
            // the resolution is 1/65536.
            this.RegisterBaseUnit(new Int32DecimalBaseUnit(8, "ST_U_FACTOR", (decimal)(1 / Math.Pow(2, 16)), (decimal)Math.Pow(2, 16)));
            this.RegisterBaseUnit(new BaseUnits.UInt16.UInt16TestPulseBaseUnit(13, "ST_U_PULSE_SEL", 1m));
            this.RegisterBaseUnit(new BaseUnits.UInt16.UInt16AdvancedLogicFunctionBaseUnit(14, "ST_U_ALF_FUNC_SEL", 1m));
            this.RegisterBaseUnit(new BaseUnits.UInt16.UInt16UIntBaseUnit(17, "ST_U_KO_NR", 1m, 1m));
            this.RegisterBaseUnit(new PtMaskSInputMappingBaseUnit(18, "ST_U_IN_MAP", 1m, 1m));
            this.RegisterBaseUnit(new PtAmapExtSOutputMappingBaseUnit(19, "ST_U_OUT_MAP", 1m, 1m));
            // Device counts of 100 ns, shown in milliseconds: 10000 counts make 1 ms.
            this.RegisterBaseUnit(new BaseUnits.UInt32.UInt32DecimalBaseUnit(20, "ST_U_TIME", (decimal)Math.Pow(10, -4), (decimal)Math.Pow(10, 4)));
            this.RegisterBaseUnit(new Int32DecimalBaseUnit(21, "ST_U_VOLT", 1m / (decimal)Math.Pow(2, 16), (decimal)Math.Pow(2, 16)));
            // The speed, acceleration and position units multiply their fixed-point scale by the
            // factor of the chosen measurement system, so a manager only suits the settings it was
            // created with.
            this.RegisterBaseUnit(new Int32DecimalBaseUnit(25, "ST_U_SPEED", 1m / (decimal)Math.Pow(2, 12), (decimal)Math.Pow(2, 12) * factors.UnitVelocityFactor));
            this.RegisterBaseUnit(new Int32DecimalBaseUnit(30, "ST_U_ACCEL", 1m / (decimal)Math.Pow(2, 8), (decimal)Math.Pow(2, 8) * factors.UnitAccelerationFactor));
            // Position needs 64 bits because it keeps 32 fractional bits; the 32-bit variant below
            // keeps only 16.
            this.RegisterBaseUnit(new Int64DecimalBaseUnit(32, "ST_U_POS", 1m / (decimal)Math.Pow(2, 32), (decimal)Math.Pow(2, 32) * factors.UnitPositionFactor));
            this.RegisterBaseUnit(new Int32DecimalBaseUnit(33, "ST_U_POS32", 1m / (decimal)Math.Pow(2, 16), (decimal)Math.Pow(2, 16) * factors.UnitPositionFactor));
            this.RegisterBaseUnit(new Int32IntBaseUnit(34, "ST_U_NUMEARY", 1m, 1m));
            this.RegisterBaseUnit(new BaseUnits.UInt32.UInt32UIntBaseUnit(36, "ST_U_BITFLD32", 1m, 1m));
            this.RegisterBaseUnit(new BaseUnits.UInt32.UInt32RevisionBaseUnit(37, "ST_U_REVISION", 1m));
            this.RegisterBaseUnit(new BaseUnits.UInt32.UInt32UIntBaseUnit(39, "ST_U_SAVE_SIGNAL_CONF", 1m, 1m));
            this.RegisterBaseUnit(new BaseUnits.UInt32.UInt32ErrorReactionBaseUnit(40, "ST_U_ERROR_REACTION", 1m));
            this.RegisterBaseUnit(new BaseUnits.UInt32.UInt32UIntBaseUnit(41, "ST_U_STATE_VAR", 1m, 1m));
            this.RegisterBaseUnit(new BaseUnits.UInt32.UInt32SensorTypeBaseUnit(42, "ST_U_SENSOR_TYPE", 1m));
            this.RegisterBaseUnit(new BaseUnits.UInt32.UInt32UIntBaseUnit(48, "ST_U_DIN", 1m, 1m));
            this.RegisterBaseUnit(new BaseUnits.UInt32.UInt32UIntBaseUnit(49, "ST_U_DOUT", 1m, 1m));
            this.RegisterBaseUnit(new BaseUnits.UInt32.UInt32CommandBaseUnit(50, "ST_U_CMD", 1m));
            this.RegisterBaseUnit(new BaseUnits.UInt16.UInt16PositionUnitBaseUnit(51, "ST_U_POS_UNITS", 1m));
            this.RegisterBaseUnit(new BaseUnits.UInt16.UInt16VelocityUnitBaseUnit(52, "ST_U_VEL_UNITS", 1m));
            this.RegisterBaseUnit(new BaseUnits.UInt16.UInt16AccelerationUnitBaseUnit(53, "ST_U_ACC_UNITS", 1m));
            this.RegisterBaseUnit(new BaseUnits.UInt32.UInt32UIntBaseUnit(54, "ST_U_ERROR_FIELD", 1m, 1m));
            this.RegisterBaseUnit(new BaseUnits.UInt16.UInt16DigitalOutModeBaseUnit(55, "ST_U_DOUT_MODE", 1m));
            this.RegisterBaseUnit(new BaseUnits.UInt16.UInt16Encoder2BaseUnit(56, "ST_U_ENC_SEL2", 1m));
            this.RegisterBaseUnit(new BaseUnits.UInt16.UInt16BrakeModeBaseUnit(57, "ST_U_BRK_MODE", 1m));
        }

        public SystemOfUnitsSettings SystemOfUnitsSettings
        {
            get
            {
                return (SystemOfUnitsSettings)this.systemOfUnitsSettings.Clone();
            }
        }

        public IBaseUnit GetBaseUnit(string name)
        {
            if (name == null) { throw new ArgumentNullException("name"); }

            if (baseUnits.ContainsKey(name))
            {
                return this.baseUnits[name];
            }
            else
            {
                // Unknown names throw instead of returning null, so callers need no null check.
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Name {0} is not valid found", name), "name");
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate name, so every unit name must be
        /// unique; indices are not checked for duplicates.
        /// </summary>
        private void RegisterBaseUnit(IBaseUnit baseUnit)
        {
            if (Log.IsDebugEnabled) { Log.DebugFormat("BaseUnit {0} (Index {1}) registered.", baseUnit.Name, baseUnit.Index); }
            this.baseUnits.Add(baseUnit.Name, baseUnit);
        }
    }
}
