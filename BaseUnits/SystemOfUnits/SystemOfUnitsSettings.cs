using System;
using SafetyTool.BaseUnits.DataTypes;

namespace SafetyTool.BaseUnits.SystemOfUnits
{
   /// <summary>
   /// Holds all relevant data required for specification of a SystemOfUnits.
   /// </summary>
   public sealed class SystemOfUnitsSettings : ICloneable
   {
      #region Plain Old Data (POD) & Trivial Member Functions

      #region Private Data Members

      /// <summary>
      /// Numerators are signed and denominators unsigned, so a negative ratio can only carry its
      /// sign in the numerator. The setters store values as given, without checks.
      /// </summary>
      private int gearRatioNumerator;
      private uint gearRatioDenominator;
      private int feedConstantNumerator;
      private uint feedConstantDenominator;
      private PosUnitsEnum positionUnit;
      private uint positionDecimalPlaces;
      private string userDefinedPositionUnitLabeling;
      private VelUnitsEnum velocityUnit;
      private int userDefinedVelocityTimeConstantNumerator;
      private uint userDefinedVelocityTimeConstantDenominator;
      private uint velocityDecimalPlaces;
      private string userDefinedVelocityUnitLabeling;
      private AccUnitsEnum accelerationUnit;
      private int userDefinedAccelerationTimeConstantNumerator;
      private uint userDefinedAccelerationTimeConstantDenominator;
      private uint accelerationDecimalPlaces;
      private string userDefinedAccelerationUnitLabeling;
      #endregion Private Data Members

      /// <summary>
      /// Initializes a new instance of the <see cref="SystemOfUnitsSettings"/> class.
      /// </summary>
      public SystemOfUnitsSettings()
      {
         // The defaults are a fully rotary set, so a new instance reports IsRotative true and
         // IsLinear false. Every ratio starts at 1/1.
         PositionUnit = PosUnitsEnum.Revolution;
         VelocityUnit = VelUnitsEnum.RevolutionPerMinute;
         AccelerationUnit = AccUnitsEnum.RevolutionPerMinutePerSecond;
         PositionDecimalPlaces = 3;
         VelocityDecimalPlaces = 3;
         AccelerationDecimalPlaces = 3;
         GearRatioNumerator = 1;
         GearRatioDenominator = 1;
         FeedConstantNumerator = 1;
         FeedConstantDenominator = 1;
         UserDefinedVelocityTimeConstantNumerator = 1;
         UserDefinedVelocityTimeConstantDenominator = 1;
         UserDefinedAccelerationTimeConstantNumerator = 1;
         UserDefinedAccelerationTimeConstantDenominator = 1;
         // Labels start as empty strings rather than null. Equality and the hash code never look
         // at them.
         UserDefinedPositionUnitLabeling = string.Empty;
         UserDefinedVelocityUnitLabeling = string.Empty;
         UserDefinedAccelerationUnitLabeling = string.Empty;
      }

      /// <summary>
      /// Gets or sets the gear ratio numerator.
      /// </summary>
      /// <value>The gear ratio numerator.</value>
      public int GearRatioNumerator
      {
         get { return gearRatioNumerator; }
         set { gearRatioNumerator = value; }
      }

      /// <summary>
      /// Gets or sets the gear ratio denominator.
      /// </summary>
      /// <value>The gear ratio denominator.</value>
      public uint GearRatioDenominator
      {
         get { return gearRatioDenominator; }
         set { gearRatioDenominator = value; }
      }

      /// <summary>
      /// Gets or sets the feed constant numerator [mm],[μm], or [inch].
      /// <remarks>
      /// [mm],[μm], or [inch] per [motor revolution]
      /// </remarks>
      /// </summary>
      /// <value>The feed constant numerator.</value>
      public int FeedConstantNumerator
      {
         get { return feedConstantNumerator; }
         set { feedConstantNumerator = value; }
      }

      /// <summary>
      /// Gets or sets the feed constant denominator [revolutions], or [$deg].
      /// <remarks>
      /// [mm],[μm], or [inch] per [motor revolution]
      /// </remarks>
      /// </summary>
      /// <value>The feed constant denominator.</value>
      public uint FeedConstantDenominator
      {
         get { return feedConstantDenominator; }
         set { feedConstantDenominator = value; }
      }

