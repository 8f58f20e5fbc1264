using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Base of every object that tells bindings when one of its properties changes. While
    /// SuspendPropertyChangedEvent is set, no notice is raised.
    /// </summary>
    [Serializable]
    public abstract class PropertyChangedBase : INotifyPropertyChanged
    {
        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChanged += value; }
            remove { propertyChanged -= value; }
        }

        [XmlIgnore]
        public bool SuspendPropertyChangedEvent { get; set; }

        /// <summary>
        /// Raises PropertyChanged for the named property; without a name, for the calling member.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (SuspendPropertyChangedEvent)
            {
                return;
            }
            propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises PropertyChanged for the property the expression reads, as in
        /// OnPropertyChanged(() => this.Name).
        /// </summary>
        public void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            MemberExpression member = property.Body as MemberExpression;
            if (member == null && property.Body is UnaryExpression unary)
            {
                member = unary.Operand as MemberExpression;
            }
            OnPropertyChanged(member?.Member.Name);
        }
    }
}
