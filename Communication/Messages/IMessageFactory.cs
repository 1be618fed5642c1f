namespace SafetyTool.Communication.Messages
{
	/// <summary>
	/// Factory for creating <see cref="Message"/>s.
	/// </summary>
	internal interface IMessageFactory
	{
		/// <summary>
		/// Creates a message with the given type and unique id.
		/// </summary>
		/// <param name="commandType">Type of message.</param>
		/// <param name="uniqueId">Unique id to use for message.</param>
		/// <returns>Created message.</returns>
		T CreateMessage<T>(CommandType commandType, ushort? uniqueId) where T : IMessage;
	}
}
