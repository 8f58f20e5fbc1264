using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The choices of an export: which people, whether living people and private information are
    /// hidden, and whether multimedia goes along.
    /// </summary>
    public class ExportPeopleOptions
    {
        public ExportPeopleOption ExportPeopleOption { get; set; }
        public List<Person> SelectedPeople { get; set; }
        public bool HideLivingPeople { get; set; }
        public bool HidePrivateInformation { get; set; }
        public bool ExportMultimedia { get; set; }


        public ExportPeopleOptions()
        {
            SelectedPeople = new List<Person>();
        }
    }
}