      /// <summary>
      /// Gets or sets the position unit.
      /// </summary>
      /// <value>The position unit.</value>
      public PosUnitsEnum PositionUnit
      {
         get { return positionUnit; }
         set { positionUnit = value; }
      }

      /// <summary>
      /// Gets or sets the position decimal places.
      /// </summary>
      /// <value>The position decimal places.</value>
      public uint PositionDecimalPlaces
      {
         get { return positionDecimalPlaces; }
         set { positionDecimalPlaces = value; }
      }

      /// <summary>
      /// Gets or sets the user defined position unit label.
      /// </summary>
      /// <value>The user defined position unit label.</value>
      public string UserDefinedPositionUnitLabeling
      {
         get { return userDefinedPositionUnitLabeling; }
         set { userDefinedPositionUnitLabeling = value; }
      }

      /// <summary>
      /// Gets or sets the velocity unit.
      /// </summary>
      /// <value>The velocity unit.</value>
      public VelUnitsEnum VelocityUnit
      {
         get { return velocityUnit; }
         set { velocityUnit = value; }
      }

      /// <summary>
      /// Gets or sets the user defined velocity time constant numerator.
      /// </summary>
      /// <value>The user defined velocity time constant numerator.</value>
      public int UserDefinedVelocityTimeConstantNumerator
      {
         get { return userDefinedVelocityTimeConstantNumerator; }
         set { userDefinedVelocityTimeConstantNumerator = value; }
      }

      /// <summary>
      /// Gets or sets the user defined velocity time constant denominator.
      /// </summary>
      /// <value>The user defined velocity time constant denominator.</value>
      public uint UserDefinedVelocityTimeConstantDenominator
      {
         get { return userDefinedVelocityTimeConstantDenominator; }
         set { userDefinedVelocityTimeConstantDenominator = value; }
      }

      /// <summary>
      /// Gets or sets the velocity decimal places.
      /// </summary>
      /// <value>The velocity decimal places.</value>
      public uint VelocityDecimalPlaces
      {
         get { return velocityDecimalPlaces; }
         set { velocityDecimalPlaces = value; }
      }

      /// <summary>
      /// Gets or sets the user defined velocity unit labeling.
      /// </summary>
      /// <value>The user defined velocity unit labeling.</value>
      public string UserDefinedVelocityUnitLabeling
      {
         get { return userDefinedVelocityUnitLabeling; }
         set { userDefinedVelocityUnitLabeling = value; }
      }

      /// <summary>
      /// Gets or sets the acceleration unit.
      /// </summary>
      /// <value>The acceleration unit.</value>
      public AccUnitsEnum AccelerationUnit
      {
         get { return accelerationUnit; }
         set { accelerationUnit = value; }
      }

      /// <summary>
      /// Gets or sets the user defined acceleration time constant numerator.
      /// </summary>
      /// <value>The user defined acceleration time constant numerator.</value>
      public int UserDefinedAccelerationTimeConstantNumerator
      {
         get { return userDefinedAccelerationTimeConstantNumerator; }
         set { userDefinedAccelerationTimeConstantNumerator = value; }
      }

      /// <summary>
      /// Gets or sets the user defined acceleration time constant denominator.
      /// </summary>
      /// <value>The user defined acceleration time constant denominator.</value>
      public uint UserDefinedAccelerationTimeConstantDenominator
      {
         get { return userDefinedAccelerationTimeConstantDenominator; }
         set { userDefinedAccelerationTimeConstantDenominator = value; }
      }

      /// <summary>
      /// Gets or sets the acceleration decimal places.
      /// </summary>
      /// <value>The acceleration decimal places.</value>
      public uint AccelerationDecimalPlaces
      {
         get { return accelerationDecimalPlaces; }
         set { accelerationDecimalPlaces = value; }
      }

      /// <summary>
      /// Gets or sets the user defined acceleration unit labeling.
      /// </summary>
      /// <value>The user defined acceleration unit labeling.</value>
      public string UserDefinedAccelerationUnitLabeling
      {
         get { return userDefinedAccelerationUnitLabeling; }
         set { userDefinedAccelerationUnitLabeling = value; }
      }

