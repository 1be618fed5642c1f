using SafetyTool.Parameters.ParameterStore;

namespace SafetyTool.Parameters
{
    /// <summary>
    /// Base interface of a parameter that can be reset, stored, loaded and compared.
    /// </summary>
    public interface IParameterBase
    {
        /// <summary>
        /// Identifies the parameter. Store puts this name into the ParameterStore together with the
        /// device value, and Load takes both back from it.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Sets the parameter to its default value.
        /// </summary>
        void Reset();

        /// <summary>
        /// Stores the name and device value in a ParameterStore-container class.
        /// </summary>
        /// <returns>returns an instance of ParameterStore</returns>
        ParameterStore.ParameterStore Store();

        /// <summary>
        /// Loads the name and device value of a compatible ParameterStore-container.
        /// </summary>
        /// <param name="storage">the ParameterStore to load parameter values</param>
        void Load(ParameterStore.ParameterStore storage);

        /// <summary>
        /// Sets deviceValue and transforms it to a displayValue.
        /// </summary>
        /// <param name="deviceValue"></param>
        void SetDeviceValue(string deviceValue);

        /// <summary>
        /// Compare the 2 deviceValues and return the compare result.
        /// </summary>
        /// <param name="deviceValue1">deviceValue 1</param>
        /// <param name="deviceValue2">deviceValue 2</param>
        /// <returns></returns>
        IParameterCompareResult CompareDeviceValues(string deviceValue1, string deviceValue2);
    }
}
