namespace SafetyTool.Parameters
{
    using System;
    using System.Globalization;

    using SafetyTool.BaseUnits;
    using SafetyTool.BaseUnits.SystemOfUnits;
    using SafetyTool.CommunicationObjects;

    /// <summary>
    /// A parameter of one communication object. It holds the device value as the protocol's hex
    /// text and shows it through its base unit as a display value of type <typeparamref name="T"/>.
    /// </summary>
    /// <typeparam name="T">Display type of the base unit.</typeparam>
    /// <typeparam name="U">Device type of the base unit.</typeparam>
    internal sealed class Parameter<T, U> : ParameterBase, IParameter<T>
        where T : struct
        where U : struct, IComparable<U>
    {
        private readonly CommunicationObject communicationObject;
        private readonly BaseUnit<T, U> baseUnit;
        private string deviceValue;

        public Parameter(CommunicationObject communicationObject, BaseUnit<T, U> baseUnit)
            : base(communicationObject)
        {
            this.communicationObject = communicationObject;
            this.baseUnit = baseUnit;
            this.Reset();
        }

        public T Value
        {
            get { return this.baseUnit.ConvertMessageToDisplayValue(this.deviceValue); }
            set { this.deviceValue = this.baseUnit.ConvertDisplayToMessageValue(value); }
        }

        public T Default
        {
            get { return this.baseUnit.ConvertMessageToDisplayValue(this.communicationObject.DefaultValue); }
        }

        /// <summary>
        /// Gets the minimum; a read-only parameter has no limits and gives the default of <typeparamref name="T"/>.
        /// </summary>
        public T Minimum
        {
            get { return (this.communicationObject.Minimum == null) ? default(T) : this.baseUnit.ConvertMessageToDisplayValue(this.communicationObject.Minimum); }
        }

        /// <summary>
        /// Gets the maximum; a read-only parameter has no limits and gives the default of <typeparamref name="T"/>.
        /// </summary>
        public T Maximum
        {
            get { return (this.communicationObject.Maximum == null) ? default(T) : this.baseUnit.ConvertMessageToDisplayValue(this.communicationObject.Maximum); }
        }

        public bool IsWriteable
        {
            get { return this.communicationObject.IsWriteable; }
        }

        public bool IsParameter
        {
            get { return this.communicationObject.IsParameter; }
        }

        /// <summary>
        /// A read-only parameter has no limits, so every value is within them.
        /// </summary>
        public bool IsWithinLimits(T displayValue)
        {
            if (this.communicationObject.Minimum == null)
            {
                return true;
            }

            return this.baseUnit.IsWithinLimits(displayValue,
                this.baseUnit.ConvertMessageToDeviceValue(this.communicationObject.Minimum),
                this.baseUnit.ConvertMessageToDeviceValue(this.communicationObject.Maximum));
        }

        public T Convert(T displayValue, SystemOfUnitsSettings oldSystemOfUnitsSettings, SystemOfUnitsSettings newSystemOfUnitsSettings)
        {
            return this.baseUnit.ConvertDisplayValue(displayValue, oldSystemOfUnitsSettings, newSystemOfUnitsSettings);
        }

        public override void Reset()
        {
            this.deviceValue = this.communicationObject.DefaultValue;
        }

        public override ParameterStore.ParameterStore Store()
        {
            return new ParameterStore.ParameterStore { Name = this.Name, DeviceValue = this.deviceValue };
        }

        public override void Load(ParameterStore.ParameterStore storage)
        {
            if (storage == null)
            {
                throw new ArgumentNullException("storage");
            }

            if (storage.Name != this.Name)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The store of parameter {0} can't be loaded into parameter {1}.", storage.Name, this.Name), "storage");
            }

            this.deviceValue = storage.DeviceValue;
        }

        public override void SetDeviceValue(string deviceValue)
        {
            this.deviceValue = deviceValue;
        }

        public override IParameterCompareResult CompareDeviceValues(string deviceValue1, string deviceValue2)
        {
            return new ParameterCompareResult<T>(this.Name)
            {
                Value1 = this.baseUnit.ConvertMessageToDisplayValue(deviceValue1),
                Value2 = this.baseUnit.ConvertMessageToDisplayValue(deviceValue2),
                IsDifferent = !this.baseUnit.AreEqual(deviceValue1, deviceValue2)
            };
        }
    }
}
