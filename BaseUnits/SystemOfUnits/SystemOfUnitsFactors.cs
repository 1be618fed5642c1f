using System;
using System.Globalization;
using SafetyTool.BaseUnits.DataTypes;


namespace SafetyTool.BaseUnits.SystemOfUnits {
	///<summary>Calulates all factors needed to convert from DI-Data from the drive to user units.</summary>
	///<remarks>
	/// For each drive there exists an instance of this class.<br/>
	/// The constructor requires the information about the drive's system of units.<br/>
	/// It calculates all gequired factors based on the given drive information.
	/// </remarks>
	public sealed class SystemOfUnitsFactors
	{
		#region Member fields
 
		/// <summary>
		/// This is a clone, so later edits to the caller's settings object do not change factors
		/// already computed or returned.
		/// </summary>
		private readonly SystemOfUnitsSettings systemOfUnitsSettings;

		private readonly decimal feedConstant;
		private readonly decimal gearRatio;
		private readonly decimal userDefinedVelocityTimeConstant;
		private readonly decimal userDefinedAccelerationTimeConstant;

		#endregion

		#region Constructors

		///<param name="systemOfUnitsSettings">A struct which defines the users units.</param>
		///<exception cref="ArgumentException">Thrown in case of problems with the system of units.</exception>
		public SystemOfUnitsFactors(SystemOfUnitsSettings systemOfUnitsSettings)
		{
			
			// check current systemofunits object, throw exceptions if there is an error
			if(systemOfUnitsSettings.PositionUnit == PosUnitsEnum.Undefined)
			{
				// All three units are checked before any factor is computed, so a constructed
				// instance never holds an Undefined unit.
				throw new ArgumentException("Undefined PositionUnit!");
			}
			if(systemOfUnitsSettings.VelocityUnit == VelUnitsEnum.Undefined)
			{
				throw new ArgumentException("Undefined VelocityUnit!");
			}
			if(systemOfUnitsSettings.AccelerationUnit == AccUnitsEnum.Undefined)
			{
				throw new ArgumentException("Undefined AccelerationUnit!");
			}
			// Non-user-defined settings must be either linear or rotative. Both true or both false
			// counts as mixed, so an unset flag pair is rejected too.
			if(systemOfUnitsSettings.IsUserDefined == false &&
				systemOfUnitsSettings.IsLinear == systemOfUnitsSettings.IsRotative)
			{
				throw new ArgumentException("Mixed linear and rotative units!");
			}
		
			// make a private copy of the information, so that changes of
			// the parameters after creating the units don't change existing
			// conversion factors
			this.systemOfUnitsSettings = (SystemOfUnitsSettings) systemOfUnitsSettings.Clone();

            // calculate drive dependent conversion factors
			gearRatio = (decimal) this.systemOfUnitsSettings.GearRatioNumerator / 
						(decimal) this.systemOfUnitsSettings.GearRatioDenominator;
			// As with gearRatio above, a zero denominator throws DivideByZeroException here, in
			// the constructor, before the object exists.
			feedConstant = (decimal) this.systemOfUnitsSettings.FeedConstantNumerator / 
				(decimal) this.systemOfUnitsSettings.FeedConstantDenominator;
			// These are always computed, even when no unit is user-defined. A zero denominator
			// therefore fails construction for every unit choice.
			userDefinedVelocityTimeConstant = (decimal) this.systemOfUnitsSettings.UserDefinedVelocityTimeConstantNumerator / 
						(decimal) this.systemOfUnitsSettings.UserDefinedVelocityTimeConstantDenominator;
			userDefinedAccelerationTimeConstant = (decimal) this.systemOfUnitsSettings.UserDefinedAccelerationTimeConstantNumerator / 
						(decimal) this.systemOfUnitsSettings.UserDefinedAccelerationTimeConstantDenominator;
		}

		#endregion

	
		#region Public properties

