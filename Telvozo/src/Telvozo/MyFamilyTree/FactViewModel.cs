namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A fact as the fact list shows and filters it; its fields are read from the fact.
    /// </summary>
    public class FactViewModel : ViewModelBase
    {
        public FactViewModel(Fact fact)
        {
            CurrentFact = fact;
        }

        public Fact CurrentFact { get; }

        public string Details => CurrentFact.Details;
        public int? NumberDetails => CurrentFact.NumberDetails;
        public CustomDate FactDate => CurrentFact.FactDate;
        public Place PlaceDetails => CurrentFact.PlaceDetails;
        public Address Address => CurrentFact.Address;
        public Address FullAddress => CurrentFact.FullAddress;
        public string Cause => CurrentFact.Cause;
        public string ReligiousAffiliation => CurrentFact.ReligiousAffiliation;
        public string ResponsibleAgency => CurrentFact.ResponsibleAgency;
        public string Temple => CurrentFact.Temple;
        public NoteCollection Notes => CurrentFact.Notes;
        public bool IsLDSFact => CurrentFact.IsLdsFact;
    }
}
