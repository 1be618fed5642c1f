/*
 * Names of communication objects for the parameter version, the minimum supported parameter
 * version, and the unit settings for position, velocity and acceleration.
 */
namespace SafetyTool.CommunicationObjects
{
	public static class KnownCommunicationObjectNames
	{
		public const string ParameterVersion = "commh_parameter_version";

		public const string MinimumSupportedParameterVersion = "commh_supp_parameter_version_min";

		/// <summary>
		/// Each factor from here through the acceleration pair is kept as two objects, a numerator
		/// and a denominator.
		/// </summary>
		public const string FeedConstantNumerator = "enc_st_unit_x_numerator";

		public const string FeedConstantDenominator = "enc_st_unit_x_divisor";

		public const string GearRatioNumerator = "enc_st_unit_gear_numerator";

		public const string GearRatioDenominator = "enc_st_unit_gear_divisor";

		/// <summary>
		/// In the object names, x, n and a go with position, velocity and acceleration, matching
		/// the constant names.
		/// </summary>
		public const string UserDefinedVelocityTimeConstantNumerator = "enc_st_unit_n_numerator";

		public const string UserDefinedVelocityTimeConstantDenominator = "enc_st_unit_n_divisor";

		public const string UserDefinedAccelerationTimeConstantNumerator = "enc_st_unit_a_numerator";

		public const string UserDefinedAccelerationTimeConstantDenominator = "enc_st_unit_a_divisor";

		/// <summary>
		/// Unit selection for each quantity; the decimal place counts for the same quantities
		/// follow below.
		/// </summary>
		public const string PositionUnit = "enc_st_unit_x_var";

		public const string VelocityUnit = "enc_st_unit_n_var";

		public const string AccelerationUnit = "enc_st_unit_a_var";

		public const string PositionDecimalPlaces = "enc_st_unit_x_decimals";

		public const string VelocityDecimalPlaces = "enc_st_unit_n_decimals";

		public const string AccelerationDecimalPlaces = "enc_st_unit_a_decimals";
	}
}
