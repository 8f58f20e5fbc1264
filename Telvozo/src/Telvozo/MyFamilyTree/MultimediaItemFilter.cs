/*
 * Passes every item on empty filter text; otherwise only packaged files whose name matches and
 * whose Id is not already in Item.Multimedia pass, and none pass while Item is null.
 */
using System;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
  public sealed class MultimediaItemFilter : Filter
  {
    internal ObjectWithMultimediaItemBase Item { get; set; }
#pragma warning disable 1591
    public override bool FilterCallback(object item)
    {
      if (IsEmpty)
        return true;
      var file = item as PackagedFile;
      if (file != null)
      {
        if (Item != null)
        {
          if (Item.Multimedia.Contains(file.Id))
            return false;
          if (Matches(file.FileName))
            return true;
        }
      }
      return false;
    }
  }
}
