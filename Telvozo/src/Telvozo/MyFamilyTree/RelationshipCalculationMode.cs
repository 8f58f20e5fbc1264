namespace Telvozo.MyFamilyTree
{
  /// <summary>
  /// Spouse is set to 1 explicitly, leaving 0 for an unset value.
  /// </summary>
  internal enum RelationshipCalculationMode
  {
    Spouse = 1,
    Lineage = 2,
    Consanguinity = 3,
    FullLineage = 4,
    LineageAndSpouses = 5
  }
}
