using System;

namespace SafetyTool.Parameters
{
    /// <summary>
    /// Result of a file validation.
    /// </summary>
    public interface IFileValidationResult
    {
        /// <summary>
        /// True if is a valid file
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Error thrown by the Document on validation
        /// </summary>
        Exception Error { get; }
    }
}
