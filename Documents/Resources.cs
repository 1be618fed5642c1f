using System.Globalization;
using System.Resources;

namespace SafetyTool.Documents
{
  /// <summary>
  /// Reads the resources of the documents part (Resources.resx).
  /// </summary>
  internal static class Resources
  {
    private static readonly ResourceManager resourceManager = new ResourceManager("SafetyTool.Documents.Resources", typeof(Resources).Assembly);

    /// <summary>
    /// Gets the schema of the XML signature element that signed documents carry.
    /// </summary>
    internal static string xmldsig_core_schema
    {
      get { return resourceManager.GetString("xmldsig_core_schema", CultureInfo.InvariantCulture); }
    }
  }
}
