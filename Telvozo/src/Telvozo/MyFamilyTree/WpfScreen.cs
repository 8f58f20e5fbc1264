namespace Telvozo.MyFamilyTree
{
  /// <summary>
  /// Fields are laid out sequentially in declaration order. Keep that order wherever the layout
  /// matters.
  /// </summary>
  internal struct DpiWindowRect
  {
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
  }

  internal enum MonitorDpiType
  {
    Default = 0
  }
}
