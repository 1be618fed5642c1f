/*
 * Reports, for a named parameter, whether two compared values differ.
 */
namespace SafetyTool.Parameters
{
    public interface IParameterCompareResult
    {
        string Name { get; }
        bool IsDifferent { get; }
    }
}
