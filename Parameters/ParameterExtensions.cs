namespace SafetyTool.Parameters
{
    using System;
    using System.Globalization;

    /// <summary>Provides extension methods for <see cref="IParameter{T}"/>.</summary>
    public static class ParameterExtensions
    {
        /// <summary><para>Verifies the correct transformation of a given value.</para><para></para></summary>
        /// <param name="parameter">  The <see cref="IParameter{T}"/> on which to perform the operation. </param>
        /// <param name="formattedValue"> Value obtained from parameter formatting process. </param>
        /// <param name="originalValue">  Original value of the parameter. </param>
        /// <param name="culture">Culture information for number formatting.</param>
        /// <exception cref="WrongValueTransformationException"> Thrown when formatted value does not comply with original value. </exception>
        public static void VerifyValueTransformation(this IParameter<uint> parameter, string formattedValue, uint originalValue, CultureInfo culture)
        {
            // Every parse failure becomes WrongValueTransformationException, with the cause kept
            // as inner exception, so callers handle only one type.
            try
            {
                // Default integer style accepts surrounding whitespace and a sign but no group
                // separators, so "1,000" fails with FormatException and "4294967296" with
                // OverflowException.
                uint parsed = uint.Parse(formattedValue, culture);

                if (parsed != originalValue)
                {
                    throw new WrongValueTransformationException(
                        string.Format("Formatted value {0} does not comply with original value {1}.", formattedValue, originalValue));
                }
            }
            catch (ArgumentException ex)
            {
                // A null formattedValue arrives here as ArgumentNullException.
                throw new WrongValueTransformationException(
                    string.Format("Formatted value {0} does not comply with original value {1}.", formattedValue, originalValue), ex);
            }
            catch (OverflowException ex)
            {
                throw new WrongValueTransformationException(
                    string.Format("Formatted value {0} does not comply with original value {1}.", formattedValue, originalValue), ex);
            }
            catch (FormatException ex)
            {
                throw new WrongValueTransformationException(
                    string.Format("Formatted value {0} does not comply with original value {1}.", formattedValue, originalValue), ex);
            }
        }

        /// <summary><para>Verifies the correct transformation of a given value.</para><para></para></summary>
        /// <param name="parameter">  The <see cref="IParameter{T}"/> on which to perform the operation. </param>
        /// <param name="formattedValue"> Value obtained from parameter formatting process. </param>
        /// <param name="originalValue">  Original value of the parameter. </param>
        /// <param name="digits">Number of digits to which to round original value.</param>
        /// <param name="culture">Culture information for number formatting.</param>
        /// <exception cref="WrongValueTransformationException"> Thrown when formatted value does not comply with original value. </exception>
        public static void VerifyValueTransformation(this IParameter<decimal> parameter, string formattedValue, decimal originalValue, int digits, CultureInfo culture)
        {
            try
            {
                // Default number style accepts the culture's group and decimal separators but no
                // exponent, so "1,234.5" parses to 1234.5 under an English culture and "1e3"
                // fails.
                decimal parsed = decimal.Parse(formattedValue, culture);

                // The original is rounded before comparing, so 2.345 with digits 2 becomes 2.35;
                // "2.35" and "2.350" pass because decimal equality ignores scale, while "2.34"
                // fails.
                if (parsed != Math.Round(originalValue, digits, MidpointRounding.AwayFromZero))
                {
                    throw new WrongValueTransformationException(
                        string.Format("Formatted value {0} does not comply with original value {1}.", formattedValue, originalValue));
                }
            }
            catch (ArgumentException ex)
            {
                // Also catches ArgumentOutOfRangeException from Math.Round when digits is outside
                // 0 to 28, besides a null formattedValue.
                throw new WrongValueTransformationException(
                    string.Format("Formatted value {0} does not comply with original value {1}.", formattedValue, originalValue), ex);
            }
            catch (OverflowException ex)
            {
                throw new WrongValueTransformationException(
                    string.Format("Formatted value {0} does not comply with original value {1}.", formattedValue, originalValue), ex);
            }
            catch (FormatException ex)
            {
                throw new WrongValueTransformationException(
                    string.Format("Formatted value {0} does not comply with original value {1}.", formattedValue, originalValue), ex);
            }
        }

        /// <summary><para>Verifies the correct transformation of a given value.</para><para></para></summary>
        /// <param name="parameter">  The <see cref="IParameter{T}"/> on which to perform the operation. </param>
        /// <param name="formattedValue"> Value obtained from parameter formatting process. </param>
        /// <param name="originalValue">  Original value of the parameter. </param>
        /// <param name="culture">Culture information for number formatting.</param>
        /// <exception cref="WrongValueTransformationException"> Thrown when formatted value does not comply with original value. </exception>
        public static void VerifyValueTransformation(this IParameter<int> parameter, string formattedValue, int originalValue, CultureInfo culture)
        {
            try
            {
                // Same rules as the unsigned overload, but negative values are valid and anything
                // outside the int range overflows.
                int parsed = int.Parse(formattedValue, culture);

                if (parsed != originalValue)
                {
                    throw new WrongValueTransformationException(
                        string.Format("Formatted value {0} does not comply with original value {1}.", formattedValue, originalValue));
                }
            }
            catch (ArgumentException ex)
            {
                throw new WrongValueTransformationException(
                    string.Format("Formatted value {0} does not comply with original value {1}.", formattedValue, originalValue), ex);
            }
            catch (OverflowException ex)
            {
                throw new WrongValueTransformationException(
                    string.Format("Formatted value {0} does not comply with original value {1}.", formattedValue, originalValue), ex);
            }
            catch (FormatException ex)
            {
                throw new WrongValueTransformationException(
                    string.Format("Formatted value {0} does not comply with original value {1}.", formattedValue, originalValue), ex);
            }
        }
    }
}
