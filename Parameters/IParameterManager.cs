using SafetyTool.BaseUnits;
using SafetyTool.BaseUnits.SystemOfUnits;
using SafetyTool.CommunicationObjects;
using SafetyTool.Parameters.ParameterStore;
using SafetyTool.Parameters.Project;
using SafetyTool.Parameters.SafeParameterSet;

namespace SafetyTool.Parameters
{
    /// <summary>
    /// Owns the current parameter set with its project revision, checkpoint history and units
    /// settings, and loads, saves, creates and imports parameter files.
    /// </summary>
    public interface IParameterManager
    {
        uint Revision { get; }
        Checkpoint[] History { get; }
        SystemOfUnitsSettings SystemOfUnitsSettings { get; }

        /// <summary>
        /// Returns parameter with the specified moduleNumber and the objectNumber.
        /// </summary>
        /// <typeparam name="T">the type of the parameter</typeparam>
        /// <param name="moduleNumber">the module number</param>
        /// <param name="objectNumber">the object number</param>
        /// <returns>returns the parameter from IParameterManager.GetAllParameters</returns>
        IParameter<T> GetParameter<T>(byte moduleNumber, byte objectNumber) where T : struct;

        /// <summary>
        /// Returns parameter with the specified name.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objectName"></param>
        /// <returns></returns>
        IParameter<T> GetParameter<T>(string objectName) where T : struct;

        IFileValidationResult IsValidProjectFile( string filename );
        IFileValidationResult IsValidSafeParameterSetFile( string filename );
        bool IsProjectLoadable( string filename );
        LoadResult Load( string filename );
        void Save( string filename, string user, string description );
        void New();
        void ImportSafeParameterSet( string filename );
        SystemOfUnitsSettings GetSystemOfUnitsSettingsOfProjectFile( string filename );
        SystemOfUnitsSettings GetSystemOfUnitsSettingsOfSafeParameterSetFile( string filename );
        /// <summary>
        /// Gives one result per compared parameter; IsDifferent marks the parameters whose device
        /// values differ between the two files.
        /// </summary>
        IParameterCompareResult[] CompareSafeParameterSets(string filename1, string filename2);
    }
}
