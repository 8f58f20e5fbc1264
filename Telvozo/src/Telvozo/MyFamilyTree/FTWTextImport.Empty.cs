namespace Telvozo.MyFamilyTree
{
  internal partial class FTWTextImport
  {
  }
}
