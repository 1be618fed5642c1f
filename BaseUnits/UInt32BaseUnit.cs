using System;
using System.Globalization;

namespace SafetyTool.BaseUnits
{
  /// <summary>
  /// Basis class for UInt32 quantities
  /// </summary>
  /// <typeparam name="T">UInt32 datatype to handle</typeparam>
  public abstract class UInt32BaseUnit<T> : BaseUnit<T, uint> where T : struct
  {
    /// <summary>
    /// Constructor of <see cref="UInt32BaseUnit{T}"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/>></param>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/>></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/>></param>
    /// <param name="deviceToDisplayValueFactor">see <see cref="BaseUnit{T,U}.DeviceToDisplayValueFactor"/>></param>
    protected UInt32BaseUnit(int index, string name, decimal resolution, decimal deviceToDisplayValueFactor)
      : base(index, "UINT32", name, resolution, deviceToDisplayValueFactor)
    {
    }

    #region Public methods of IBaseUnit

    /// <summary>
    /// Converts the given value in message string representation to <see cref="uint"/>.
    /// </summary>
    /// <param name="messageValue">value to convert</param>
    /// <returns>converted value</returns>
    /// <exception cref="ArgumentNullException"><paramref name="messageValue"/> is a null reference.</exception>
    public override uint ConvertMessageToDeviceValue(string messageValue)
    {
      // Null is rejected up front so the caller gets an ArgumentNullException naming the
      // parameter.
      if (messageValue == null)
      {
        throw new ArgumentNullException("messageValue");
      }

      // The message text is hex without a prefix and is parsed with the invariant culture. The
      // eight-digit strings that ConvertDeviceToMessageValue writes always fit into a uint.
      return uint.Parse(messageValue, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Converts the given value in <see cref="uint"/> to message string representation.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    public override string ConvertDeviceToMessageValue(uint deviceValue)
    {
      // The value is always padded to eight hex digits, for example 255 becomes "000000FF", which
      // is the full width of a uint.
      return string.Format(CultureInfo.InvariantCulture, "{0:X08}", deviceValue);
    }

    /// <summary>
    /// Tests two values of type <paramref name="U"/> for equality.
    /// </summary>
    /// <param name="expectedDeviceValue">first value</param>
    /// <param name="actualDeviceValue">second value</param>
    /// <param name="internalQuantification">internal quantification for correct comparison of both values</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    /// <exception cref="ArgumentNullException">Any argument is a null reference.</exception>
    /// <exception cref="ConvertException">Conversion of <paramref name="expectedDeviceValue"/> or <paramref name="actualDeviceValue"/> failed.</exception>
    /// <exception cref="System.InvalidOperationException"><see cref="BaseUnit{T,U}.DeviceToDisplayValueFactor"/> of <b>this</b> is zero.</exception>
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

      // Only the expected value is widened to UInt64, because the base AreEqual overload takes a
      // UInt64 expected value and a UInt32 actual value.
      System.UInt64 expected = Convert.ToUInt64(ConvertMessageToDeviceValue(expectedDeviceValue));
      // The actual value is already a uint, so no conversion is needed to match the overload.
      System.UInt32 actual = ConvertMessageToDeviceValue(actualDeviceValue);
      return AreEqual(internalQuantification, expected, actual);
    }
    #endregion
  }
}
