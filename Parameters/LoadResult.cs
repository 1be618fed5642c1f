namespace SafetyTool.Parameters
{
    using SafetyTool.BaseUnits.SystemOfUnits;

    /// <summary>
    /// Class that represents result of loading operation for <see cref="SafeParameterSetFile"/>.
    /// Contains information about loading success, unit conversion operations.  
    /// </summary>
    public class LoadResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoadResult"/> class.
        /// </summary>    
        /// <param name="originalSystemOfUnitsSettings">The system of units used in safe parameter set file.</param>     
        public LoadResult(SystemOfUnitsSettings originalSystemOfUnitsSettings)
        {
            // Stored without a null check. Converted stays false until the loader sets it, so a
            // new result reports no conversion.
            OriginalSystemOfUnitsSettings = originalSystemOfUnitsSettings;
        }

        /// <summary>
        /// Gets or sets a value indicating whether safe parameter set was converted.
        /// </summary>
        public bool Converted { get; set; }

        /// <summary>
        /// Gets the system of units used in safe parameter set file.
        /// </summary>  
        public SystemOfUnitsSettings OriginalSystemOfUnitsSettings { get; private set; }
    }
}
