using System;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A view model that stands for one record and is known by that record's id.
    /// </summary>
    public abstract class IdBase : PropertyChangedBase
    {
        private string id;

        public string Id
        {
            get => this.id;
            set { if (this.id == value) { return; } this.id = value; OnPropertyChanged(nameof(Id)); }
        }
    }
}
