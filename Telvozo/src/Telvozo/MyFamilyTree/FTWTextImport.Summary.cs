using System.Collections.Concurrent;
using System.Windows;

namespace Telvozo.MyFamilyTree
{
  /// <summary>
  /// Help reading the FTW format.  Not intended for public use.
  /// </summary>
  internal partial class FTWTextImport
  {
  }
}
