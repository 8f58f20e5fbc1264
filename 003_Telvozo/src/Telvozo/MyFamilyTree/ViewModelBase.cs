namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Base of the dialog view models; it adds change notices to them.
    /// </summary>
    public abstract class ViewModelBase : PropertyChangedBase
    {
    }
}
