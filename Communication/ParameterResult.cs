namespace SafetyTool.Communication
{
  /// <summary>
  /// Specifies the parameter result implementation
  /// </summary>
  /// <typeparam name="T">The parameter</typeparam>
  public class ParameterResult<T> : IParameterResult<T> where T : struct
  {
    /// <summary>
    /// Initializes an instance of <see cref="ParameterResult{T}"/>
    /// </summary>
    /// <param name="value">The value of the parameter</param>
    public ParameterResult( T value )
    {
      // Value can only be set through the constructor, so a result stays fixed after creation.
      this.Value = value;
    }

    /// <summary>
    /// Gets the value of the parameter
    /// </summary>
    public T Value
    {
      get;
      private set;
    }
  }
}
