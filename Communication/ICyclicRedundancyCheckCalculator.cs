namespace SafetyTool.Communication
{
	/// <summary>
	/// Calculates a cyclic redundancy check.
	/// </summary>
	internal interface ICyclicRedundancyCheckCalculator
	{
		/// <summary>
		/// Calculates cyclic redundancy check for the given text.
		/// </summary>
		/// <param name="text">Text to calculate cyclic redundancy check for.</param>
		/// <returns>Calculated cyclic redundancy check.</returns>
		ushort CalculateCrc(string text);

		/// <summary>
		/// Checks if the given checksum is valid for the given text.
		/// </summary>
		/// <param name="text">Text to calculate checksum for.</param>
		/// <param name="checksum">Checksum to check given text with.</param>
		/// <returns>True if the checksum is valid, false otherwise.</returns>
		bool CheckCrc(string text, ushort checksum);
	}
}
