namespace SafetyTool.BaseUnits
{
    using System;
    using System.Reflection;
    using log4net;

    /// <summary>
    /// Base for a unit that converts one value between three forms: the raw device value U, the
    /// protocol message text and the display value T in engineering units.
    /// </summary>
    public abstract class BaseUnit<T, U> : IBaseUnitValueConverter<T>, IBaseUnitDefinitionValueConverter<T, U>, IBaseUnitDeviceValueConverter<U>, IBaseUnit
        where T : struct
        where U : struct, IComparable<U>
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private decimal factor;
        private int index;
        private string dataType;
        private string name;
        private decimal resolution;

        protected BaseUnit(int index, string dataType, string name, decimal resolution, decimal deviceToDisplayValueFactor)
        {
            if (name == null) { throw new ArgumentNullException("name"); }

            if (Log.IsDebugEnabled)
            {
                Log.DebugFormat("BaseUnit {0} created with data types {1} for device values and {2} for display values.", name, typeof(U).Name, typeof(T).Name);
                Log.DebugFormat("BaseUnit {0} has factor {1} for conversion between device and display.", name, deviceToDisplayValueFactor);
            }

            this.Index = index;
            this.DataType = dataType;
            this.Name = name;
            this.Resolution = resolution;
            this.DeviceToDisplayValueFactor = deviceToDisplayValueFactor;
        }

        protected decimal DeviceToDisplayValueFactor
        {
            get { return this.factor; }

            private set { this.factor = value; }
        }

        public bool IsNegativeDeviceToDisplayValueFactor
        {
            get { return this.DeviceToDisplayValueFactor < 0; }
        }

        public virtual bool IsWithinLimits(T displayValue, U minimum, U maximum)
        {
            try
            {
                U deviceValue = this.ConvertDisplayToDeviceValue(displayValue);
                // The range is inclusive at both ends and is checked on the converted device
                // value, so display rounding cannot push a value past a device limit.
                return ((deviceValue.CompareTo(minimum) >= 0) && !(deviceValue.CompareTo(maximum) > 0));
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the index of this <see cref="BaseUnit{T, U}"/>.
        /// </summary>
        public int Index
        {
            get { return this.index; }

            private set { this.index = value; }
        }

        /// <summary>
        /// Gets the data type of this <see cref="BaseUnit{T, U}"/>.
        /// </summary>
        public string DataType
        {
            get { return this.dataType; }

            private set { this.dataType = value; }
        }

        /// <summary>
        /// Gets the name of this <see cref="BaseUnit{T, U}"/>.
        /// </summary>
        public string Name
        {
            get { return this.name; }

            private set { this.name = value; }
        }

        /// <summary>
        /// Gets the resolution of the display value of this <see cref="BaseUnit{T, U}"/>.
        /// </summary>
        public decimal Resolution
        {
            get { return this.resolution; }

            private set { this.resolution = value; }
        }

        public T ConvertMessageToDisplayValue(string messageValue)
        {
            if (messageValue == null) { throw new ArgumentNullException("messageValue"); }

            return this.ConvertDeviceToDisplayValue(this.ConvertMessageToDeviceValue(messageValue));
        }

        /// <summary>
        /// The default keeps the value as it is; only units whose scaling depends on the system of
        /// units are expected to override this.
        /// </summary>
        public virtual T ConvertDisplayValue(T displayValue, BaseUnits.SystemOfUnits.SystemOfUnitsSettings oldSystemOfUnitsSettings, BaseUnits.SystemOfUnits.SystemOfUnitsSettings newSystemOfUnitsSettings)
        {
            return displayValue;
        }

        public string ConvertDisplayToMessageValue(T displayValue)
        {
            U deviceValue = this.ConvertDisplayToDeviceValue(displayValue);
            return this.ConvertDeviceToMessageValue(deviceValue);
        }

        public abstract string ConvertDeviceToMessageValue(U deviceValue);

        public abstract T ConvertDeviceToDisplayValue(U deviceValue);

        public abstract U ConvertMessageToDeviceValue(string messageValue);

        public abstract U ConvertDisplayToDeviceValue(T displayValue);

        /// <summary>
        /// Compares after parsing, so two texts that differ only in formatting but give the same
        /// device value are equal.
        /// </summary>
        public bool AreEqual(string expectedDeviceValue, string actualDeviceValue)
        {
            return this.ConvertMessageToDeviceValue(expectedDeviceValue).Equals(this.ConvertMessageToDeviceValue(actualDeviceValue));
        }
       
        public abstract bool AreEqual(string expectedDeviceValue, string actualDeviceValue, BaseUnits.InternalQuantification internalQuantification);

        public abstract bool AreEqual(T expectedDisplayValue, T actualDisplayValue);
               
        protected bool AreEqual(BaseUnits.InternalQuantification internalQuantification, ulong expectedValue, uint actualValue)
        {
            // Drops the expected value onto the coarser internal grid and rounds it back up, so a
            // device that stores only quantized values still compares equal. Example with
            // Numerator 1 and Denominator 4: expected 10 reduces to 2 and maps back to 8.
            ulong reducedValue = (expectedValue * internalQuantification.Numerator / internalQuantification.Denominator);
            // Adding Numerator - 1 before dividing rounds up instead of truncating; a Numerator of
            // zero would divide by zero.
            ulong result = ((reducedValue * internalQuantification.Denominator + (internalQuantification.Numerator - 1u)) / internalQuantification.Numerator);
            return result == actualValue;
        }

        protected bool AreEqual(BaseUnits.InternalQuantification internalQuantification, long expectedValue, long actualValue)
        {
            // The product expectedValue * Numerator can overflow a long for large values before
            // the division.
            long reducedValue = (expectedValue * internalQuantification.Numerator / internalQuantification.Denominator);
            // Integer division truncates toward zero, so negative values subtract Numerator - 1 to
            // round away from zero, mirroring the positive branch.
            long result = ((expectedValue >= 0)
                                ? ((reducedValue * internalQuantification.Denominator + (internalQuantification.Numerator - 1)) / internalQuantification.Numerator)
                                : ((reducedValue * internalQuantification.Denominator - (internalQuantification.Numerator - 1)) / internalQuantification.Numerator));
            return result == actualValue;
        }

        protected decimal ConvertValue(decimal oldFactor, decimal newFactor, decimal original)
        {
            // Skips the divide when the factors match, which also avoids dividing by a zero factor
            // in that case.
            if (oldFactor == newFactor) { return original; }

            // Dividing before multiplying keeps the decimal intermediate small; a zero oldFactor
            // throws DivideByZeroException.
            return (original / oldFactor) * newFactor;
        }
    }
}