		///<summary>
		///The factor required to convert position values from the drive
		///to the "drive convenient" units.
		///</summary>
		///<exception cref="NotSupportedException">thrown in case that the drive reports a not?-implemented type!</exception>
		///<seealso cref="UnitPositionFactor">UnitPositionFactor</seealso>
		public decimal PositionMeasurementUnitFactor
		{
			// The value is recomputed on every get from the cloned settings. It is never cached,
			// and it stays consistent because the clone is readonly.
			get
			{
				switch(systemOfUnitsSettings.PositionUnit)
				{
					case PosUnitsEnum.Degree:
						return RevolutionToDegreeFactor;
					case PosUnitsEnum.Inch:
						return MeterToInchFactor;
					case PosUnitsEnum.Meter:
						return 1;
					case PosUnitsEnum.Micrometer:
						return MeterToMicrometerFactor;
					case PosUnitsEnum.Millimeter:
						return MeterToMillimeterFactor;
					case PosUnitsEnum.Revolution:
						return 1;
					// UserDefined leaves the measurement factor at 1. The user's scaling is
					// carried by feedConstant in UnitPositionFactor.
					case PosUnitsEnum.UserDefined:
						return  1;
					case PosUnitsEnum.Radian:
                        return RevolutionToRadianFactor;
					// Reached for any enum value not listed, for example a value added to
					// PosUnitsEnum later. Undefined never gets this far because the constructor
					// rejects it.
					default:
						throw new NotSupportedException(
							string.Format(CultureInfo.CurrentCulture,
							"No measurement unit factor for position unit {0} supported.", systemOfUnitsSettings.PositionUnit));
				}
			}
		}

		///<summary>
		///The factor required to convert from  the drive
		///to the user units.
		///</summary>
		///<exception cref="NotSupportedException">thrown in case that the drive reports a not?-implemented type!</exception>
		///<seealso cref="PositionMeasurementUnitFactor">UnitPositionFactor</seealso>
		public decimal UnitPositionFactor
		{
			// Every unit listed in PositionMeasurementUnitFactor must also be listed here.
			// Otherwise a unit has a measurement factor but throws for its unit factor.
			get
			{
				switch(systemOfUnitsSettings.PositionUnit)
				{
					case PosUnitsEnum.Degree:
						// The rotary units (degree, radian, revolution) never use feedConstant.
						// Only the linear and user-defined cases divide by it.
						return gearRatio / RevolutionToDegreeFactor;
					case PosUnitsEnum.Inch:
						// Example with gearRatio 2 and feedConstant 0.005: 2 / 0.005 = 400 for
						// metres, divided by 39.37… ≈ 10.16 for inches.
						return gearRatio / feedConstant / MeterToInchFactor;
					case PosUnitsEnum.Meter:
						return gearRatio / feedConstant;
					case PosUnitsEnum.Micrometer:
						return gearRatio / feedConstant / MeterToMicrometerFactor;
					case PosUnitsEnum.Millimeter:
						// With the same numbers, 400 / 1000 = 0.4 for millimetres.
						return gearRatio / feedConstant / MeterToMillimeterFactor;
					case PosUnitsEnum.Revolution:
						return gearRatio;
					// For UserDefined this is the same formula as Meter, so feedConstant alone
					// sets the user scale.
					case PosUnitsEnum.UserDefined:
						return gearRatio / feedConstant;
					case PosUnitsEnum.Radian:
                        return gearRatio / RevolutionToRadianFactor;
					default:
						throw new NotSupportedException(
							string.Format(CultureInfo.CurrentCulture,
							"No unit factor for position unit {0} supported.", systemOfUnitsSettings.PositionUnit));
				}
			}
		}

