/*
 * Carries one parameter comparison: the name fixed at construction, plus a difference flag and two
 * values that the creator fills in.
 */
namespace SafetyTool.Parameters
{
    using System;

    /// <summary>Represents results of comparing two <see cref="IParameter{T}"/>s.</summary>
    /// <typeparam name="T">Type of parameter.</typeparam>
    public class ParameterCompareResult<T> : IParameterCompareResult where T : struct
    {
        internal ParameterCompareResult(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>
        /// Not derived from Value1 and Value2; it stays false until set.
        /// </summary>
        public bool IsDifferent { get; set; }

        public T Value1 { get; set; }

        public T Value2 { get; set; }
    }
}
