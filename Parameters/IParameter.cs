using System;
using SafetyTool.BaseUnits;
using SafetyTool.BaseUnits.SystemOfUnits;
using SafetyTool.CommunicationObjects;

namespace SafetyTool.Parameters
{
    /// <summary>
    /// This interface expose all needed information for a parameter,
    /// to let eighter guis or test tools work.
    /// This parameters can be a read or read and write parameter.
    /// </summary>
    /// <typeparam name="T">type of the parameter </typeparam>
    public interface IParameter<T>
    {
        string Name { get; }

        T Value { get; set; }

        T Default { get; }

        T Minimum { get; }

        T Maximum { get; }

        /// <summary>
        /// False for read-only parameters, as parameters can be read or read-and-write.
        /// </summary>
        bool IsWriteable { get; }

        bool IsParameter { get; }

        bool IsWithinLimits(T displayValue);
        /// <summary>
        /// Maps a display value from the old units settings to the new ones.
        /// </summary>
        T Convert(T displayValue, SystemOfUnitsSettings oldSystemOfUnitsSettings, SystemOfUnitsSettings newSystemOfUnitsSettings);
    }
}
