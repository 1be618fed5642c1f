/*
 * Exception for a safe parameter set entry whose object name has no definition in the preconfig
 * file.
 */
namespace SafetyTool.Parameters
{
    using System;

    public sealed class UnknownParameterException : Exception
    {
        public UnknownParameterException(string objectName)
        {
            ObjectName = objectName;
        }

        public string ObjectName { get; private set; }

        /// <summary>
        /// Composed from ObjectName on each read, as no message reaches the base constructor.
        /// </summary>
        public override string Message
        {
            get
            {
                return string.Format("Parameter {0} of safe parameter set is not defined in preconfig file.", ObjectName);
            }
        }
    }
}
