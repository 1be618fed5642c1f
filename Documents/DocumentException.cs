/*
 * Exception type for document failures, constructed from a message alone or a message with a
 * wrapped cause.
 */
using System;

namespace SafetyTool.Documents
{
  public class DocumentException : Exception
  {
    public DocumentException(string message, Exception innerException)
      : base(message, innerException)
    {
    }

    public DocumentException(string message)
      : base(message)
    {
    }
  }
}