		///<summary>
		///The factor required to convert velocity values from the drive
		///to the "drive convenient" measurement units.
		///</summary>
		///<exception cref="NotSupportedException">thrown in case that the drive reports a not?-implemented type!</exception>
		///<seealso cref="UnitVelocityFactor">UnitVelocityFactor</seealso>
		public decimal VelocityMeasurementUnitFactor
		{
			get
			{
				switch(systemOfUnitsSettings.VelocityUnit)
				{
					case VelUnitsEnum.DegreePerSecond:
						// The measurement factors divide by 60 for every per-second unit.
						// RevolutionPerMinute and UserDefined stay at 1.
						return RevolutionToDegreeFactor/MinuteToSeconds;
					case VelUnitsEnum.InchPerSecond:
						return MeterToInchFactor/MinuteToSeconds;
					case VelUnitsEnum.MeterPerSecond:
						return 1/MinuteToSeconds;
					case VelUnitsEnum.MicrometerPerSecond:
						return MeterToMicrometerFactor/MinuteToSeconds;
					case VelUnitsEnum.MillimeterPerSecond:
						return MeterToMillimeterFactor/MinuteToSeconds;
					case VelUnitsEnum.RevolutionPerMinute:
						return 1;
					case VelUnitsEnum.RevolutionPerSecond:
						return 1/MinuteToSeconds;
					case VelUnitsEnum.UserDefined:
						return 1;
					case VelUnitsEnum.RadianPerSecond:
						return RevolutionToRadianFactor/MinuteToSeconds;
					default:
						throw new NotSupportedException(
							string.Format(CultureInfo.CurrentCulture,
							"No measurement unit factor for velocity unit {0} supported.", systemOfUnitsSettings.VelocityUnit));
				}
			}
		}

		///<summary>
		///The factor required to convert from drive
		///to the "drive convenient" measurement units.
		///</summary>
		///<exception cref="NotSupportedException">thrown in case that the drive reports a not?-implemented type!</exception>
		///<seealso cref="VelocityMeasurementUnitFactor">VelocityMeasurementUnitFactor</seealso>
		public decimal UnitVelocityFactor
		{
			get
			{
				switch(systemOfUnitsSettings.VelocityUnit)
				{
					case VelUnitsEnum.DegreePerSecond:
						// The velocity factors are the matching position factor times 60, turning
						// per-minute into per-second. With gearRatio 1 the result is 1 / 360 * 60
						// ≈ 0.1667.
						return (gearRatio / RevolutionToDegreeFactor) * MinuteToSeconds;
					case VelUnitsEnum.InchPerSecond:
						return gearRatio / feedConstant / MeterToInchFactor * MinuteToSeconds;
					case VelUnitsEnum.MeterPerSecond:
						return (gearRatio / feedConstant) * MinuteToSeconds;
					case VelUnitsEnum.MicrometerPerSecond:
						return gearRatio / feedConstant / MeterToMicrometerFactor * MinuteToSeconds;
					case VelUnitsEnum.MillimeterPerSecond:
						return gearRatio / feedConstant / MeterToMillimeterFactor * MinuteToSeconds;
					case VelUnitsEnum.RevolutionPerMinute:
						return gearRatio;
					case VelUnitsEnum.RevolutionPerSecond:
						return gearRatio * MinuteToSeconds;
					case VelUnitsEnum.UserDefined:
						// This depends on UnitPositionFactor, which follows PositionUnit. The
						// user-defined velocity factor therefore changes when the position unit
						// changes.
						return UnitPositionFactor / userDefinedVelocityTimeConstant;
					case VelUnitsEnum.RadianPerSecond:
						return (gearRatio / RevolutionToRadianFactor) * MinuteToSeconds;
					default:
						throw new NotSupportedException(
							string.Format(CultureInfo.CurrentCulture,
							"No unit factor for velocity unit {0} supported.", systemOfUnitsSettings.VelocityUnit));
				}
			}
		}

