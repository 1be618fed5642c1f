using System;
using SafetyTool.BaseUnits;
using SafetyTool.BaseUnits.DataTypes;

namespace SafetyTool.BaseUnits
{
  /// <summary>
  /// PtMaskS quantity: Input Mapping
  /// </summary>
  public sealed class PtMaskSInputMappingBaseUnit : BaseUnit<InputMapping, PtMaskS>
  {
    /// <summary>
    /// Constructor of <see cref="PtMaskSInputMappingBaseUnit"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/>></param>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/>></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/>></param>
    /// <param name="deviceToDisplayValueFactor">see <see cref="BaseUnit{T,U}.DeviceToDisplayValueFactor"/>></param>
    internal PtMaskSInputMappingBaseUnit(int index, string name, decimal resolution, decimal deviceToDisplayValueFactor)
      : base(index, "struct pt_mask_s", name, resolution, deviceToDisplayValueFactor)
    {
    }

    #region Public methods of IBaseUnit
    /// <summary>
    /// Converts the given value in message string to <see cref="PtMaskS"/>
    /// </summary>
    /// <param name="messageValue">value to convert</param>
    /// <returns>converted value</returns>
    /// <exception cref="ArgumentNullException"><paramref name="messageValue"/> is a null reference.</exception>
    /// <exception cref="ConvertException">Convertion failed.</exception>
    public override PtMaskS ConvertMessageToDeviceValue(string messageValue)
    {
      // Null is rejected before the try block so that it surfaces as ArgumentNullException and is
      // not wrapped or logged as a format error.
      if (messageValue == null)
      {
        throw new ArgumentNullException("messageValue");
      }

      // Only FormatException is translated here. Any other exception from PtMaskS.Parse reaches
      // the caller unchanged.
      try
      {
        return PtMaskS.Parse(messageValue);
      }
      catch (FormatException fe)
      {
        // The offending message text is included in the message, so the log entry and the
        // ConvertException identify exactly which input failed.
        string message = string.Format("Invalid format for data type PtMaskS in device value {0}", messageValue);
        // The error is logged before it is rethrown, so a failure is recorded even if a caller
        // swallows the ConvertException.
        Log.Error(message, fe);
        // The FormatException is kept as the inner exception, so the parser's own detail is still
        // available to the caller.
        throw new ConvertException(message, fe);
      }
    }

    /// <summary>
    /// Converts the given <see cref="PtMaskS"/> value to string.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    public override string ConvertDeviceToMessageValue(PtMaskS deviceValue)
    {
      // This relies on PtMaskS.ToString producing text that PtMaskS.Parse accepts. Without that,
      // values written by this method would not parse back.
      return deviceValue.ToString();
    }

    /// <summary>
    /// Converts the given value of <see cref="PtMaskS"/> to <see cref="InputMapping"/>.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    public override InputMapping ConvertDeviceToDisplayValue(PtMaskS deviceValue)
    {
      // The display value is built directly from the device mask, with no scaling.
      // DeviceToDisplayValueFactor is not used here.
      return new InputMapping(deviceValue);
    }

    /// <summary>
    /// Converts the given value in <see cref="InputMapping"/> to <see cref="PtMaskS"/>.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    public override PtMaskS ConvertDisplayToDeviceValue(InputMapping displayValue)
    {
      // InputMapping produces its own mask. If displayValue is a reference type and is null, this
      // call throws NullReferenceException.
      return displayValue.ToPtMaskS();
    }

    /// <summary>
    /// Tests two values of type <see cref="PtMaskS"/> for equality.
    /// </summary>
    /// <param name="expectedDeviceValue">first value</param>
    /// <param name="actualDeviceValue">second value</param>
    /// <param name="internalQuantification">internal quantification for correct comparison of both values</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    /// <exception cref="ArgumentNullException">Any argument is a null reference.</exception>
    /// <exception cref="ConvertException">Conversion of <paramref name="expectedDeviceValue"/> or <paramref name="actualDeviceValue"/> failed.</exception>
    public override bool AreEqual(string expectedDeviceValue, string actualDeviceValue, InternalQuantification internalQuantification)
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

      // A mask cannot be scaled, so only the identity quantification of 1/1 is accepted. Any other
      // ratio throws ArgumentException instead of being silently ignored.
      if ((internalQuantification.Numerator != 1) || (internalQuantification.Denominator != 1))
      {
        throw new ArgumentException("Internal quantification is not supported for this datatype", "internalQuantification");
      }

      // Both strings are parsed before the comparison, so a malformed expected or actual value
      // throws ConvertException instead of returning false.
      PtMaskS expected = ConvertMessageToDeviceValue(expectedDeviceValue);
      PtMaskS actual = ConvertMessageToDeviceValue(actualDeviceValue);
      // The masks are compared with the == operator of PtMaskS instead of the base quantified
      // comparison, because no scaling applies to them.
      return expected == actual;
    }

    /// <summary>
    /// Tests two values of type <see cref="InputMapping"/> for equality.
    /// </summary>
    /// <param name="expectedDisplayValue">first value</param>
    /// <param name="actualDisplayValue">second value</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    public override bool AreEqual(InputMapping expectedDisplayValue, InputMapping actualDisplayValue)
    {
      // The result depends on how InputMapping defines ==. For a reference type without an
      // overload, this would compare object identity.
      return expectedDisplayValue == actualDisplayValue;
    }
    #endregion
    /// <summary>
    /// The logger is named after this class, so format errors from this unit can be filtered on
    /// their own.
    /// </summary>
    private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
  }
}
