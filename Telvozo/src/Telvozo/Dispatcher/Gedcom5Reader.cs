using System.Windows;


namespace Telvozo.Dispatcher
{
    #region Gedcom5Reader
    /// <summary>The Gedcom5Reader class.</summary>
    partial class Gedcom5Reader
    {
    }
    #endregion
}
