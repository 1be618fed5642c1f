/*
 * Exception naming a parameter that a safe parameter set lacks.
 */
namespace SafetyTool.Parameters
{
    using System;

    public sealed class MissingParameterException : Exception
    {
        public MissingParameterException(string objectName)
        {
            ObjectName = objectName;
        }

        public string ObjectName { get; private set; }

        /// <summary>
        /// Composed from ObjectName on each read, because the base constructor gets no message; a
        /// null name formats as empty.
        /// </summary>
        public override string Message
        {
            get
            {
                return string.Format("Parameter {0} not found in safe parameter set.", ObjectName);
            }
        }
    }
}
