using System;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// An id given to a record by another program or person: the id, its kind and, for user
    /// reference numbers and external ids, the type text that says whose id it is.
    /// </summary>
    [Serializable]
    public class CustomUniqueId : PropertyChangedBase
    {
        private string id;
        private string type;
        private IdKind kind;

        [XmlAttribute]
        public string Id
        {
            get => this.id;
            set { if (this.id == value) { return; } this.id = value; OnPropertyChanged(nameof(Id)); }
        }

        [XmlAttribute]
        public string Type
        {
            get => this.type;
            set { if (this.type == value) { return; } this.type = value; OnPropertyChanged(nameof(Type)); }
        }

        [XmlAttribute]
        public IdKind Kind
        {
            get => this.kind;
            set { if (this.kind == value) { return; } this.kind = value; OnPropertyChanged(nameof(Kind)); }
        }
    }
}
