namespace Telvozo.MyFamilyTree
{
  /// <summary>
  /// None is 0, which is the default value of an unset field.
  /// </summary>
  enum DigitizerIndex
  {
    None = 0,
    SM_DIGITIZER = 94
  }
}
