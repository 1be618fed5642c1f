/*
 * Exception that carries a message plus an InvalidCastException as its inner exception.
 */
using System;

namespace SafetyTool.BaseUnits
{
    public sealed class InvalidDataTypeException : System.Exception
    {
        public InvalidDataTypeException(string message, System.InvalidCastException innerException)
        :
            base(message, innerException)
        {
        }
    }
}
