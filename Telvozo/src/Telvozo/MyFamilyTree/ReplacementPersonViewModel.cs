namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A person offered in the list of people to put in place of another.
    /// </summary>
    public class ReplacementPersonViewModel : ViewModelBase
    {
        public ReplacementPersonViewModel(Person person)
        {
            Person = person;
        }

        public Person Person { get; }
    }
}
