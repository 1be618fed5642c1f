using System;
using System.Globalization;

namespace SafetyTool.BaseUnits
{
  /// <summary>
  /// Basis class for UInt16 quantities
  /// </summary>
  /// <typeparam name="T">UInt16 datatype to handle</typeparam>
  public abstract class UInt16BaseUnit<T> : BaseUnit<T, ushort> where T : struct
  {
    /// <summary>
    /// Constructor of <see cref="UInt16BaseUnit{T}"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/>>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/>></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/>></param>
    /// <param name="deviceToDisplayValueFactor">see <see cref="BaseUnit{T,U}.DeviceToDisplayValueFactor"/>></param>
    protected UInt16BaseUnit(int index, string name, decimal resolution, decimal deviceToDisplayValueFactor)
      : base(index, "UINT16", name, resolution, deviceToDisplayValueFactor)
    {
    }

    #region Public methods of IBaseUnit

    /// <summary>
    /// Converts the given value in message string representation to <see cref="ushort"/>.
    /// </summary>
    /// <param name="messageValue">value to convert</param>
    /// <returns>converted value</returns>
    /// <exception cref="ArgumentNullException"><paramref name="messageValue"/> is a null reference.</exception>
    public override ushort ConvertMessageToDeviceValue(string messageValue)
    {
      // Null is rejected here so the caller gets an ArgumentNullException naming the parameter,
      // rather than the exception that ushort.Parse would raise.
      if (messageValue == null)
      {
        throw new ArgumentNullException("messageValue");
      }

      // The message text is hex without a "0x" prefix, and the invariant culture keeps parsing
      // independent of the machine locale. Text over FFFF throws OverflowException, so the
      // eight-digit strings this class writes only parse back when their upper four digits are
      // zero.
      return ushort.Parse(messageValue, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Converts the given value in <see cref="ushort"/> to message string representation.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    public override string ConvertDeviceToMessageValue(ushort deviceValue)
    {
      // The value is padded to eight hex digits even though a ushort needs only four, so a 16-bit
      // value uses the same message width as a 32-bit one. For example, 4660 becomes "00001234".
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

      // The expected value is widened to UInt64 and the actual value to UInt32, because the base
      // AreEqual overload takes those types. Both strings are first parsed as 16-bit hex, so
      // either one can throw here before any comparison runs.
      System.UInt64 expected = Convert.ToUInt64(ConvertMessageToDeviceValue(expectedDeviceValue));
      System.UInt32 actual = Convert.ToUInt32(ConvertMessageToDeviceValue(actualDeviceValue));
      return AreEqual(internalQuantification, expected, actual);
    }
    #endregion
  }
}