      /// <summary>
      /// Gets a value indicating whether the system is user defined.
      /// </summary>
      /// <value><c>true</c> if the system is user defined; otherwise, <c>false</c>.
      /// </value>
      public bool IsUserDefined
      {
         get
         {
            // A single UserDefined unit is enough to mark the whole system as user defined.
            // AreParametersConvertible then requires the feed constant, both time constants and
            // all three units to match.
            return PositionUnit == PosUnitsEnum.UserDefined || 
                   VelocityUnit == VelUnitsEnum.UserDefined ||
                   AccelerationUnit == AccUnitsEnum.UserDefined;
         }
      }

      /// <summary>
      /// Gets a value indicating whether the system is configured as Linear, ie.
      /// all units are displayed in their linear equivalents.
      /// </summary>
      /// <value>
      /// <c>true</c> if the system is Linear; otherwise, <c>false</c>.
      /// </value>
      public bool IsLinear
      {
         get
         {
            bool isLinearPosition = PositionUnit == PosUnitsEnum.Meter ||
                                    PositionUnit == PosUnitsEnum.Micrometer ||
                                    PositionUnit == PosUnitsEnum.Millimeter ||
                                    PositionUnit == PosUnitsEnum.Inch;

            // UserDefined velocity and acceleration count as linear here and as rotary in
            // IsRotative. Only the position unit can tell the two apart, and UserDefined position
            // appears in neither list.
            bool isLinearVelocity = VelocityUnit == VelUnitsEnum.MeterPerSecond ||
                                    VelocityUnit == VelUnitsEnum.MicrometerPerSecond ||
                                    VelocityUnit == VelUnitsEnum.MillimeterPerSecond ||
                                    VelocityUnit == VelUnitsEnum.InchPerSecond ||
                                    VelocityUnit == VelUnitsEnum.UserDefined;

            bool isLinearAcceleration = AccelerationUnit == AccUnitsEnum.MeterPerSecondSquared ||
                                        AccelerationUnit == AccUnitsEnum.MicrometerPerSecondSquared ||
                                        AccelerationUnit == AccUnitsEnum.MillimeterPerSecondSquared ||
                                        AccelerationUnit == AccUnitsEnum.InchPerSecondSquared ||
                                        AccelerationUnit == AccUnitsEnum.UserDefined;
            return isLinearPosition && isLinearVelocity && isLinearAcceleration;
         }
      }

      /// <summary>
      /// Gets a value indicating whether the system is configured as rotary, ie.
      /// all units are displayed in their rotary equivalents.
      /// </summary>
      /// <value>
      /// <c>true</c> if the system is rotary; otherwise, <c>false</c>.
      /// </value>
      public bool IsRotative
      {
         get
         {
            // Both IsLinear and IsRotative are false if all units are user defined
            bool isRotativePosition = PositionUnit == PosUnitsEnum.Degree ||
                                      PositionUnit == PosUnitsEnum.Revolution ||
                                      PositionUnit == PosUnitsEnum.Radian;

            bool isRotativeVelocity = VelocityUnit == VelUnitsEnum.DegreePerSecond ||
                                      VelocityUnit == VelUnitsEnum.RevolutionPerMinute ||
                                      VelocityUnit == VelUnitsEnum.RevolutionPerSecond ||
                                      VelocityUnit == VelUnitsEnum.UserDefined ||
                                      VelocityUnit == VelUnitsEnum.RadianPerSecond;

            bool isRotativeAcceleration = AccelerationUnit == AccUnitsEnum.DegreePerSecondSquared ||
                                          AccelerationUnit == AccUnitsEnum.RevolutionPerMinutePerSecond ||
                                          AccelerationUnit == AccUnitsEnum.RevolutionPerSecondSquared ||
                                          AccelerationUnit == AccUnitsEnum.UserDefined ||
                                          AccelerationUnit == AccUnitsEnum.RadianPerSecondSquared;
            return isRotativePosition && isRotativeVelocity && isRotativeAcceleration;
         }
      }

      #endregion Plain Old Data (POD) & Trivial Member Functions
      #region Creation & Deletion

      /// <summary>
      /// The clone operator
      /// </summary>
      /// <returns>
      /// A new object that is a copy of this instance.
      /// </returns>
      public object Clone()
      {
         // This is a shallow copy. All fields are numbers, enums or immutable strings, so the
         // clone shares no mutable state with the source.
         return MemberwiseClone();
      }

      #endregion Creation & Deletion
      #region Operators