		///<summary>
		///The factor required to convert acceleration values from the drive
		///to the "drive convenient" measurement units.
		///</summary>
		///<exception cref="NotSupportedException">thrown in case that the drive reports a not?-implemented type!</exception>
		///<seealso cref="UnitAccelerationFactor">UnitAccelerationFactor</seealso>
		public decimal AccelerationMeasurementUnitFactor
		{
			get
			{
				switch(systemOfUnitsSettings.AccelerationUnit)
				{
					case AccUnitsEnum.DegreePerSecondSquared:
						return RevolutionToDegreeFactor/MinuteToSeconds;
					case AccUnitsEnum.InchPerSecondSquared:
						return MeterToInchFactor/MinuteToSeconds;
					case AccUnitsEnum.MeterPerSecondSquared:
						// Acceleration measurement factors mirror the velocity ones, including the
						// division by 60 for per-second-squared units.
						return 1/MinuteToSeconds;
					case AccUnitsEnum.MicrometerPerSecondSquared:
						return MeterToMicrometerFactor/MinuteToSeconds;
					case AccUnitsEnum.MillimeterPerSecondSquared:
						return MeterToMillimeterFactor/MinuteToSeconds;
					case AccUnitsEnum.RevolutionPerMinutePerSecond:
						return 1;
					case AccUnitsEnum.RevolutionPerSecondSquared:
						return 1/MinuteToSeconds;
					case AccUnitsEnum.UserDefined:
						return 1;
					case AccUnitsEnum.RadianPerSecondSquared:
						return RevolutionToRadianFactor/MinuteToSeconds;
					default:
						throw new NotSupportedException(
							string.Format(CultureInfo.CurrentCulture,
							"No measurement unit factor for acceleration unit {0} supported.", systemOfUnitsSettings.AccelerationUnit));
				}
			}
		}

		///<summary>
		///The factor required to convert from the drive
		///to the "drive convenient" measurement units.
		///</summary>
		///<exception cref="NotSupportedException">thrown in case that the drive reports a not?-implemented type!</exception>
		///<seealso cref="AccelerationMeasurementUnitFactor">AccelerationMeasurementUnitFactor</seealso>
		public decimal UnitAccelerationFactor
		{
			get
			{
				switch(systemOfUnitsSettings.AccelerationUnit)
				{
					case AccUnitsEnum.DegreePerSecondSquared:
						// The acceleration factors repeat the velocity factors one for one.
						// RevolutionPerMinutePerSecond plays the role of the unscaled base, as
						// RevolutionPerMinute does for velocity.
						return (gearRatio / RevolutionToDegreeFactor) * MinuteToSeconds;
					case AccUnitsEnum.InchPerSecondSquared:
						return gearRatio / feedConstant / MeterToInchFactor * MinuteToSeconds;
					case AccUnitsEnum.MeterPerSecondSquared:
						return (gearRatio / feedConstant) * MinuteToSeconds;
					case AccUnitsEnum.MicrometerPerSecondSquared:
						return gearRatio / feedConstant / MeterToMicrometerFactor * MinuteToSeconds;
					case AccUnitsEnum.MillimeterPerSecondSquared:
						return gearRatio / feedConstant / MeterToMillimeterFactor * MinuteToSeconds;
					case AccUnitsEnum.RevolutionPerMinutePerSecond:
						return gearRatio;
					case AccUnitsEnum.RevolutionPerSecondSquared:
						return gearRatio * MinuteToSeconds;
					case AccUnitsEnum.UserDefined:
						// Like the user-defined velocity case, this builds on the position factor
						// of the current PositionUnit.
						return UnitPositionFactor / userDefinedAccelerationTimeConstant;
					case AccUnitsEnum.RadianPerSecondSquared:
						return (gearRatio / RevolutionToRadianFactor) * MinuteToSeconds;
					default:
						throw new NotSupportedException(
							string.Format(CultureInfo.CurrentCulture,
							"No unit factor for acceleration unit {0} supported.", systemOfUnitsSettings.AccelerationUnit));
				}
			}
		}

		#endregion

		#region Static fields

		private static readonly decimal RevolutionToDegreeFactor = 360.0M;
		/// <summary>
		/// Math.PI is a double, so this 2π has only double precision (about 15 significant digits)
		/// even though it is stored as decimal.
		/// </summary>
		private static readonly decimal RevolutionToRadianFactor= 2*(decimal)Math.PI;
		/// <summary>
		/// This gives inches per metre, 39.3700787401574803149606299... The divisor is exact
		/// because it is a decimal literal.
		/// </summary>
		private static readonly decimal MeterToInchFactor = 1/0.0254M;
		private static readonly decimal MeterToMicrometerFactor = 1000000.0M;
		private static readonly decimal MeterToMillimeterFactor = 1000.0M;
		/// <summary>
		/// Multiplying by this converts a per-minute rate to per-second. Dividing by it goes the
		/// other way.
		/// </summary>
		private static readonly decimal MinuteToSeconds = 60M;

		#endregion 

	}
}
