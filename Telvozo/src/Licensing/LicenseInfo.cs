namespace Licensing {
  /// <summary>
  /// What the program knows of its licence. Nothing in this code base holds an organisation
  /// licence, so its state is unknown and IsOrganization answers false: update checks and update
  /// notices stay on.
  /// </summary>
  internal static class LicenseInfo {
    /// <summary>
    /// Whether the program runs under an organisation licence, which turns off update checks.
    /// </summary>
    public static bool IsOrganization {
      get {
        return false;
      }
    }
  }
}