      /// <summary>
      /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="object"/>.
      /// </summary>
      /// <param name="obj">The <see cref="object"/> to compare with the current <see cref="object"/>.</param>
      /// <returns>
      /// true if the specified <see cref="object"/> is equal to the current <see cref="object"/>; otherwise, false.
      /// </returns>
      public override bool Equals(object obj)
      {
         // The `is` test fails for null and for other types. Everything else is delegated to ==,
         // so labels are ignored here too.
         return obj is SystemOfUnitsSettings && this == (SystemOfUnitsSettings) obj;
      }

      /// <summary>
      /// Serves as a hash function for a particular type.
      /// </summary>
      /// <returns>
      /// A hash code for the current <see cref="object"/>.
      /// </returns>
      public override int GetHashCode()
      {
         // Labels are left out, as == ignores them, so equal instances get equal hash codes. Every
         // setter can change the result, so do not modify an instance while it is a dictionary key
         // or a set member.
         return GearRatioNumerator.GetHashCode() ^
            GearRatioDenominator.GetHashCode() ^
            FeedConstantNumerator.GetHashCode() ^
            FeedConstantDenominator.GetHashCode() ^
            UserDefinedVelocityTimeConstantNumerator.GetHashCode() ^
            UserDefinedVelocityTimeConstantNumerator.GetHashCode() ^
            UserDefinedAccelerationTimeConstantNumerator.GetHashCode() ^
            UserDefinedAccelerationTimeConstantDenominator.GetHashCode() ^
            PositionUnit.GetHashCode() ^
            PositionDecimalPlaces.GetHashCode() ^
            VelocityUnit.GetHashCode() ^
            VelocityDecimalPlaces.GetHashCode() ^
            AccelerationUnit.GetHashCode() ^
            AccelerationDecimalPlaces.GetHashCode();
      }

      /// <summary>
      /// If either operand is null the result is false, even when both are null. `x == null` is
      /// therefore never true; use ReferenceEquals to test for null.
      /// </summary>
      public static bool operator ==(SystemOfUnitsSettings x, SystemOfUnitsSettings y)
      {
         if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
         {
            return false;
         }

         // All six groups are compared before being combined. The three user-defined labels are
         // not among them, so settings that differ only in labels compare equal.
         bool isGearEqual = IsGearEqual(x, y);
         bool isFeedConstantEqual = IsFeedConstantEqual(x, y);
         bool isUserDefinedVelocityTimeConstantEqual = IsUserDefinedVelocityTimeConstantEqual(x, y);
         bool isUserDefinedAccelerationTimeConstantEqual = IsUserDefinedAccelerationTimeConstantEqual(x, y);
         bool areMeasurementUnitsEqual = AreMeasurementUnitsEqual(x, y);
         bool areDecimalPlacesEqual = AreDecimalPlacesEqual(x, y);
         if (isGearEqual &&
             isFeedConstantEqual &&
             isUserDefinedVelocityTimeConstantEqual &&
             isUserDefinedAccelerationTimeConstantEqual &&
             areMeasurementUnitsEqual &&
             areDecimalPlacesEqual)
         {
            return true;
         }

         return false;
      }

      private static bool AreDecimalPlacesEqual(SystemOfUnitsSettings x, SystemOfUnitsSettings y)
      {
         return x.PositionDecimalPlaces == y.PositionDecimalPlaces &&
                x.VelocityDecimalPlaces == y.VelocityDecimalPlaces &&
                x.AccelerationDecimalPlaces == y.AccelerationDecimalPlaces;
      }

      private static bool AreMeasurementUnitsEqual(SystemOfUnitsSettings x, SystemOfUnitsSettings y)
      {
         return x.PositionUnit == y.PositionUnit &&
                x.VelocityUnit == y.VelocityUnit &&
                x.AccelerationUnit == y.AccelerationUnit;
      }

      /// <summary>
      /// Ratios are compared as raw numerator/denominator pairs, not as reduced values. For
      /// example, 2/2 and 1/1 count as different.
      /// </summary>
      private static bool IsUserDefinedAccelerationTimeConstantEqual(SystemOfUnitsSettings x, 
         SystemOfUnitsSettings y)
      {
         return x.UserDefinedAccelerationTimeConstantNumerator == y.UserDefinedAccelerationTimeConstantNumerator &&
                x.UserDefinedAccelerationTimeConstantDenominator == y.UserDefinedAccelerationTimeConstantDenominator;
      }

