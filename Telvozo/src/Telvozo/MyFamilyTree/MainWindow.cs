namespace Telvozo.MyFamilyTree
{
  /// <summary>
  /// Explicit values are given, so the number stays stable if members are reordered.
  /// </summary>
  internal enum TokenInformationClass
  {
    None = 0,
    TokenElevationType = 18
  }

  internal enum TokenElevationType
  {
    None = 0,
    TokenElevationTypeFull = 2
  }
}
