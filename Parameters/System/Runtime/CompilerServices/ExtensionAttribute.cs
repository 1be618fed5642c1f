namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// The compiler looks up this type by name to mark extension methods.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = false)]
    public class ExtensionAttribute : Attribute
    {

    }
}
