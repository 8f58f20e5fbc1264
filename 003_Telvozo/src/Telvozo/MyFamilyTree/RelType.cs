namespace Telvozo.MyFamilyTree
{
  /// <summary>
  /// The values are explicit and not contiguous. Keep the numbers fixed wherever they are stored or
  /// compared.
  /// </summary>
  internal enum RelType
  {
    Sibling = 5,
    Husband = 6,
    Wife = 7,
    Spouse = 8,
    Child = 11,
    None = 15,
    SpousePartner = 16
  }
}
