namespace SafetyTool.Communication
{
	/// <summary>
	/// Implements basic cyclic redundancy check methods.
	/// </summary>
	internal abstract class CylcicRedundancyCheckCalculator : ICyclicRedundancyCheckCalculator
	{
		/// <inheritdoc/>
		public bool CheckCrc(string text, ushort checksum)
		{
			// Null text throws ArgumentNullException from CalculateCrc instead of returning false.
			return CalculateCrc(text) == checksum;
		}

		/// <inheritdoc/>
		public abstract ushort CalculateCrc(string text); 
	}
}
