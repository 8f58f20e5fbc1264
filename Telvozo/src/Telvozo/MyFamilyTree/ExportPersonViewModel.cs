namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A person as the list of people to save a copy of shows and filters it.
    /// </summary>
    public class ExportPersonViewModel : ViewModelBase
    {
        public ExportPersonViewModel(Person person)
        {
            Person = person;
        }

        public Person Person { get; }
    }
}
