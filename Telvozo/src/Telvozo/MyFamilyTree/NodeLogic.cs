using System.ComponentModel;
using FamilyTree.Charts;
using FamilyTree.Persistence;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// What a chart node shows of its person: found by id in the open tree, filtered out while
    /// the chart's display date lies before the birth (never the primary person), shown as living
    /// while alive at that date, with a photo when the chart shows photos.
    /// </summary>
    public class NodeLogic : INotifyPropertyChanged
    {
        private readonly string personId;
        private readonly bool isPrimary;
        private double? displayDate;
        private bool isPlaceholder;

        public event PropertyChangedEventHandler PropertyChanged;

        public NodeLogic(string personId, bool isPrimary)
        {
            this.personId = personId;
            this.isPrimary = isPrimary;
        }

        public Person Person
        {
            get { return FamilyTreeContext.Instance.People.Find(personId); }
        }

        public double? DisplayDate
        {
            get { return displayDate; }
        }

        /// <summary>Whether the node only stands in for a person not linked in the chart.</summary>
        public bool IsPlaceholder
        {
            get { return isPlaceholder; }
            set
            {
                if (isPlaceholder == value) return;
                isPlaceholder = value;
                OnPropertyChanged(nameof(IsPlaceholder));
            }
        }

        public bool IsFiltered
        {
            get
            {
                double? birth = Person?.BirthDate?.DisplayDate?.FirstDate;
                return !isPrimary && displayDate.HasValue && birth.HasValue && birth.Value > displayDate.Value;
            }
        }

        public bool ShowAsLiving
        {
            get
            {
                Person p = Person;
                if (p == null) return false;
                if (p.IsLiving) return true;
                double? death = p.DeathDate?.DisplayDate?.FirstDate;
                return displayDate.HasValue && death.HasValue && death.Value > displayDate.Value;
            }
        }

        public bool ShowPhoto
        {
            get { return ChartViewModel.GetDisplayPhotos(); }
        }

        /// <summary>
        /// Sets the display date; only a real change is passed on.
        /// </summary>
        internal void uaf(double? date)
        {
            if (displayDate == date) return;
            displayDate = date;
            OnPropertyChanged(nameof(DisplayDate));
            OnPropertyChanged(nameof(IsFiltered));
        }

        /// <summary>
        /// Lets go of the nodes listening to its changes when the chart is cleared.
        /// </summary>
        internal void Clear()
        {
            PropertyChanged = null;
        }

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
