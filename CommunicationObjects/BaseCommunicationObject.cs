using System;
using System.Globalization;
using SafetyTool.CommunicationObjects.BaseParameter;

namespace SafetyTool.CommunicationObjects
{
    /// <summary>
    /// A base object of the motor controller whose value has the display type <typeparamref name="T"/>.
    /// </summary>
    /// <typeparam name="T">Type of the value, picked by the entry's data type.</typeparam>
    internal sealed class BaseCommunicationObject<T> : IBaseCommunicationObject, IBaseParameterValueConverter<T> where T : struct
    {
        internal BaseCommunicationObject(BaseCommunicationObjectData data)
        {
            this.ComponentNumber = data.Component;
            this.ObjectNumber = data.Index;
            this.ObjectName = data.Name;
        }

        public byte ComponentNumber { get; private set; }

        public ushort ObjectNumber { get; private set; }

        public string ObjectName { get; private set; }

        /// <summary>
        /// Converts the device's hex answer; a value too large for <typeparamref name="T"/> throws
        /// OverflowException.
        /// </summary>
        public T ConvertValue(string deviceValue)
        {
            ulong value = ulong.Parse(deviceValue, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
