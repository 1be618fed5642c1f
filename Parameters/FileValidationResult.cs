/*
 * Holds a file validation outcome, a flag and an exception, fixed at construction because both
 * setters are private.
 */
namespace SafetyTool.Parameters
{
    using System;

    internal class FileValidationResult : IFileValidationResult
    {
        public FileValidationResult(bool isValid, Exception error)
        {
            IsValid = isValid;
            Error = error;
        }

        public bool IsValid { get; private set; }
        public Exception Error { get; private set; }
    }
}
