namespace SafetyTool.Communication
{
	/// <summary>
	/// Provides a communication error.
	/// </summary>
	public interface ICommunicationError
	{
		/// <summary>
		/// Id of the error.
		/// </summary>
		uint Id { get; }

		/// <summary>
		/// Name of the error.
		/// </summary>       
		string Name { get; }

		/// <summary>
		/// DEscription of the error.
		/// </summary>
		string Description { get; }
	}
}
