namespace SafetyTool.Parameters
{
    using System;

    using SafetyTool.CommunicationObjects;

    /// <summary>
    /// Basic class that implements some basic properties common to all parameters.
    /// </summary>
    public abstract class ParameterBase : IParameterBase
    {
        /// <summary>
        /// Set once in the constructor and never replaced, so Name always refers to the same
        /// object.
        /// </summary>
        private readonly ICommunicationObject communicationObject;

        /// <summary>Initializes a new instance of the <see cref="ParameterBase"/> class. </summary>
        /// <param name="communicationObject">The communication object corresponding to this parameter.</param>
        protected ParameterBase(ICommunicationObject communicationObject)
        {
            // Rejecting null here lets Name and CommunicationObject dereference the object without
            // further checks.
            if (communicationObject == null)
            {
                throw new ArgumentNullException("communicationObject");
            }

            this.communicationObject = communicationObject;
        }

        /// <summary>
        /// Gets name of parameter.
        /// </summary>
        public string Name
        {
            get
            {
                // Read from the communication object on every call, so Name has no storage of its
                // own and follows ObjectName, including null.
                return CommunicationObject.ObjectName;
            }
        }

        /// <summary>
        /// Gets corresponding communication object.
        /// </summary>
        internal ICommunicationObject CommunicationObject
        {
            get
            {
                return communicationObject;
            }
        }

        /// <summary>
        /// Resets the <see cref="ParameterBase"/> value.
        /// </summary>
        public abstract void Reset();

        /// <summary>
        /// Saves this instance of the <see cref="ParameterBase"/> class into <see cref="ParameterStore"/>.
        /// </summary>
        public abstract ParameterStore.ParameterStore Store();

        /// <summary>Loads parameter value from a store.</summary>
        /// <param name="storage">Parameter store.</param>
        public abstract void Load(ParameterStore.ParameterStore storage);

        /// <summary>Sets the device value.</summary>
        /// <param name="deviceValue">String that contains device presentation value.</param> 
        public abstract void SetDeviceValue(string deviceValue);

        /// <summary><para>Compares two device values of the parameter.</para><para></para></summary>
        /// <param name="deviceValue1"> First device value to compare. </param>
        /// <param name="deviceValue2"> Second device value to compare. </param>
        /// <returns><see cref="IParameterCompareResult"/> that holds result of comparison.</returns>
        public abstract IParameterCompareResult CompareDeviceValues(string deviceValue1, string deviceValue2);
    }
}
