namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Base of the dialog view models; it adds change notices to them.
    /// </summary>
    public abstract class ViewModelBase : PropertyChangedBase
    {
        /// <summary>
        /// Puts the dialog back to its first state; a dialog that holds state overrides it.
        /// </summary>
        protected virtual void Reset()
        {
        }

        /// <summary>
        /// Brings the dialog up to date with its data; a dialog that shows data overrides it.
        /// </summary>
        protected virtual void Refresh()
        {
        }
    }
}
