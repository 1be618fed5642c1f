/*
 * Exception for failed value transformations; its constructors are internal, so other assemblies
 * normally only catch it.
 */
using System;

namespace SafetyTool.Parameters
{
    public sealed class WrongValueTransformationException : Exception
    {
        internal WrongValueTransformationException( string message, Exception innerException)
            : base( message, innerException )
        {
        }

        internal WrongValueTransformationException( string message )
            : base( message )
        {
        }
    }
}
