namespace Telvozo.MyFamilyTree
{
  /// <summary>
  /// Spouse is set to 1 explicitly, leaving 0 for an unset value.
  /// </summary>
  internal enum RelationshipCalculationMode
  {
    Spouse = 1,
  }
}
