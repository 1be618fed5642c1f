namespace SafetyTool.Communication
{
    /// <summary>
    /// Callback for indicating a progress state.
    /// Can be used for calculating progress bars.
    /// </summary>
    /// <param name="percent">Current progress state in percent.</param>
    public delegate void ProgressCallback(double percent);
}
