namespace SafetyTool.Communication
{
    /// <summary>
    /// Enumeration of supported base commands.
    /// </summary>
    public enum BaseCommand : uint
    {
        /// <summary>
        /// StartSingleHello
        /// </summary>
        StartSingleHello = 0x43,

        /// <summary>
        /// StartContinuousHello
        /// </summary>
        StartContinuousHello = 0x44,

        /// <summary>
        /// StopHello
        /// </summary>
        StopHello = 0x45
    }
}
