using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The choices of a file export: which people (the selected people, the trees of the selected
    /// people, or the people of the chart), whether living people and private information are
    /// hidden, and how multimedia and notes are written.
    /// </summary>
    public class ExportOptions
    {
        public ExportPeopleOption PeopleOption { get; set; }
        public List<Person> SelectedPeople { get; set; }
        public List<Person> SelectedTrees { get; set; }
        public List<Person> SelectedChart { get; set; }
        public bool HideLivingPeople { get; set; }
        public bool HidePrivateInformation { get; set; }
        public ExportMultimediaOption MultimediaOption { get; set; }
        public ExportNotesOption NotesOption { get; set; }


        public ExportOptions()
        {
            SelectedPeople = new List<Person>();
            SelectedTrees = new List<Person>();
            SelectedChart = new List<Person>();
        }

        /// <summary>
        /// The choices of an export that takes all the given people.
        /// </summary>
        internal static ExportOptions ForPeople(IEnumerable<Person> people, bool hideLivingPeople, bool hidePrivateInformation, ExportMultimediaOption multimediaOption)
        {
            ExportOptions options = new ExportOptions
            {
                PeopleOption = ExportPeopleOption.SelectedPeople,
                HideLivingPeople = hideLivingPeople,
                HidePrivateInformation = hidePrivateInformation,
                MultimediaOption = multimediaOption,
            };
            options.SelectedPeople.AddRange(people);
            return options;
        }
    }
}
