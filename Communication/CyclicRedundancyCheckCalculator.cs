/*
 * Leaves the checksum algorithm to subclasses and checks a text by recomputing its checksum and
 * comparing it with the expected value.
 */
using System;

namespace SafetyTool.Communication
{
  /// <summary>
  /// Implements basic cyclic redundancy check methods.
  /// </summary>
  internal abstract class CyclicRedundancyCheckCalculator : ICyclicRedundancyCheckCalculator
  {
    #region ICyclicRedundancyCheckCalculator Members

    /// <inheritdoc/>
    public abstract ushort CalculateCrc(string text);

    public bool CheckCrc(string text, ushort checksum)
    {
      // Null is rejected here, before the subclass's CalculateCrc ever sees it.
      if (text == null)
      {
        throw new ArgumentNullException("text");
      }

      return this.CalculateCrc(text) == checksum;
    }

    #endregion
  }
}
