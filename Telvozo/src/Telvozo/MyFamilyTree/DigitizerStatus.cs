using System;

namespace Telvozo.MyFamilyTree
{
  /// <summary>
  /// Bits of the SM_DIGITIZER system metric: NID_MULTI_INPUT (0x40) and NID_READY (0x80).
  /// </summary>
  [Flags]
  enum DigitizerStatus
  {
    MultiInput = 0x40,
    Ready = 0x80
  }
}
