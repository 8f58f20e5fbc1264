using System.Windows;


namespace Telvozo.Dispatcher
{
    #region CallbackThread
    /// <summary>The CallbackThread class.</summary>
    partial class CallbackThread
    {
    }
    #endregion
}