      private static bool IsUserDefinedVelocityTimeConstantEqual(SystemOfUnitsSettings x, 
         SystemOfUnitsSettings y)
      {
         return x.UserDefinedVelocityTimeConstantNumerator == y.UserDefinedVelocityTimeConstantNumerator &&
                x.UserDefinedVelocityTimeConstantDenominator == y.UserDefinedVelocityTimeConstantDenominator;
      }

      private static bool IsFeedConstantEqual(SystemOfUnitsSettings x, SystemOfUnitsSettings y)
      {
         return x.FeedConstantNumerator == y.FeedConstantNumerator &&
                x.FeedConstantDenominator == y.FeedConstantDenominator;
      }

      private static bool IsGearEqual(SystemOfUnitsSettings x, SystemOfUnitsSettings y)
      {
         return x.GearRatioNumerator == y.GearRatioNumerator &&
                x.GearRatioDenominator == y.GearRatioDenominator;
      }

      /// <summary>
      /// inequality operator
      /// </summary>
      /// <param name="x">An arbitrary <see cref="SystemOfUnitsSettings"/> instance.</param>
      /// <param name="y">An arbitrary <see cref="SystemOfUnitsSettings"/> instance.</param>
      /// <returns>
      /// True if the parameters are not equal, otherwise False.
      /// </returns>
      public static bool operator !=(SystemOfUnitsSettings x, SystemOfUnitsSettings y)
      {
         // This is derived from ==, so a null operand always yields true.
         return (x == y) == false;
      }

      /// <summary>
      /// Ares the parameters convertible.
      /// </summary>
      /// <param name="systemOfUnitsSettings">The system of units settings.</param>
      /// <returns>
      /// true if conversion of P, V, A to this <see cref="SystemOfUnits" /> can be done reliably, otherwise false.
      /// </returns>
      public bool AreParametersConvertible(SystemOfUnitsSettings systemOfUnitsSettings)
      {
         // Identical settings are convertible without further checks. The argument must not be
         // null: == returns false for null, and the following lines dereference it.
         if (this == systemOfUnitsSettings)
         {
            return true;
         }

         // Check if factors are equal for user defined systems
         if (IsUserDefined || systemOfUnitsSettings.IsUserDefined)
         {
            // For user-defined systems, gear ratio and decimal places may still differ at this
            // point. Only feed constant, time constants and units have to match.
            bool isFeedConstantEqual = IsFeedConstantEqual(this, systemOfUnitsSettings);
            bool isUserDefinedVelocityTimeConstantEqual = IsUserDefinedVelocityTimeConstantEqual(this, systemOfUnitsSettings);
            bool isUserDefinedAccelerationTimeConstantEqual = IsUserDefinedAccelerationTimeConstantEqual(this, systemOfUnitsSettings);
            bool areMeasurementUnitsEqual = AreMeasurementUnitsEqual(this, systemOfUnitsSettings);

            if (!isFeedConstantEqual ||
                !isUserDefinedVelocityTimeConstantEqual ||
                !isUserDefinedAccelerationTimeConstantEqual ||
                !areMeasurementUnitsEqual)
            {
               return false;
            }
         }

         // Can't support conversions from rotary -> linear.
         if ((IsLinear && systemOfUnitsSettings.IsRotative) || (IsRotative && systemOfUnitsSettings.IsLinear))
         {
            // Only a pair with one side linear and the other rotary is rejected here. A system that
            // is neither, such as one with a UserDefined position unit, passes on to the factors.
            return false;
         }

         try
         {
            // An ArgumentException raised while building either set of factors is reported as "not
            // convertible". Any other exception propagates to the caller.
            var systemAFactors = new SystemOfUnitsFactors(this);
            var systemBFactors = new SystemOfUnitsFactors(systemOfUnitsSettings);

            // A zero position, velocity or acceleration factor in either setup makes the pair
            // non-convertible.
            return
               systemAFactors.UnitPositionFactor != 0 &&
               systemAFactors.UnitVelocityFactor != 0 &&
               systemAFactors.UnitAccelerationFactor != 0 &&
               systemBFactors.UnitPositionFactor != 0 &&
               systemBFactors.UnitVelocityFactor != 0 &&
               systemBFactors.UnitAccelerationFactor != 0;
         }
         catch (ArgumentException)
         {
            return false;
         }
      }
      #endregion Operators
   }
}
