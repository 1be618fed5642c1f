namespace SafetyTool.Communication
{
    /// <summary>
    /// Result of within tolerance check.
    /// </summary>
    public enum WithinToleranceCheckResult
    {
        /// <summary>
        /// Value is equal.
        /// </summary>
        Equal,

        /// <summary>
        /// Value is within tolerance.
        /// </summary>
        Tolerated,

        /// <summary>
        /// Value is not within tolerance.
        /// </summary>
        Different,

        /// <summary>
        /// Error occurred.
        /// </summary>
        Invalid
    }
}
